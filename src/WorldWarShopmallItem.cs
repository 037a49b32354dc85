/*
 * One shop item row: Awake looks up two sell buttons, the name and description labels and the
 * price labels inside the buttons, and routes both buttons to one click handler; show activates
 * the row.
 */
using UnityEngine;

public class WorldWarShopmallItem : BaseMonoBehaviour {

	private GameObject sellBtn1;
	private GameObject sellBtn2;
	private UILabel nameTxt;
	private UILabel descTxt;
	private UILabel prizeTxt2;
	private UILabel prizeTxt3;

	private UILabel prizeTxt4;

	void Awake () {
		InitPanel ();
	}

	private void InitPanel () {
		sellBtn1 = transform.Find ("sellBtn1").gameObject;
		sellBtn2 = transform.Find ("sellBtn2").gameObject;
		nameTxt = transform.Find ("nameTxt").GetComponent<UILabel> ();
		descTxt = transform.Find ("descTxt").GetComponent<UILabel> ();
		prizeTxt2 = transform.Find ("sellBtn1/prizeTxt2").GetComponent<UILabel> ();
		prizeTxt3 = transform.Find ("sellBtn1/prizeTxt3").GetComponent<UILabel> ();
		prizeTxt4 = transform.Find ("sellBtn2/prizeTxt3").GetComponent<UILabel> ();

		UIEventListener.Get (sellBtn1).onClick = this.onMouseClick;
		UIEventListener.Get (sellBtn2).onClick = this.onMouseClick;
	}

	/// <summary>
	/// A click on either sell button plays the click sound; the handler tells the buttons apart by
	/// reference.
	/// </summary>
	private void onMouseClick (GameObject go) {

		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if (go == sellBtn1) {

		} else if (go == sellBtn2) {

		}
	}

	public void OnEnable () {


	}

	public void OnDisable () {


	}

	public void show () {

		gameObject.SetActive (true);
	}
}
