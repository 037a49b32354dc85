/*
 * Shows the world-war march state: enabling the panel refreshes the shared world-war item list and
 * calls show, which keeps only items whose wow_item_page is 2 and rebuilds the scroll view with
 * each one and its bag count.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldWarStatePanel : BaseMonoBehaviour {

	private GameObject closeBtn;
	private UILabel timeTxt;
	private UILabel titleTxt;
	private UIProgressBar progress;
	private WorldWarMarchScrollView scrollView;

	private bool initAwake;

	void Awake () {

		// show can call Awake before Unity does, so this flag keeps the lookups and the click
		// hookup from running twice.
		if (initAwake) {
			return;
		}

		InitPanel ();
		initAwake = true;
	}

	private void InitPanel () {
		closeBtn = transform.Find ("closeBtn").gameObject;
		timeTxt = transform.Find ("progress/timeTxt").GetComponent<UILabel> ();
		titleTxt = transform.Find ("titleTxt").GetComponent<UILabel> ();
		progress = transform.Find ("progress").GetComponent<UIProgressBar> ();

		scrollView = transform.Find ("Scroll View").GetComponent<WorldWarMarchScrollView> ();

		UIEventListener.Get (closeBtn).onClick = this.onMouseClick;
	}

	private void onMouseClick (GameObject go) {

		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if (go == closeBtn) {

			gameObject.SetActive (false);
		}
	}

	public void OnEnable () {

		Data.worldWar.initItemList ();
		show ();
	}

	public void OnDisable () {

	}

	public void show () {

		if (!initAwake) {
			Awake ();
		}

		gameObject.SetActive (true);

		List<ItemInfo> itemList = new List<ItemInfo> ();

		for (int i = 0; i < Data.worldWar.itemList.Count; i++) {

			if (Data.worldWar.itemList [i].baseInfo.wow_item_page == 2) {

				itemList.Add (Data.worldWar.itemList [i]);
			}
		}

		scrollView.removeItems ();

		for (int i = 0; i < itemList.Count; i++) {

			// Rows are added as type 5 with the bag count looked up by sysid; Reposition lays them
			// out once all rows are in.
			scrollView.addItem (itemList [i], 5, Data.bag.getItemCount (itemList [i].sysid));
		}

		scrollView.Reposition ();
	}
		
}
