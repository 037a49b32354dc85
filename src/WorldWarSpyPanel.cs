/*
 * World-war spy panel: Awake finds the description, cost, remaining, confirmation and army info
 * labels plus the close and cancel buttons by child path, then hooks both buttons to one click
 * handler. A click plays the click sound and logs which button was pressed; neither button hides
 * the panel.
 */
using UnityEngine;

public class WorldWarSpyPanel : BaseMonoBehaviour {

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

	// 军队信息
	private UILabel modmaneTxt;

	// 取消按钮
	private GameObject cancelBtn;

	// 取消按钮文本
	private UILabel cancelTxt;

	void Awake () {
		InitPanel ();
	}

	private void InitPanel () {
		closeBtn = transform.Find ("closeBtn").gameObject;
		descTxt = transform.Find ("descTxt").GetComponent<UILabel> ();
		consumeTxt = transform.Find ("consumeTxt").GetComponent<UILabel> ();
		surplusTxt = transform.Find ("surplusTxt").GetComponent<UILabel> ();

		whetherTxt = transform.Find ("whetherTxt ").GetComponent<UILabel> ();

		modmaneTxt = transform.Find ("modmaneTxt").GetComponent<UILabel> ();

		cancelBtn = transform.Find ("cancelBtn").gameObject;

		cancelTxt = transform.Find ("cancelBtn/cancelTxt").GetComponent<UILabel> ();

		UIEventListener.Get (closeBtn).onClick = this.onMouseClick;
		UIEventListener.Get (cancelBtn).onClick = this.onMouseClick;

	}

	private void onMouseClick (GameObject go) {

		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if (go == closeBtn) {

			Debug.Log (closeBtn);

		} else if (go == cancelBtn) {

			Debug.Log (cancelBtn);
		}
	}

	public void OnEnable () {

	}

	public void OnDisable () {

	}
}
