/*
 * World-war shop panel: Awake finds the refresh button and the title, gold, auto-refresh and
 * cooldown labels and routes the refresh button to a click handler; show opens the panel.
 */
using UnityEngine;

public class WorldWarShopPanel : BaseMonoBehaviour {

	// 刷新按钮
	private GameObject freshBtn;
	// 标题栏
	private UILabel titleTxt;
	// 金元宝数量
	private UILabel goldTxt;
	// 自动刷新剩余时间
	private UILabel freshTxt;
	// 下次免费刷新时间
	private UILabel cdTxt;

	void Awake () {
		InitPanel ();
	}

	private void InitPanel () {
		freshBtn = transform.Find ("freshBtn").gameObject;
		titleTxt = transform.Find ("titleTxt").GetComponent<UILabel> ();
		goldTxt = transform.Find ("goldTxt").GetComponent<UILabel> ();
		freshTxt = transform.Find ("freshBtn/freshTxt").GetComponent<UILabel> ();
		cdTxt = transform.Find ("topbg/cdTxt").GetComponent<UILabel> ();

		UIEventListener.Get (freshBtn).onClick = this.onMouseClick;
	}

	private void onMouseClick (GameObject go) {

		SoundUtils.PlaySFX (SoundUtils.effect.click);

		// A click on the refresh button plays the click sound and does nothing more.
		if (go == freshBtn) {


		}
	}

	public void OnEnable () {

		if (Socket != null) {
			
		}
	}

	public void OnDisable () {


	}

	private void onBuy (LitJson.JsonData msg) {

	}

	public void show () {

		gameObject.SetActive (true);
	}
}
