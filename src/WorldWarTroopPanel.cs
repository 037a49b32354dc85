/*
 * World-war troop panel: Awake finds the close and add buttons and the surplus, title and number
 * labels, and routes both buttons to one click handler, where close hides the panel and add only
 * logs the button.
 */
using UnityEngine;

public class WorldWarTroopPanel : BaseMonoBehaviour {

	private GameObject closeBtn;
	private GameObject addBtn;
	private UILabel surplusTxt;

	private UILabel titleTxt;
	private UILabel numberTxt;


	void Awake () {
		InitPanel ();
	}

	private void InitPanel () {
		closeBtn = transform.Find ("closeBtn").gameObject;
		addBtn = transform.Find ("addBtn").gameObject;
		surplusTxt = transform.Find ("surplusTxt").GetComponent<UILabel> ();
		titleTxt = transform.Find ("titleTxt").GetComponent<UILabel> ();
		numberTxt = transform.Find ("numberTxt").GetComponent<UILabel> ();

		UIEventListener.Get (closeBtn).onClick = this.onMouseClick;
		UIEventListener.Get (addBtn).onClick = this.onMouseClick;
	}

	private void onMouseClick (GameObject go) {

		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if (go == closeBtn) {
			
			gameObject.SetActive (false);

		} else if (go == addBtn) {

			Debug.Log (addBtn);
		}
	}

	public void OnEnable () {

	}

	public void OnDisable () {

	}
}
