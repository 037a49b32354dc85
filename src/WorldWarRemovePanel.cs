/*
 * Confirmation panel for a world-war move. showInfo stores the target position and opens the
 * panel, and the confirm button sends that position to the server under CMD.WorldWar_move before
 * closing. Awake looks up the child widgets by path and routes all four buttons to one click
 * handler, which tells them apart by reference. Close, cancel and confirm all hide the panel, and
 * the add button only logs.
 */
using UnityEngine;
using LitJson;

public class WorldWarRemovePanel : BaseMonoBehaviour {

	// 关闭
	private GameObject closeBtn;
	// 描述
	private UILabel descTxt;
	// 消耗
	private UILabel consumeTxt;
	// 剩余
	private UILabel surplusTxt;

	// 是否要消耗
	private UILabel whetherTxt;

	// 加号
	private GameObject addBtn;
	// 物品数量
	private UILabel numTxt;

	// 确定
	private GameObject okBtn;
	// 取消
	private GameObject cancelBtn;

	// 提示
	private UILabel hintTxt;
	// 确定按钮文本
	private UILabel confirmTxt1;
	// 取消按钮文本
	private UILabel cancelTxt;

	/// <summary>
	/// Target position set by showInfo and read only in the confirm branch, so showInfo has to run
	/// before confirm is pressed.
	/// </summary>
	private Vector2 vec;

	void Awake () {
		InitPanel ();
	}

	private void InitPanel () {
		closeBtn = transform.Find ("closeBtn").gameObject;
		descTxt = transform.Find ("descTxt").GetComponent<UILabel> ();
		consumeTxt = transform.Find ("consumeTxt").GetComponent<UILabel> ();
		surplusTxt = transform.Find ("surplusTxt").GetComponent<UILabel> ();

		whetherTxt = transform.Find ("whetherTxt ").GetComponent<UILabel> ();

		addBtn = transform.Find ("addBtn").gameObject;
		numTxt = transform.Find ("numTxt").GetComponent<UILabel> ();

		okBtn = transform.Find ("okBtn").gameObject;
		cancelBtn = transform.Find ("cancelBtn").gameObject;

		hintTxt = transform.Find ("Sprite/hintTxt").GetComponent<UILabel> ();
		confirmTxt1 = transform.Find ("okBtn/confirmTxt1").GetComponent<UILabel> ();
		cancelTxt = transform.Find ("cancelBtn/cancelTxt").GetComponent<UILabel> ();

		UIEventListener.Get (closeBtn).onClick = this.onMouseClick;
		UIEventListener.Get (addBtn).onClick = this.onMouseClick;
		UIEventListener.Get (okBtn).onClick = this.onMouseClick;
		UIEventListener.Get (cancelBtn).onClick = this.onMouseClick;

	}

	private void onMouseClick (GameObject go) {

		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if (go == closeBtn) {

			gameObject.SetActive (false);

		} else if (go == addBtn) {

			Debug.Log (addBtn);

		} else if (go == okBtn) {

			JsonData jd = new JsonData ();
			// LitJson's JsonData takes double rather than float, so each component is widened
			// before it goes into the message.
			jd ["x"] = (double)vec.x;
			jd ["y"] = (double)vec.y;
			Socket.Send (CMD.WorldWar_move, jd);

			gameObject.SetActive (false);

		} else if (go == cancelBtn) {
			
			gameObject.SetActive (false);
		}
	}


	public void OnEnable () {

	}

	public void OnDisable () {

	}

	public void showInfo (Vector2 posInfo) {

		vec = posInfo;

		gameObject.SetActive (true);
	}
}
