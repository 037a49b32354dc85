/*
 * Lists every day of the gold-sign activity through its scroll view and handles sign replies: a
 * row sets signItem before sending, and OnSign marks that row as state 4, redraws it and
 * repositions the list.
 */
using UnityEngine;
using LitJson;

public class ActGoldSignPanel : BaseMonoBehaviour {
		public ActGoldSignScrollView scrollView;

		public ActGoldSignItem signItem;


		void OnEnable() {
				if (Socket) {
						Socket.addCallBack(CMD.ActGoldSign_sign, OnSign);
				}
		}

		void OnDisable() {
				if (Socket) {
						Socket.removeCallBack(CMD.ActGoldSign_sign, OnSign);
				}
		}

		void OnSign(JsonData msg) {
				signItem._info.state = 4;
				signItem.show(signItem._info);
				scrollView.Reposition();
		}

public void show () {
				this.gameObject.SetActive(true);
				this.scrollView.removeItems();
				for (int i = 0; i < Data.activity.goldSign.signList.Count; i++) {
						this.scrollView.addItem(Data.activity.goldSign.signList[i]);
				}
				scrollView.Reposition();
		}
}
