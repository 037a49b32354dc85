/*
 * Presents a panel with three choice buttons plus title and prompt labels. Awake caches the
 * widgets and sends every button click through one handler, which plays the click sound and
 * identifies the button by reference.
 */
using UnityEngine;

public class WorldWarCollectresPanel : BaseMonoBehaviour {
	private GameObject SelectBtn1;
	private GameObject SelectBtn2;
	private GameObject SelectBtn3;
	private UILabel SelectTxt1;
	private UILabel SelectTxt2;
	private UILabel SelectTxt3;
	private UILabel titleTxt;
	private UILabel promptTxt;

	private void Awake() {
		InitPanel();
	}

	void InitPanel() {
		SelectBtn1 = transform.Find("SelectBtn1").gameObject;
		SelectBtn2 = transform.Find("SelectBtn2").gameObject;
		SelectBtn3 = transform.Find("SelectBtn3").gameObject;
		// Each label is looked up under its own button, so a button and its label must stay paired
		// in the prefab or the lookup returns null and throws.
		SelectTxt1 = transform.Find("SelectBtn1/SelectTxt1").GetComponent<UILabel>();
		SelectTxt2 = transform.Find("SelectBtn2/SelectTxt2").GetComponent<UILabel>();
		SelectTxt3 = transform.Find("SelectBtn3/SelectTxt3").GetComponent<UILabel>();
		titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();
		promptTxt = transform.Find("promptTxt").GetComponent<UILabel>();

		UIEventListener.Get(SelectBtn1).onClick = onMouseClick;
		UIEventListener.Get(SelectBtn2).onClick = onMouseClick;
		UIEventListener.Get(SelectBtn3).onClick = onMouseClick;
	}

	/// <summary>
	/// The comparison is by GameObject reference, which works because InitPanel registered the same
	/// instances.
	/// </summary>
	private void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == SelectBtn1) {
			Debug.Log(SelectBtn1);
		}else if(go == SelectBtn2) {
			Debug.Log(SelectBtn2);
		}else if(go == SelectBtn3) {
			Debug.Log(SelectBtn3);
		}
	}

	public void OnEnable() {

	}

	public void OnDisable() {

	}
}
