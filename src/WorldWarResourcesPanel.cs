/*
 * Tabbed world-war resources panel: Awake finds three tab buttons under btnGrid and the title
 * label, and hooks every tab to one click handler that plays the click sound and logs which tab
 * was pressed.
 */
using UnityEngine;

public class WorldWarResourcesPanel : BaseMonoBehaviour {

	private GameObject tabBtn1;
	private GameObject tabBtn2;
	private GameObject tabBtn3;
	private UILabel title;

	void Awake () {
		InitPanel ();
	}

	private void InitPanel () {
		tabBtn1 = transform.Find ("btnGrid/tabBtn1").gameObject;
		tabBtn2 = transform.Find ("btnGrid/tabBtn2").gameObject;
		tabBtn3 = transform.Find ("btnGrid/tabBtn3").gameObject;
		title = transform.Find ("title").GetComponent<UILabel> ();

		UIEventListener.Get (tabBtn1).onClick = this.onMouseClick;
		UIEventListener.Get (tabBtn2).onClick = this.onMouseClick;
		UIEventListener.Get (tabBtn3).onClick = this.onMouseClick;
	}

	/// <summary>
	/// The clicked object is matched against the stored tab references, so a click from any other
	/// object only plays the sound.
	/// </summary>
	private void onMouseClick (GameObject go) {

		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if (go == tabBtn1) {

			Debug.Log (tabBtn1);

		} else if (go == tabBtn2) {

			Debug.Log (tabBtn2);

		} else if (go == tabBtn3) {

			Debug.Log (tabBtn3);
		}
	}

	public void OnEnable () {
		
	}

	public void OnDisable () {
		
	}

	public void show () {
		
	}
}
