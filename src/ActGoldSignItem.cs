/*
 * Renders one day of the gold-sign list: its date, a state-dependent button or status, and up to
 * five reward boxes. The scroll view creates the row and calls show, which runs Awake by hand on
 * first use so the cached lists exist before they are used. The row's buttons send the sign
 * request after registering this row with the panel, whose reply handler marks it claimed and
 * calls show again.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

public class ActGoldSignItem : BaseMonoBehaviour {
    public UILabel titleTxt;
    public GameObject unTxt;
    public GameObject getedTxt;
    public GameObject canSign;
    public GameObject gouSign;
    public GameObject getBtn;
    public GameObject signBtn;
    public Transform Grid;
    /// <summary>
    /// Reward boxes found under Grid as ItemBox1..ItemBoxN; classList holds the class sprite of the
    /// box at the same index.
    /// </summary>
    private List<ItemBox> boxList;
    private List<UISprite> classList;

    public ActGoldSignPanel signPanel;
    public ActivityData.GoldSignSign _info;

    private UILabel unTxt1;
		private UILabel getedTxt1;
    private UILabel canSign1;
    private UILabel GetTxt;
    private UILabel signTxt;
    /// <summary>
    /// Guards the one-time list building and button hookup, since Awake may run twice: once from
    /// show and once from Unity.
    /// </summary>
    private bool initAwake = false;

    void Awake() {
				unTxt1 = transform.Find("unTxt").GetComponent<UILabel>();
				getedTxt1 = transform.Find("getedTxt").GetComponent<UILabel>();
				canSign1 = transform.Find("canSign").GetComponent<UILabel>();
				GetTxt = transform.Find("getBtn/Label").GetComponent<UILabel>();
				signTxt = transform.Find("signBtn/Label").GetComponent<UILabel>();
				// The label texts are written before the guard, so every Awake call sets them
				// again.
				unTxt1.text = Manager.Language.GetString("ActGoldSignItem.unTxt1", string.Empty);
				getedTxt1.text = Manager.Language.GetString("BtnGeted", string.Empty);
				canSign1.text = Manager.Language.GetString("ActGoldSignItem.canSign1", string.Empty);
				GetTxt.text = Manager.Language.GetString("BtnGet", string.Empty);
				signTxt.text = Manager.Language.GetString("ActGoldSignItem.signTxt", string.Empty);

				if (initAwake) {
						return;
				}
				boxList = new List<ItemBox>();
				classList = new List<UISprite>();
				// Loops by child count but looks children up by name, so every child of Grid must
				// be named ItemBox followed by its 1-based position.
				for (int i = 1; i <= Grid.childCount; i ++) {
						ItemBox box = Grid.Find(string.Format("ItemBox{0}", i)).GetComponent<ItemBox>();
						UISprite classSprite = box.transform.Find("class").GetComponent<UISprite>();
						boxList.Add(box);
						classList.Add(classSprite);
				}
				UIEventListener.Get(this.getBtn).onClick = onClick;
				UIEventListener.Get(this.signBtn).onClick = onClick;
				initAwake = true;
		}

		private void onClick(GameObject go) {
				SoundUtils.PlaySFX(SoundUtils.effect.click);
				// The get button sends the sign request at once with no cost prompt; signItem is
				// set first so the reply updates this row.
				if (go == this.getBtn) {
						signPanel.signItem = this;
						JsonData jd = new JsonData();
						jd["day"] = _info.day;
						Socket.Send(CMD.ActGoldSign_sign, jd, null);
				} else if (go == this.signBtn) {
						// The sign button first shows a diamond-cost dialog using the number from
						// the req string; the request goes out only if the player confirms, and a
						// ticked check box records the DiamondsTip choice.
						DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format(Manager.Language.GetString("ActGoldSignItem.DiamondsDialog", string.Empty), ResInfo.str2item(_info.req).num), Data.checkDiamondsTip(DiamondsTip.ActGoldSignSign), delegate(bool yes, bool check) {
								if (yes) {
										signPanel.signItem = this;
										JsonData jd = new JsonData();
										jd["day"] = _info.day;
										Socket.Send(CMD.ActGoldSign_sign, jd, null);
										if (check) {
												Data.addDiamondsTip(DiamondsTip.ActGoldSignSign);
										}
								}
						});
				}
		}

		public void show(ActivityData.GoldSignSign info) {
				if (!initAwake) {
						Awake();
				}
				this.gameObject.SetActive(true);
				_info = info;

				// The object is renamed from state and day: on day 3, state 2 gives 1003, state 1
				// gives 2003, state 3 gives 3003, state 4 gives 4003, and any other state gives 0.
				int goName = 0;
				switch (info.state) {
				case 1:
						goName = 2000 + info.day;
						break;
				case 2:
						goName = 1000 + info.day;
						break;
				case 3:
						goName = 3000 + info.day;
						break;
				case 4:
						goName = 4000 + info.day;
						break;
				default:
						break;
				}
				this.gameObject.name = goName.ToString();

				// Days start at 1: day 1 uses start_time itself and day 3 adds 2 * 86400 seconds.
				int time = Data.activity.goldSign.start_time + (info.day - 1) * 86400;
				DateTime sign_time = StringUtil.ConvertIntDateTime(time);
				this.titleTxt.text = string.Format(Manager.Language.GetString("ActGoldSignItem.titleTxt1", string.Empty), sign_time.ToString(Manager.Language.GetString("ActGoldSignItem.titleTxt2", string.Empty)));

				// All six status objects are hidden first, so a state outside 1 to 4 shows none of
				// them.
				unTxt.SetActive(false);
				getedTxt.SetActive(false);
				canSign.SetActive(false);
				gouSign.SetActive(false);
				getBtn.SetActive(false);
				signBtn.SetActive(false);

				switch (info.state) {
				case 1: {
						signBtn.SetActive(true);
						canSign.SetActive(true);
						break;
				}
				case 2: {
						getBtn.SetActive(true);
						break;
				}
				case 3: {
						unTxt.SetActive(true);
						break;
				}
				case 4: {
						getedTxt.SetActive(true);
						gouSign.SetActive(true);
						break;
				}
				default:
						break;
				} 
				// All boxes and their class badges are hidden before filling, so a reused row shows
				// none of its earlier rewards; a hero reward shows its badge again.
				for (int i = 0; i < boxList.Count; i ++) {
						boxList[i].gameObject.SetActive(false);
						classList[i].gameObject.SetActive(false);
				}
				List<ItemInfo> itemList = ResInfo.str2itemList(info.res);
				for (int i = 0; i < itemList.Count; i++) {
						// Only the first five rewards get a box; further entries in res are
						// dropped.
						if (i < 5) {
								boxList[i].show(itemList[i], true);
								boxList[i].gameObject.SetActive(true);
								if (itemList[i].baseInfo.type == ItemInfo.TypeHero) {
										// The badge sprite name comes from the hero's appraise
										// value, so appraise 4 selects class4.
										classList[i].spriteName = string.Format("class{0}", itemList[i].baseInfo.appraise);
										classList[i].gameObject.SetActive(true);
								}
						}
				}
		}
}
