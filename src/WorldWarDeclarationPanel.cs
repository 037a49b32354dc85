/*
 * Confirm panel with close, orange and cancel buttons plus four labels cached in Awake. One click
 * handler plays the click sound and matches the sender by reference, and both close and cancel
 * hide the panel.
 */
using UnityEngine;

public class WorldWarDeclarationPanel : BaseMonoBehaviour {
	private GameObject closeBtn;
	private GameObject OrangeBtn;
	private GameObject cancelBtn;
	private UILabel Text;
	private UILabel titleTxt;
	private UILabel OrangeTxt;
	private UILabel cancelTxt;

	private void Awake() {
		InitPanel();
	}

	void InitPanel() {
		closeBtn = transform.Find("closeBtn").gameObject;
		OrangeBtn = transform.Find("OrangeBtn").gameObject;
		cancelBtn = transform.Find("cancelBtn").gameObject;
		Text = transform.Find("Text").GetComponent<UILabel>();
		// The title label sits under a Sprite node rather than the panel root, so its path differs
		// from the other lookups.
		titleTxt = transform.Find("Sprite/titleTxt").GetComponent<UILabel>();
		OrangeTxt = transform.Find("OrangeBtn/OrangeTxt").GetComponent<UILabel>();
		cancelTxt = transform.Find("cancelBtn/cancelTxt").GetComponent<UILabel>();

		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(OrangeBtn).onClick = onMouseClick;
		UIEventListener.Get(cancelBtn).onClick = onMouseClick;
	}

	private void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Hiding keeps the cached references and hooks valid, because Awake runs only once per
		// object.
		if(go == closeBtn) {
			gameObject.SetActive(false);
		}else if(go == OrangeBtn) {
			Debug.Log(OrangeBtn);
		}else if(go == cancelBtn) {
			gameObject.SetActive(false);
		}
	}

	public void OnEnable() {

	}

	public void OnDisable() {

	}
}
