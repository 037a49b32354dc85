/*
 * Drives a festival prayer calendar panel: a month grid of daily sign-in cells, a running prayer
 * total and five milestone reward boxes. The panel rebuilds its thresholds and grid from
 * Data.activity.actFestival.canlendar each time show() runs, and the box clicks and progress
 * refresh depend on that list. Clicks open a shared award popup that previews rewards and sends
 * daily, make-up or milestone claims over Socket. Server replies arrive through callbacks that
 * exist only while the panel is enabled; they update the shared calendar data first and then
 * redraw the counters and bag totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
/*节日祈福*/
public class ActFestivalCalendarPanel : BaseMonoBehaviour
{
	private UILabel titleTxt;
	private GameObject closeBtn;
	private UILabel prayTxt;
	private UILabel exchangeTxt;
	private UILabel prayNumTxt;
	private UILabel monthTxt;
	private UILabel weekTxt;
	/// <summary>
	/// The five boxes map by position to prayNumList[0..4], so boxBtn1 stands for the smallest
	/// threshold and boxBtn5 for the fifth smallest.
	/// </summary>
	private GameObject boxBtn1;
	private GameObject boxBtn2;
	private GameObject boxBtn3;
	private GameObject boxBtn4;
	private GameObject boxBtn5;
	private UIProgressBar progress;
	private UILabel progressTxt1;
	private UILabel progressTxt2;
	private UILabel progressTxt3;
	private UILabel progressTxt4;
	private UILabel progressTxt5;
	//祝福物
	private GameObject awardPanel;
	private UILabel awTitleTxt;
	private UILabel awDescTxt;
	private GameObject awCloseBtn;
	private GameObject awCancelBtn;
	private GameObject awDailyBtn;
	private GameObject awCountBtn;
	private GameObject awSignBtn;
	private Transform awGrid;
	/// <summary>
	/// ItemBox slots in the popup, in child-name order; rewards beyond this count are not shown.
	/// </summary>
	private List<ItemBox> awList;
	//每日签到
	private Transform Grid;
	/// <summary>
	/// Calendar cells in grid order; show() places the first date `space` cells in.
	/// </summary>
	private List<ActFestivalCalendarItem> itemList;
	/// <summary>
	/// Milestone thresholds sorted ascending; null until show() runs, and the box clicks and
	/// showCounter index it.
	/// </summary>
	private List<int> prayNumList;
	/// <summary>
	/// Cell whose date the daily and make-up requests send; showAwardPanel types 1 and 2 and
	/// onDailyRes read it, so it must be set first.
	/// </summary>
	public ActFestivalCalendarItem dailySelect;
	/// <summary>
	/// Threshold of the box last opened; the claim button checks and sends this value.
	/// </summary>
	public int countSelect;
	/// <summary>
	/// Panel shown again when the close button hides this one.
	/// </summary>
	public ActFestivalPanel festivalPanel;
	public GameObject dailyLight;

	private void Awake()
	{
		InitPanel();
	}
	
	/// <summary>
	/// Runs once from Awake, so every lookup below needs its child to exist at that path, or the
	/// GetComponent call throws.
	/// </summary>
	private void InitPanel()
	{
		titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();
		closeBtn = transform.Find("closeBtn").gameObject;
		prayTxt = transform.Find("prayTxt").GetComponent<UILabel>();
		exchangeTxt = transform.Find("exchangeTxt").GetComponent<UILabel>();
		prayNumTxt = transform.Find("prayNumTxt").GetComponent<UILabel>();
		monthTxt = transform.Find("monthTxt").GetComponent<UILabel>();
        weekTxt = transform.Find("weekTxt").GetComponent<UILabel>();
		boxBtn1 = transform.Find("boxBtn1").gameObject;
		boxBtn2 = transform.Find("boxBtn2").gameObject;
		boxBtn3 = transform.Find("boxBtn3").gameObject;
		boxBtn4 = transform.Find("boxBtn4").gameObject;
		boxBtn5 = transform.Find("boxBtn5").gameObject;
		progress = transform.Find("progress").GetComponent<UIProgressBar>();
		progressTxt1 = transform.Find("progress/progressTxt1").GetComponent<UILabel>();
		progressTxt2 = transform.Find("progress/progressTxt2").GetComponent<UILabel>();
		progressTxt3 = transform.Find("progress/progressTxt3").GetComponent<UILabel>();
		progressTxt4 = transform.Find("progress/progressTxt4").GetComponent<UILabel>();
		progressTxt5 = transform.Find("progress/progressTxt5").GetComponent<UILabel>();
		
		awardPanel = transform.Find("awardPanel").gameObject;
		awTitleTxt = transform.Find("awardPanel/awTitleTxt").GetComponent<UILabel>();
		awDescTxt = transform.Find("awardPanel/awDescTxt").GetComponent<UILabel>();
		awCloseBtn = transform.Find("awardPanel/awCloseBtn").gameObject;
		awCancelBtn = transform.Find("awardPanel/awCancelBtn").gameObject;
		awDailyBtn = transform.Find("awardPanel/awDailyBtn").gameObject;
		awCountBtn = transform.Find("awardPanel/awCountBtn").gameObject;
		awSignBtn = transform.Find("awardPanel/awSignBtn").gameObject;
		awGrid = transform.Find("awardPanel/awGrid");
		awList = new List<ItemBox>();
		// Children must be named ItemBox1..ItemBoxN to match childCount; a gap in the numbering
		// makes Find return null and the loop throw.
		for (int i = 0; i < awGrid.childCount; i++) {
			ItemBox itembox = awGrid.transform.Find(string.Format("ItemBox{0}", i+1)).GetComponent<ItemBox>();
			awList.Add(itembox);
		}
		
		Grid = transform.Find("Grid");
		itemList = new List<ActFestivalCalendarItem>();
		// Same numbering rule for the grid: "item (1)" through "item (N)".
		for (int i = 0; i < Grid.childCount; i ++) {
			ActFestivalCalendarItem item = Grid.Find(string.Format("item ({0})", i+1)).GetComponent<ActFestivalCalendarItem>();
			itemList.Add(item);
		}
		// All five boxes and the close button share one handler, and the popup buttons share
		// another; each handler tells the sender apart by reference.
		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(boxBtn1).onClick = onMouseClick;
		UIEventListener.Get(boxBtn2).onClick = onMouseClick;
		UIEventListener.Get(boxBtn3).onClick = onMouseClick;
		UIEventListener.Get(boxBtn4).onClick = onMouseClick;
		UIEventListener.Get(boxBtn5).onClick = onMouseClick;
		UIEventListener.Get(awCloseBtn).onClick = onAwardClick;
		UIEventListener.Get(awCancelBtn).onClick = onAwardClick;
		UIEventListener.Get(awDailyBtn).onClick = onAwardClick;
		UIEventListener.Get(awSignBtn).onClick = onAwardClick;
		UIEventListener.Get(awCountBtn).onClick = onAwardClick;
	}
	
	/// <summary>
	/// A box opens the popup in type 3 only when its threshold is not yet in counterDoneList, so
	/// clicking a claimed box just plays the sound.
	/// </summary>
	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			// Hides this panel and hands control back to festivalPanel.
			gameObject.SetActive(false);
			festivalPanel.show();
		} else if (go == boxBtn1) {
            if (!Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[0])) {
                countSelect = prayNumList[0];
                showAwardPanel(3);
            }
		}else if (go == boxBtn2) {
            if (!Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[1])) {
                countSelect = prayNumList[1];
                showAwardPanel(3);
            }
		}else if (go == boxBtn3) {
            if (!Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[2])) {
                countSelect = prayNumList[2];
                showAwardPanel(3);
            }
		}else if (go == boxBtn4) {
            if (!Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[3])) {
                countSelect = prayNumList[3];
                showAwardPanel(3);
            }
		}else if (go == boxBtn5) {
            if (!Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[4])) {
                countSelect = prayNumList[4];
                showAwardPanel(3);
            }
		}
	}

	private void onAwardClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == awCloseBtn) {
			awardPanel.SetActive(false);
		}else if (go == awCancelBtn) {
			awardPanel.SetActive(false);
		}else if (go == awDailyBtn) {
			awardPanel.SetActive(false);
            // The request goes out only when the selected cell reports state 1; the popup closes
            // either way.
            if (dailySelect.state == 1) {
                JsonData json = new JsonData();
                json["date"] = dailySelect._date;
                Socket.Send(CMD.ActFestival_dailyRes, json);
            }
		}else if (go == awSignBtn) {
            // The make-up cost comes from the pray_calendar_repair setting; only the parsed item's
            // num goes into the dialog text.
            setting_info setting = Cache.SettingInfo["pray_calendar_repair"];
            ItemInfo item = ResInfo.str2item(setting.value);
            // The callback gets (yes, check): yes confirms the spend, and check is the dialog's
            // tick box, which is saved through Data.addDiamondsTip.
            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("ActGoldSignItem.DiamondsDialog"),item.num), Data.checkDiamondsTip(DiamondsTip.ActFestivalCalendarSign), (yes, check) =>
            {
                if (yes)
                {
                    awardPanel.SetActive(false);
                    JsonData json = new JsonData();
                    json["date"] = dailySelect._date;
                    // force = 1 marks a paid make-up; onDailyRes reads the same flag back to
                    // decide whether the prayer total grows.
                    json["force"] = 1;
                    Socket.Send(CMD.ActFestival_dailyRes, json);
                    if (check)
                    {
                        Data.addDiamondsTip(DiamondsTip.ActFestivalCalendarSign);
                    }
                }
                return;
            },null);
        }else if (go == awCountBtn) {
			awardPanel.SetActive(false);
            // Checked again on the client: for example, with total 8 and countSelect 10, nothing
            // is sent, even though the popup has already closed.
            bool canClaim = (Data.activity.actFestival.canlendar.total >= countSelect &&
                        !Data.activity.actFestival.canlendar.counterDoneList.Contains(countSelect));
            if (canClaim) {
                JsonData json = new JsonData();
                json["num"] = countSelect;
                Socket.Send(CMD.ActFestival_counterRes, json);
            }
		}
	}
	
	public void OnEnable()
	{
		// Socket is tested before use, so enabling with no socket registers no callbacks, and
		// replies would then be missed until the next enable.
		if (Socket) {
			Socket.addCallBack(CMD.ActFestival_dailyRes, onDailyRes);
			Socket.addCallBack(CMD.ActFestival_counterRes, onCountRes);
		}
	}
	
	/// <summary>
	/// Removes the same delegates added in OnEnable, so a hidden panel gets no server replies.
	/// </summary>
	public void OnDisable()
	{
		if (Socket) {
			Socket.removeCallBack(CMD.ActFestival_dailyRes, onDailyRes);
            Socket.removeCallBack(CMD.ActFestival_counterRes, onCountRes);
		}
	}
	
	/// <summary>
	/// Every reply adds the date to dailyDoneList. Only a forced (make-up) reply also records the
	/// prayer and bumps total, which is why the counter redraw happens only in that branch.
	/// </summary>
	private void onDailyRes(JsonData msg)
	{
        var dayStr = msg["data"]["date"].ToString();
        var force = (int)msg["data"]["force"];
        Data.activity.actFestival.canlendar.dailyDoneList.Add(dayStr);
        if (force == 1) {
            Data.activity.actFestival.canlendar.prayList.Add(dayStr, 1);
            Data.activity.actFestival.canlendar.total++;
            showCounter();
        }
        // Redraws the selected cell from the updated lists; the reply's date is passed, not
        // dailySelect._date.
        dailySelect.show(dayStr);
        // Bag totals change after a claim, so both labels are read again from the bag.
        prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
        exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
	}
	
	private void onCountRes(JsonData msg)
	{
        var threshold = (int)msg["data"]["num"];
        // Recording the threshold as done makes showCounter turn that box's glow off and its
        // claimed label on.
        Data.activity.actFestival.canlendar.counterDoneList.Add(threshold);
        showCounter();
        prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
        exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
	}
	
	/// <summary>
	/// Must run before any box click or showCounter, since it builds prayNumList.
	/// </summary>
	public void show()
	{
		gameObject.SetActive(true);
        prayNumList = new List<int>();
        IDictionaryEnumerator enumerator = Data.activity.actFestival.canlendar.counterList.GetEnumerator();
        while (enumerator.MoveNext()) {
			// Keys are turned into ints before sorting, so order is numeric: "5","20","100" sort
			// as 5,20,100, where a string sort would give "100","20","5".
			int num = Convert.ToInt32(enumerator.Key.ToString());
            prayNumList.Add(num);
        }
        // At least five thresholds are needed, or the indexing below throws; only the five
        // smallest are labelled.
        prayNumList.Sort();
        progressTxt1.text = prayNumList[0].ToString();
        progressTxt2.text = prayNumList[1].ToString();
        progressTxt3.text = prayNumList[2].ToString();
        progressTxt4.text = prayNumList[3].ToString();
        progressTxt5.text = prayNumList[4].ToString();
        ActFestivalCalendarItem todaySelect = null;
        for (int i = 0; i < itemList.Count; i++) {
			// Cells before `space` are blank padding. For example, with space 3, 30 dates and 42
			// cells, cells 0–2 are hidden, cells 3–32 show dates 0–29 and cells 33–41 are hidden.
			if (i < Data.activity.actFestival.canlendar.space) {
				itemList[i].gameObject.SetActive(false);
			} else if ((i - Data.activity.actFestival.canlendar.space) < Data.activity.actFestival.canlendar.calendarList.Count) {
				string dateStr = Data.activity.actFestival.canlendar.calendarList[i - Data.activity.actFestival.canlendar.space];
				itemList[i].show(dateStr);
                if (dateStr == Data.activity.actFestival.canlendar.today) {
					todaySelect = itemList[i];
				}
			} else {
				itemList[i].gameObject.SetActive(false);
			}
		}
		showCounter();
		monthTxt.text = Data.activity.actFestival.canlendar.title;
        prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
        exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
	}

	/// <summary>
	/// Redraws the total, the progress bar and each box's state from canlendar.total and
	/// counterDoneList.
	/// </summary>
	private void showCounter() {
		int num = Data.activity.actFestival.canlendar.total;
        prayNumTxt.text = string.Format(Manager.Language.GetString("ActFestivalCalendarPanel.prayNumTxt"), num);
        // Float division gives a fraction against the fifth threshold: total 12 over 20 gives 0.6,
        // where integer division would give 0.
        progress.value = (float)num / (float)prayNumList[4];
		GameObject roundLight1 = boxBtn1.transform.Find("roundLight").gameObject;
		GameObject roundLight2 = boxBtn2.transform.Find("roundLight").gameObject;
		GameObject roundLight3 = boxBtn3.transform.Find("roundLight").gameObject;
		GameObject roundLight4 = boxBtn4.transform.Find("roundLight").gameObject;
		GameObject roundLight5 = boxBtn5.transform.Find("roundLight").gameObject;
		GameObject getedTxt1 = boxBtn1.transform.Find("getedTxt").gameObject;
		GameObject getedTxt2 = boxBtn2.transform.Find("getedTxt").gameObject;
		GameObject getedTxt3 = boxBtn3.transform.Find("getedTxt").gameObject;
		GameObject getedTxt4 = boxBtn4.transform.Find("getedTxt").gameObject;
		GameObject getedTxt5 = boxBtn5.transform.Find("getedTxt").gameObject;
        // The glow means claimable: the threshold is reached and not yet claimed. With total 12,
        // thresholds of 10 and below glow unless they are already in counterDoneList.
        roundLight1.SetActive(num >= prayNumList[0] && !Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[0]));
        roundLight2.SetActive(num >= prayNumList[1] && !Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[1]));
        roundLight3.SetActive(num >= prayNumList[2] && !Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[2]));
        roundLight4.SetActive(num >= prayNumList[3] && !Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[3]));
        roundLight5.SetActive(num >= prayNumList[4] && !Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[4]));
        // The claimed label depends only on counterDoneList, so it shows even if total falls below
        // the threshold.
        getedTxt1.SetActive(Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[0]));
        getedTxt2.SetActive(Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[1]));
        getedTxt3.SetActive(Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[2]));
        getedTxt4.SetActive(Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[3]));
        getedTxt5.SetActive(Data.activity.actFestival.canlendar.counterDoneList.Contains(prayNumList[4]));
    }
	
	/// <summary>
	/// Type 1 is the daily preview with a claim button, type 2 the paid make-up, and type 3 a
	/// milestone box. Any other value hides the action buttons but still opens the popup with its
	/// old content.
	/// </summary>
	public void showAwardPanel(int type)
	{
		awDailyBtn.gameObject.SetActive(type == 1);
		awSignBtn.gameObject.SetActive(type == 2);
		// The cancel button is always hidden here, so users close the popup with the close button
		// or an action button.
		awCancelBtn.gameObject.SetActive(false);
		awCountBtn.gameObject.SetActive(type == 3);
		awardPanel.SetActive(true);
		if (type == 1) {
            awTitleTxt.text = Manager.Language.GetString("ActFestivalCalendarPanel.awTitleTxt");
			awDescTxt.gameObject.SetActive(true);
			awDailyBtn.transform.localPosition = new Vector3(0, 12.8f);
			// Every slot is hidden first, so slots filled by an earlier opening do not linger when
			// this reward list is shorter.
			for (int i = 0; i < awList.Count; i++) {
				awList[i].gameObject.SetActive(false);
			}
			List<ItemInfo> itemInfoList = ResInfo.str2itemList(Data.activity.actFestival.canlendar.dailyList[dailySelect._date].ToString());
			for (int i = 0; i < itemInfoList.Count; i++) {
				if (i < awList.Count) {
					awList[i].gameObject.SetActive(true);
					awList[i].show(itemInfoList[i], true);
				}
			}
			// Lays the grid out again over only the active slots, so a short list stays packed
			// together.
			awGrid.GetComponent<UIGrid>().Reposition();
		} else if (type == 2) {
            awTitleTxt.text = Manager.Language.GetString("ActFestivalCalendarPanel.awTitleTxt1");
			awDescTxt.gameObject.SetActive(false);
			for (int i = 0; i < awList.Count; i++) {
				awList[i].gameObject.SetActive(false);
			}
			List<ItemInfo> itemInfoList = ResInfo.str2itemList(Data.activity.actFestival.canlendar.dailyList[dailySelect._date].ToString());
			for (int i = 0; i < itemInfoList.Count; i++) {
				if (i < awList.Count) {
					awList[i].gameObject.SetActive(true);
					awList[i].show(itemInfoList[i], true);
				}
			}
			awGrid.GetComponent<UIGrid>().Reposition();
        } else if (type == 3) {
            awTitleTxt.text = Manager.Language.GetString("ActFestivalCalendarPanel.awTitleTxt2");
            awDescTxt.gameObject.SetActive(false);
            for (int i = 0; i < awList.Count; i++) {
                awList[i].gameObject.SetActive(false);
            }
            // Milestone rewards are looked up in counterList by countSelect, the value the box
            // click stored.
            List<ItemInfo> itemInfoList = ResInfo.str2itemList(Data.activity.actFestival.canlendar.counterList[countSelect].ToString());
            for (int i = 0; i < itemInfoList.Count; i++) {
                if (i < awList.Count) {
                    awList[i].gameObject.SetActive(true);
                    awList[i].show(itemInfoList[i], true);
                }
            }
            awGrid.GetComponent<UIGrid>().Reposition();
        }
	}
}
