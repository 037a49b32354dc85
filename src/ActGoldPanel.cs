/*
 * Runs the gold-sign activity window: it fetches activity info from the server each time it is
 * enabled, fills the title, date range and a per-second countdown, and switches between the sign,
 * lux, aim and wish sub-panels through five tabs. Each tab's marker is driven by one bit of
 * Data.role.act_goldsign, bits 2 to 6 for tabs one to five, and opening a tab clears its bit on
 * the client. Each info reply calls show, which returns the view to the first tab. The exchange
 * button opens its panel without hiding the tab panel.
 */
using UnityEngine;
using System;
using LitJson;

public class ActGoldPanel : BaseMonoBehaviour {
		public UILabel title;
		public UILabel timeTxt1;
		public UILabel timeTxt2;
		public UISprite icon;
		public GameObject returnBtn;
		public GameObject exchangeBtn;
		public UIToggle tabBtn1;
		public UIToggle tabBtn2;
		public UIToggle tabBtn3;
		public UIToggle tabBtn4;
		public UIToggle tabBtn5;
		public TipSign tipNum1;
		public TipSign tipNum2;
		public TipSign tipNum3;
		public TipSign tipNum4;
		public TipSign tipNum5;

		public ActGoldSignPanel signPanel;
		public ActGoldLuxPanel luxPanel;
		public ActGoldAimPanel aimPanel;
		public ActGoldWishPanel wishPanel;
		public ActGoldExchangePanel exchangePanel;

		private UILabel exchangeTxt;
		private UILabel timeTxt;
		private UILabel tabTxt1, tabTxt2, tabTxt3, tabTxt4, tabTxt5;
		/// <summary>
		/// The highLight copies of the tab labels; Awake gives each the same text as its gray
		/// counterpart.
		/// </summary>
		private UILabel tabTxt11, tabTxt12, tabTxt13, tabTxt14, tabTxt15;

		/// <summary>
		/// Set once the wish panel has had its full show; later visits to tab five only reactivate
		/// it, so its state from the last visit is kept.
		/// </summary>
		private bool init5 = false;


		void Awake() {
				exchangeTxt = transform.Find("exchangeBtn/Label").GetComponent<UILabel>();
				timeTxt = transform.Find("downBg/Label1").GetComponent<UILabel>();
				tabTxt1 = transform.Find("btnGrid/tabBtn1/Animation/gray/Label").GetComponent<UILabel>();
				tabTxt11 = transform.Find("btnGrid/tabBtn1/Animation/highLight/Label").GetComponent<UILabel>();
				tabTxt2 = transform.Find("btnGrid/tabBtn2/Animation/gray/Label").GetComponent<UILabel>();
				tabTxt12 = transform.Find("btnGrid/tabBtn2/Animation/highLight/Label").GetComponent<UILabel>();
				tabTxt3 = transform.Find("btnGrid/tabBtn3/Animation/gray/Label").GetComponent<UILabel>();
				tabTxt13 = transform.Find("btnGrid/tabBtn3/Animation/highLight/Label").GetComponent<UILabel>();
				tabTxt4 = transform.Find("btnGrid/tabBtn4/Animation/gray/Label").GetComponent<UILabel>();
				tabTxt14 = transform.Find("btnGrid/tabBtn4/Animation/highLight/Label").GetComponent<UILabel>();
				tabTxt5 = transform.Find("btnGrid/tabBtn5/Animation/gray/Label").GetComponent<UILabel>();
				tabTxt15 = transform.Find("btnGrid/tabBtn5/Animation/highLight/Label").GetComponent<UILabel>();

				exchangeTxt.text = Manager.Language.GetString("ActGoldPanel.exchangeTxt", string.Empty);
				timeTxt.text = Manager.Language.GetString("ActGoldPanel.timeTxt", string.Empty);
				tabTxt1.text = Manager.Language.GetString("ActGoldPanel.tabTxt1", string.Empty);
				tabTxt11.text = tabTxt1.text;
				tabTxt2.text = Manager.Language.GetString("ActGoldPanel.tabTxt2", string.Empty);
				tabTxt12.text = tabTxt2.text;
				tabTxt3.text = Manager.Language.GetString("ActGoldPanel.tabTxt3", string.Empty);
				tabTxt13.text = tabTxt3.text;
				tabTxt4.text = Manager.Language.GetString("ActGoldPanel.tabTxt4", string.Empty);
				tabTxt14.text = tabTxt4.text;
				tabTxt5.text = Manager.Language.GetString("ActGoldPanel.tabTxt5", string.Empty);
				tabTxt15.text = tabTxt5.text;

				// All seven buttons share one handler, which tells them apart by comparing the
				// clicked object.
				UIEventListener.Get(this.returnBtn).onClick = onClick;
				UIEventListener.Get(tabBtn1.gameObject).onClick = onClick;
				UIEventListener.Get(tabBtn2.gameObject).onClick = onClick;
				UIEventListener.Get(tabBtn3.gameObject).onClick = onClick;
				UIEventListener.Get(tabBtn4.gameObject).onClick = onClick;
				UIEventListener.Get(tabBtn5.gameObject).onClick = onClick;
				UIEventListener.Get(this.exchangeBtn).onClick = onClick;
			}

		private void onClick(GameObject go) {
				SoundUtils.PlaySFX(SoundUtils.effect.click);
				if (go == this.returnBtn) {
						BaseMonoBehaviour.main.hideActGoldPanel();
						BaseMonoBehaviour.main.showIndexPanel();
				} else if (go == this.tabBtn1.gameObject) {
						// Clears bit 2, the first tab's marker bit, on the client only; tabs two
						// to five clear bits 3 to 6 the same way.
						Data.role.act_goldsign &= ~(1 << 2);
						tipNum1.hide();
						// hidePanels deactivates all four tab panels before one is shown, so only
						// one of them stays visible.
						hidePanels();
						signPanel.show();
				} else if (go == this.tabBtn2.gameObject) {
						Data.role.act_goldsign &= ~(1 << 3);
						tipNum2.hide();
						hidePanels();
						luxPanel.show();
				} else if (go == this.tabBtn3.gameObject) {
						Data.role.act_goldsign &= ~(1 << 4);
						tipNum3.hide();
						hidePanels();
						// Tabs three and four reuse the same aim panel, passing 1 and 2
						// respectively.
						aimPanel.show(1);
				} else if (go == this.tabBtn4.gameObject) {
						Data.role.act_goldsign &= ~(1 << 5);
						tipNum4.hide();
						hidePanels();
						aimPanel.show(2);
				} else if (go == this.tabBtn5.gameObject) {
						Data.role.act_goldsign &= ~(1 << 6);
						tipNum5.hide();
						hidePanels();
						// The first visit calls show to fill the wish board and start its light
						// loop; later visits skip show and only reactivate the object.
						if (!init5) {
								wishPanel.show();
								init5 = true;
						} else {
								wishPanel.gameObject.SetActive(true);
						}
				} else if (go == this.exchangeBtn) {
						// Opened without hidePanels, so the current tab panel stays active too.
						exchangePanel.gameObject.SetActive(true);
				}
		}

		void OnEnable() {
				// The Socket check skips registration when there is no socket; each enable
				// re-registers the reply handler and requests the info again, so the window
				// refreshes whenever it reappears.
				if (Socket) {
						Socket.addCallBack(CMD.ActGoldSign_getinfo, OnInfo);
						Socket.Send(CMD.ActGoldSign_getinfo, null, null);
				}
		}

		void OnDisable() {
				if (Socket) {
						// Pairs with OnEnable, so a disabled panel does not react to later info
						// replies.
						Socket.removeCallBack(CMD.ActGoldSign_getinfo, OnInfo);
				}
		}

		void OnInfo(JsonData msg) {
				// The data node of the reply is stored in Data.activity before show reads goldSign
				// from it.
				Data.activity.initGoldSign(msg["data"]);
				this.show();
		}

		public void show() {
				// kind 1 picks the first title and the gold icon; any other kind gets the second
				// title and the dark gold icon.
				if (Data.activity.goldSign.kind == 1) {
						this.title.text = Manager.Language.GetString("ActGoldPanel.title1", string.Empty);
						this.icon.spriteName = "gold-welfare";
				} else {
						this.title.text = Manager.Language.GetString("ActGoldPanel.title2", string.Empty);
						this.icon.spriteName = "darkgold-welfare";
				}

				DateTime startTime = StringUtil.ConvertIntDateTime(Data.activity.goldSign.start_time);
				DateTime endTime = StringUtil.ConvertIntDateTime(Data.activity.goldSign.end_time);
				// Both dates use the same language-provided format string, joined by a tilde.
				this.timeTxt1.text = string.Format("{0}~{1}", startTime.ToString(Manager.Language.GetString("ActGoldPanel.dt1", string.Empty)), endTime.ToString(Manager.Language.GetString("ActGoldPanel.dt1", string.Empty)));
				// Called once directly so the countdown text fills at once instead of after the
				// first one-second delay.
				reduceTime();
				// show runs on every info reply, so the countdown of an earlier reply is stopped
				// before the new one starts.
				CancelInvoke("reduceTime");
				InvokeRepeating("reduceTime", 1.0f, 1.0f);
				// The check-in tab is selected again, so its toggle and the markers follow the
				// panel that shows.
				tabBtn1.value = true;
				// showTip runs after tabBtn1 is selected, so tab one's marker gets false as its
				// second argument and each other tab passes whether it is unselected.
				showTip();

				// Bit 2 is cleared only after showTip has read it, the same clearing a click on
				// tab one does.
				Data.role.act_goldsign &= ~(1 << 2);

				hidePanels();
				signPanel.show();
		}

		private void showTip() {
				// Logs the flag word in binary padded to seven digits, bit 6 first; a value of 20
				// prints 0010100, meaning bits 2 and 4, so tabs one and three are flagged.
				Debug.Log(Convert.ToString(Data.role.act_goldsign, 2).PadLeft(7, '0'));

				// Each shift-and-mask turns one bit into 0 or 1: with 20, (20 >> 2) & 1 is 1 for
				// tab one and (20 >> 3) & 1 is 0 for tab two.
				tipNum1.show(Convert.ToInt32((Data.role.act_goldsign >> 2) & 1), !tabBtn1.value);
				tipNum2.show(Convert.ToInt32((Data.role.act_goldsign >> 3) & 1), !tabBtn2.value);
				tipNum3.show(Convert.ToInt32((Data.role.act_goldsign >> 4) & 1), !tabBtn3.value);
				tipNum4.show(Convert.ToInt32((Data.role.act_goldsign >> 5) & 1), !tabBtn4.value);
				tipNum5.show(Convert.ToInt32((Data.role.act_goldsign >> 6) & 1), !tabBtn5.value);
		}

		private void hidePanels() {
				// The exchange panel is left as it is here.
				signPanel.gameObject.SetActive(false);
				luxPanel.gameObject.SetActive(false);
				aimPanel.gameObject.SetActive(false);
				wishPanel.gameObject.SetActive(false);
		}

		private void reduceTime() {
				// Seconds left until the end: with end_time 1000 and local_time 400, sub is 600
				// and timeFormat renders those 600 seconds.
				int sub = Data.activity.goldSign.end_time - Data.role.local_time;
				if (sub > 0) {
						this.timeTxt2.text = string.Format(Manager.Language.GetString("ActGoldPanel.timeTxt2", string.Empty), StringUtil.timeFormat(sub, true, true));
				} else {
						// Once the end is reached the repeating call stops itself, and the label
						// keeps the last text written.
						CancelInvoke("reduceTime");
				}
		}
}
