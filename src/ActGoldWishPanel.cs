/*
 * Runs the wish board: a ring of reward slots, two strips of flashing lights and a wish button
 * with a diamond cost. show fills the slots and starts a slow idle light pattern; a click sends
 * the wish request, and the OnWish reply stores the new count and cost, switches to a fast
 * alternating pattern and starts a highlight that steps around the ring. The highlight keeps
 * moving until it has lit more than fifteen slots and reaches the slot four before the won one,
 * then slows each step and stops on the won slot, shows the reward and restores the idle pattern.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class ActGoldWishPanel : BaseMonoBehaviour {
    public GameObject wishBtn;
    public UILabel needTxt;
    public Transform items;
    public Transform Grid1;
    public Transform Grid2;
    private List<GameObject> lightList1;
    private List<GameObject> lightList2;
    private List<ActGoldWishItem> itemList;

    private int wishId;
    /// <summary>
    /// The slot won by the last wish; its light is left on, and the next Movie starts from it.
    /// </summary>
    private ActGoldWishItem wishItem = null;
    /// <summary>
    /// The slot four steps before wishItem; reaching it after enough steps starts the slowdown.
    /// </summary>
    private ActGoldWishItem per_wishItem = null;
    /// <summary>
    /// The slot whose light the stepping animation is currently fading.
    /// </summary>
    private ActGoldWishItem nowItem;
    /// <summary>
    /// Becomes true once the slowdown has begun; while true, each step lengthens dur by 0.15
    /// seconds.
    /// </summary>
    private bool canFind=false;
    /// <summary>
    /// Length of one step in seconds, split equally between fade-in and fade-out.
    /// </summary>
    private float dur = 0.15f;
    /// <summary>
    /// Number of slots lit in the current run.
    /// </summary>
    private int count=0;
    /// <summary>
    /// countLight1 is the dark position of the idle pattern, 0 to 5; countLight2 is the phase of
    /// the wish pattern, 0 or 1.
    /// </summary>
    private int countLight1 = 0;
    private int countLight2 = 0;

    private UILabel titleTxt;
    private UILabel bgTxt;
    private UILabel wishTxt;
    private UILabel freeTxt;
    private bool initAwake = false;

    void Awake() {
				titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();
				bgTxt = transform.Find("bg/Label1").GetComponent<UILabel>();
				wishTxt = transform.Find("wishBtn/Label").GetComponent<UILabel>();
				freeTxt = transform.Find("freeTxt").GetComponent<UILabel>();

				titleTxt.text = Manager.Language.GetString("ActGoldWishPanel.titleTxt", string.Empty);
				bgTxt.text = Manager.Language.GetString("ActGoldWishPanel.bgTxt", string.Empty);
				wishTxt.text = Manager.Language.GetString("ActGoldWishPanel.wishTxt", string.Empty);
				freeTxt.text = Manager.Language.GetString("ActGoldWishPanel.freeTxt", string.Empty);

				if (initAwake) {
						return;
				}
				itemList = new List<ActGoldWishItem>();
				lightList1 = new List<GameObject>();
				lightList2 = new List<GameObject>();
				// Slots must be named item1..itemN and lights Sprite1..SpriteN; Grid2 is read with
				// Grid1's count, so it needs at least as many sprites.
				for (int i = 1; i <= items.childCount; i ++) {
						ActGoldWishItem item = items.Find(string.Format("item{0}", i)).GetComponent<ActGoldWishItem>();
						itemList.Add(item);
				}
				for (int i = 1; i <= Grid1.childCount; i++) {
						GameObject s1 = Grid1.Find(string.Format("Sprite{0}", i)).gameObject;
						GameObject s2 = Grid2.Find(string.Format("Sprite{0}", i)).gameObject;
						lightList1.Add(s1);
						lightList2.Add(s2);
				}
				UIEventListener.Get(this.wishBtn).onClick = onClick;
				initAwake = true;
		}

		/// <summary>
		/// Switches every light on, then the one at countLight1 off, so a single dark gap walks
		/// along both strips and wraps after index 5; this needs at least six sprites per strip.
		/// </summary>
		private void normalFlash() {
				for (int i = 0; i < lightList1.Count; i++) {
						lightList1[i].gameObject.SetActive(true);
						lightList2[i].gameObject.SetActive(true);
				}
				lightList1[countLight1].gameObject.SetActive(false);
				lightList2[countLight1].gameObject.SetActive(false);
				if (countLight1 == 5) {
						countLight1 = 0;
				} else {
						countLight1 ++;
				}
		}

		private void wishFlash() {
				// Turns off every other light and turns on its mirror: phase 0 turns off 0, 2, 4
				// and on 5, 3, 1; phase 1 turns off 1, 3, 5 and on 4, 2, 0, so the two sets swap
				// each tick.
				for (int i = 0; i < 3; i++) {
						lightList1[countLight2 + i * 2].gameObject.SetActive(false);
						lightList1[5 - (countLight2 + i * 2)].gameObject.SetActive(true);
						lightList2[countLight2 + i * 2].gameObject.SetActive(false);
						lightList2[5 - (countLight2 + i * 2)].gameObject.SetActive(true);
				}
				if (countLight2 == 1) {
						countLight2 = 0;
				} else {
						countLight2 ++;
				}
		}

		private void onClick(GameObject go) {
				SoundUtils.PlaySFX(SoundUtils.effect.click);
				if (go == this.wishBtn) {
						// A null wish_req means no cost is due, so the request goes out without
						// the dialog; otherwise the cost comes from the req string and the request
						// is sent only on confirm.
						if (Data.activity.goldSign.wish_req != null) {
								DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format(Manager.Language.GetString("ActGoldWishPanel.DiamondsDialog", string.Empty), ResInfo.str2item(Data.activity.goldSign.wish_req).num), Data.checkDiamondsTip(DiamondsTip.ActGoldSignWish), delegate(bool yes, bool check) {
										if (yes) {
												Socket.Send(CMD.ActGoldSign_wish, null, null);
												if (check) {
														Data.addDiamondsTip(DiamondsTip.ActGoldSignWish);
												}
										}
								});
						} else {
								Socket.Send(CMD.ActGoldSign_wish, null, null);
						}
				}
		}

		void OnEnable() {
				if (Socket) {
						Socket.addCallBack(CMD.ActGoldSign_wish, OnWish);
				}
		}

		void OnDisable() {
				if (Socket) {
						Socket.removeCallBack(CMD.ActGoldSign_wish, OnWish);
				}
		}

		void OnWish(JsonData msg) {
				// The reply carries the won slot's id, the new wish count and the next cost
				// string.
				wishId = (int)msg["data"]["id"];
				int wish_num = (int)msg["data"]["num"];
				string wish_req = msg["data"]["req"].ToString();

				// The idle pattern is swapped for the fast one at 0.07-second ticks, and the
				// button stays disabled until the highlight lands.
				this.CancelInvoke("normalFlash");
				countLight2 = 0;
				this.InvokeRepeating("wishFlash", 0.0f, 0.07f);
				wishBtn.GetComponent<UIButton>().isEnabled = false;

				Data.activity.goldSign.wish_num = wish_num;
				Data.activity.goldSign.wish_req = wish_req;
				// At 10 or more wishes the cost sprite is hidden and the needTxt text without a
				// number replaces the cost text.
				if (Data.activity.goldSign.wish_num >= 10) {
						needTxt.transform.Find("Sprite").gameObject.SetActive(false);
						needTxt.text = Manager.Language.GetString("ActGoldWishPanel.needTxt", string.Empty);
				} else {
						needTxt.text = string.Format(Manager.Language.GetString("ActGoldWishPanel.needTxt1", string.Empty), ResInfo.str2item(Data.activity.goldSign.wish_req).num);
				}

				Movie();
		}

		public void show () {
				if (!initAwake) {
						Awake();
				}
				this.gameObject.SetActive(true);
				// Wishing is allowed while wish_num is below 10.
				wishBtn.GetComponent<UIButton>().isEnabled = Data.activity.goldSign.wish_num < 10 ? true : false;
				// With no wish_req the cost shown is 0.
				needTxt.text = string.Format(Manager.Language.GetString("ActGoldWishPanel.needTxt1", string.Empty), Data.activity.goldSign.wish_req == null ? 0 : ResInfo.str2item(Data.activity.goldSign.wish_req).num);
				if (Data.activity.goldSign.wish_num >= 10) {
						needTxt.transform.Find("Sprite").gameObject.SetActive(false);
						needTxt.text = Manager.Language.GetString("ActGoldWishPanel.needTxt", string.Empty);
				}
				// Slots get 1-based indexes, which the stepping code uses both as positions and,
				// through itemList[_index], to reach the next slot.
				for (int i = 0; i < Data.activity.goldSign.wishList.Count; i++) {
						ActivityData.GoldSignWish info = Data.activity.goldSign.wishList[i];
						itemList[i].show(info, i + 1);
						itemList[i].light.SetActive(false);
				}
				
				// Clearing wishItem makes the next Movie start from slot one, whose light is
				// turned on at full alpha here.
				wishItem = null;
				per_wishItem = null;
				nowItem = itemList[0];
				nowItem.light.GetComponent<UIWidget>().alpha = 1f;
				nowItem.light.SetActive(true);
				countLight1 = 0;
				this.InvokeRepeating("normalFlash", 0.0f, 0.1f);
		}

		public void Movie() {
        // After an earlier wish the highlight restarts where it stopped, on the last won slot.
        if (wishItem != null) {
            nowItem = wishItem;
        }
				for (int i = 0; i < itemList.Count; i++) {
						// Finds the slot whose id matches the reply; if none matches, wishItem is
						// not changed here.
						if (itemList[i]._info.id == wishId) {
								wishItem = itemList[i];
						}
				}
				// With ten slots: won slot 6 gives 2, and won slot 3 gives 3 - 4 = -1, wrapped to
				// 10 - 1 = 9.
				int per_index = wishItem._index - 4 > 0 ? wishItem._index - 4 : 10 + (wishItem._index - 4);		//四个前一项的索引
        for (int i = 0; i < itemList.Count; i++) {
            if (itemList[i]._index == per_index) {
                per_wishItem = itemList[i];
            }
        }
        showAlphaMovie();
    }

    private void showAlphaMovie() {
        // count includes the slot being lit now.
        count ++;
        nowItem.light.GetComponent<UIWidget>().alpha = 0;
        nowItem.light.SetActive(true);
        TweenAlpha ta = MovieUtils.getComponent<TweenAlpha>(nowItem.light);
        ta.delay = 0;
        ta.duration = dur / 2;
        ta.from = 0;
        ta.to = 1;
        ta.animationCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(0.5f,0.8f,0f,1f), new Keyframe(1,1));
        ta.ResetToBeginning();
        ta.PlayForward();
        ta.onFinished.Clear();
        // The fade-in handler either ends the run or fades out and steps on; onFinished is cleared
        // first so only the newest handler runs.
        EventDelegate.Add(ta.onFinished, delegate() {
            // The run ends only after the slowdown has started and the lit slot is the won one, so
            // before that the highlight passes the won slot without stopping.
            if (this.canFind && nowItem == wishItem) {
                // The won slot's light stays at full alpha; the award is shown, the slot is marked
                // done and redrawn, both light loops go back to idle, and canFind, dur and count
                // are reset for the next wish.
                BaseMonoBehaviour.main.awardGivePanel.show(wishItem._info.res, true);
                wishItem._info.done = 1;
                wishItem.show(wishItem._info, wishItem._index);
                wishBtn.GetComponent<UIButton>().isEnabled = Data.activity.goldSign.wish_num < 10 ? true : false;
                CancelInvoke("wishFlash");
                countLight1 = 0;
                this.InvokeRepeating("normalFlash", 0.0f, 0.1f);
                canFind = false;
                dur = 0.15f;
                count = 0;
            } else {
                nowItem.light.GetComponent<UIWidget>().alpha = 1;
                ta.delay = 0;
                ta.duration = dur / 2;
                ta.from = 1;
                ta.to = 0;
                ta.animationCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(0.5f,0.2f,1f,0f), new Keyframe(1,1));
                ta.ResetToBeginning();
                ta.PlayForward();
                ta.onFinished.Clear();
                EventDelegate.Add(ta.onFinished, delegate() {
                    nowItem.light.SetActive(false);
                    // canFind turns on at the slot four before the won one only if more than 15
                    // slots have been lit, otherwise the highlight goes round again; then dur
                    // grows to 0.30, 0.45, 0.60 and 0.75 over the next steps, so the final fade-in
                    // lasts 0.375 seconds.
                    if (count > 15 && nowItem == per_wishItem) {
                        canFind = true;
                    }
                    if (canFind) {
                        dur += 0.15f;
                    }
                    // _index is 1-based, so itemList[_index] is the next slot; slot 10 wraps to
                    // the first.
                    if (nowItem._index == 10) {
                        nowItem = itemList[0];
                    } else {
                        nowItem = itemList[nowItem._index];
                    }
                    this.showAlphaMovie();
                }, true);
            }
        }, true);
		}
}
