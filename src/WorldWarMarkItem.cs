/*
 * Shows one saved map mark as a list row with its name and coordinates. Clicking the row's delete
 * button sends a request with op 2 and the mark's x and y. Setup is guarded so that show can run
 * before Unity calls Awake.
 */
using UnityEngine;
using LitJson;

public class WorldWarMarkItem : BaseMonoBehaviour {
	UILabel nameTxt;

	UILabel timeTxt;
	UILabel posTxt;
	UILabel numTxt;
	UISprite iconSp;
	
	GameObject deletBtn;
	
	public WorldWarData.MarkInfo _info;
	
	/// <summary>
	/// Set at the end of Awake, so the child lookups and the click hookup happen once, whether
	/// Awake is reached through Unity or through show.
	/// </summary>
	bool initAwake=false;

	override protected void Awake() {
		if(initAwake)	return;
		
		InitPanel ();
		
		
		UIEventListener.Get(deletBtn).onClick = onClick;
		
		initAwake = true;
	}
	
	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == deletBtn)
		{
			JsonData data = new JsonData ();
			data["op"] = 2;
			data["x"] = _info.x;
			data["y"] = _info.y;
			Socket.Send(CMD.WorldWar_mark,data);
		}
	}
	
	void InitPanel()
	{
		nameTxt = this.transform.Find("nameTxt").GetComponent<UILabel>();

		timeTxt = this.transform.Find("timeTxt").GetComponent<UILabel>();
		posTxt = this.transform.Find("posTxt").GetComponent<UILabel>();
		numTxt = this.transform.Find("numTxt").GetComponent<UILabel>();
		iconSp = this.transform.Find("timeTxt/iconSp").GetComponent<UISprite>();
		
		deletBtn = this.transform.Find("deletBtn").gameObject;
	}
	
	public void show(WorldWarData.MarkInfo info)
	{
		if(!initAwake)
		{
			Awake();
		}
		
		_info = info;
		
		gameObject.SetActive(true);
		
		timeTxt.gameObject.SetActive(false);
		numTxt.gameObject.SetActive(false);
		iconSp.gameObject.SetActive(false);
		posTxt.text = string.Format("({0},{1})",info.x,info.y);
		nameTxt.text = info.name;
	}
	
}
