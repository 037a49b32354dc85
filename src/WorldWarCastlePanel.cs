/*
 * Shows details for one world-war map tile and lets the player act on it. Awake caches the child
 * widgets and wires every button to one shared click handler. show stores the tile and activates
 * the panel, so it must run before any button that reads the tile. Spy and attack send the tile's
 * x and y over the socket, and the formation button opens the player info panel for the tile's
 * uid.
 */
using LitJson;
using UnityEngine;

public class WorldWarCastlePanel : BaseMonoBehaviour {

	private GameObject closeBtn;
	private GameObject emailBtn;
	private UILabel countryTxt;
	private UILabel knightsTxt;
	private UILabel bravefightTxt;
	private UILabel autographTxt;
	private UILabel modnameTxt;

	private GameObject diplomacyBtn;
	private GameObject spyBtn;
	private GameObject okBtn;

	private UILabel postTxt;

	private GameObject formationBtn;
	private UILabel writtenTxt;

	private GameObject screenOpenBtn;

	private UILabel leagueTxt;
	private UILabel nameTxt;
	private UILabel cpiTxt;
	private UILabel outTxt;
	private UILabel spylTxt;
	private UILabel attackTxt;
	private UILabel jobTxt;
	private UILabel fTxt;
	private UILabel newsTxt;

	/// <summary>
	/// Holds the tile last passed to show. The spy, attack and formation branches read its
	/// coordinates and uid, so they always act on whichever tile opened the panel most recently.
	/// </summary>
	private WorldWarData.TileInfo info;

	private void Awake() {
		InitPanel();
	}

	void InitPanel() {
		closeBtn = transform.Find("closeBtn").gameObject;
		emailBtn = transform.Find("emailBtn").gameObject;
		countryTxt = transform.Find("countryTxt").GetComponent<UILabel>();
		knightsTxt = transform.Find("knightsTxt").GetComponent<UILabel>();
		bravefightTxt = transform.Find("bravefightTxt").GetComponent<UILabel>();
		autographTxt = transform.Find("autographTxt").GetComponent<UILabel>();
		modnameTxt = transform.Find("modnameTxt").GetComponent<UILabel>();

		diplomacyBtn = transform.Find("diplomacyBtn").gameObject;
		spyBtn = transform.Find("spyBtn").gameObject;
		okBtn = transform.Find("okBtn").gameObject;

		postTxt = transform.Find("postTxt").GetComponent<UILabel>();

		formationBtn = transform.Find("formationBtn").gameObject;
		writtenTxt = transform.Find("writtenTxt").GetComponent<UILabel>();

		screenOpenBtn = transform.Find("screenOpenBtn").gameObject;
		
		// These labels sit under their parent widgets rather than the panel root, so renaming or
		// moving a parent node in the prefab breaks these lookups.
		leagueTxt = transform.Find("countryTxt/leagueTxt").GetComponent<UILabel>();
		nameTxt = transform.Find("knightsTxt/nameTxt").GetComponent<UILabel>();
		cpiTxt = transform.Find("bravefightTxt/cpiTxt").GetComponent<UILabel>();
		outTxt = transform.Find("diplomacyBtn/outTxt").GetComponent<UILabel>();
		spylTxt = transform.Find("spyBtn/spylTxt").GetComponent<UILabel>();
		attackTxt = transform.Find("okBtn/attackTxt").GetComponent<UILabel>();
		jobTxt = transform.Find("postTxt/jobTxt").GetComponent<UILabel>();
		fTxt = transform.Find("formationBtn/fTxt").GetComponent<UILabel>();
		newsTxt = transform.Find("screenOpenBtn/newsTxt").GetComponent<UILabel>();

		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(diplomacyBtn).onClick = onMouseClick;
		UIEventListener.Get(spyBtn).onClick = onMouseClick;
		UIEventListener.Get(okBtn).onClick = onMouseClick;
		UIEventListener.Get(formationBtn).onClick = onMouseClick;
		UIEventListener.Get(screenOpenBtn).onClick = onMouseClick;
		UIEventListener.Get(emailBtn).onClick = onMouseClick;
	}

	/// <summary>
	/// Buttons are matched by reference, which works because InitPanel registered exactly these
	/// instances.
	/// </summary>
	private void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == closeBtn) {
			gameObject.SetActive(false);
		}else if(go == diplomacyBtn) {
			Debug.Log(diplomacyBtn);
		}else if(go == spyBtn) {
			// The request body is a JSON object holding only the tile coordinates, for example
			// {"x":12,"y":7}. No reply handler is registered in this class.
			JsonData _argument = new JsonData();
			_argument["x"] = info.x;
			_argument["y"] = info.y;
			Socket.Send(CMD.WorldWar_spy, _argument);
		}else if(go == okBtn) {
			// Attack sends the same coordinate payload as spy; only the command id differs.
			JsonData _argument = new JsonData();
			_argument["x"] = info.x;
			_argument["y"] = info.y;
			Socket.Send(CMD.WorldWar_attack, _argument);
		}else if(go == formationBtn) {
			main.showPlayerInfoPanel(info.uid);
		}else if(go == screenOpenBtn) {
			Debug.Log(screenOpenBtn);
		}else if(go == emailBtn) {

		}
	}

	public void OnEnable() {

	}

	public void OnDisable() {

	}

	/// <summary>
	/// The tile is stored before activation. If the panel is already active, SetActive(true) has no
	/// further effect, so only the stored tile changes.
	/// </summary>
	public void show(WorldWarData.TileInfo tileInfo) {
		info = tileInfo;
		gameObject.SetActive(true);
	}
}
