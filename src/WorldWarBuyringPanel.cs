/*
 * Sets up a modal confirm panel. Awake finds the child widgets by path, fills the four labels from
 * the language table, and wires all three buttons to one click handler. The handler plays the
 * click sound, then identifies the sender by comparing it with the cached button references.
 */
using UnityEngine;

public class WorldWarBuyringPanel : BaseMonoBehaviour {
	private GameObject closeBtn;
	private GameObject okBtn;
	private GameObject cancelBtn;
	private UILabel Text1;
	private UILabel Text2;
	private UILabel okTxt;
    private UILabel cancelTxt;

    private void Awake() {
		InitPanel();
	}

	/// <summary>
	/// The child paths must match the prefab hierarchy, because Transform.Find returns null for a
	/// missing child and reading .gameObject or calling GetComponent on it throws during Awake.
	/// </summary>
	void InitPanel() {
		closeBtn = transform.Find("closeBtn").gameObject;
		okBtn = transform.Find("okBtn").gameObject;
		cancelBtn = transform.Find("cancelBtn").gameObject;
		Text1 = transform.Find("Text1").GetComponent<UILabel>();
		Text2 = transform.Find("Text2").GetComponent<UILabel>();
		okTxt = transform.Find("okBtn/okTxt").GetComponent<UILabel>();
		cancelTxt = transform.Find("cancelBtn/cancelTxt").GetComponent<UILabel>();

		Text1.text = Manager.Language.GetString("WorldWarBuyringPanel.Text1", string.Empty);
		Text2.text = Manager.Language.GetString("WorldWarBuyringPanel.Text2", string.Empty);
		okTxt.text = Manager.Language.GetString("BtnEnsure", string.Empty);
		cancelTxt.text = Manager.Language.GetString("BtnCancel", string.Empty);

		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(okBtn).onClick = onMouseClick;
		UIEventListener.Get(cancelBtn).onClick = onMouseClick;
	}

	private void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Close and cancel both just hide the panel. Awake runs only once per object, so the
		// cached references and click hooks remain valid the next time the panel is shown.
		if(go == closeBtn) {
			gameObject.SetActive(false);
		}else if(go == okBtn) {
			Debug.Log(okBtn);
		}else if(go == cancelBtn) {
			gameObject.SetActive(false);
		}
	}

	public void OnEnable() {

	}

	public void OnDisable() {

	}
}
