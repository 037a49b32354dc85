/*
 * Recruitment screen for world-war troops. The upper part picks a troop level from a popup, sets a
 * count on a slider and shows the resource and time cost; the lower part shows food upkeep,
 * average troop level and the owned troops. show fills the popup, then calls showUp and showDown,
 * and any later slider or popup change reruns showResourceTxt. Server replies to recruit and
 * dismiss update Data.worldWar.troopAllInfo and redraw the matching part. An active recruitment
 * swaps the recruit button for a countdown that refreshes every second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class WorldWarRecruitPanel : BaseMonoBehaviour
{

	UILabel resourceTxt1;
	UILabel resourceTxt2;
	UILabel resourceTxt3;
	UILabel resourceTxt4;
	GameObject addBtn1;
	GameObject addBtn2;
	GameObject addBtn3;
	GameObject addBtn4;
	UIPopupList popupList;
	UILabel popTxt;
	
	GameObject flashBtn;
	UILabel recruitTimeTxt;
	GameObject recruitBtn;
	UILabel timeTxt;
	UILabel costTxt;
	UILabel levelTxt;
	UILabel numTxt;
	
	WorldWarArmySlider sliderItem;
	WorldWarRecruitScrollView scrollView;
	
	
	/// <summary>
	/// Highest level offered in the popup; show stops adding entries at this level.
	/// </summary>
	int technology = 3;
	wow_troop_multi wm_info;
	/// <summary>
	/// The chosen level's data, replaced by show's loop and by onStepChange; the recruit request
	/// reads its level.
	/// </summary>
	wow_troop_info wi_info;
	
	WorldWarStatePanel _statePanel;
	
	bool initAwake = false;
	void Awake()
	{
		if (initAwake)
			return;
		resourceTxt1 = transform.Find("upGrid/resourceTxt1").GetComponent<UILabel>();
		resourceTxt2 = transform.Find("upGrid/resourceTxt2").GetComponent<UILabel>();
		resourceTxt3 = transform.Find("upGrid/resourceTxt3").GetComponent<UILabel>();
		resourceTxt4 = transform.Find("upGrid/resourceTxt4").GetComponent<UILabel>();
		addBtn1 = transform.Find("upGrid/resourceTxt1/addBtn1").gameObject;
		addBtn2 = transform.Find("upGrid/resourceTxt2/addBtn2").gameObject;
		addBtn3 = transform.Find("upGrid/resourceTxt3/addBtn3").gameObject;
		addBtn4 = transform.Find("upGrid/resourceTxt4/addBtn4").gameObject;
		popupList = transform.Find("popupList").GetComponent<UIPopupList>();
		popTxt = transform.Find("popupList/typeName").GetComponent<UILabel>();
		
		flashBtn = transform.Find("flashBtn").gameObject;
		recruitBtn = transform.Find("recruitBtn").gameObject;
		timeTxt = transform.Find("timeTxt").GetComponent<UILabel>();
		recruitTimeTxt = transform.Find("recruitTimeTxt").GetComponent<UILabel>();
		costTxt = transform.Find("costTxt").GetComponent<UILabel>();
		levelTxt = transform.Find("levelTxt").GetComponent<UILabel>();
		numTxt = transform.Find("numTxt").GetComponent<UILabel>();
		
		sliderItem = transform.Find("sliderItem").GetComponent<WorldWarArmySlider>();
		scrollView = transform.Find("ScrollView1").GetComponent<WorldWarRecruitScrollView>();
		
		UIEventListener.Get(addBtn1).onClick = onClick;
		UIEventListener.Get(addBtn2).onClick = onClick;
		UIEventListener.Get(addBtn3).onClick = onClick;
		UIEventListener.Get(addBtn4).onClick = onClick;
		UIEventListener.Get(flashBtn).onClick = onClick;
		UIEventListener.Get(recruitBtn).onClick = onClick;
		
		// Both handlers are registered once here because Awake is guarded; moving this could
		// register them twice.
		EventDelegate.Add(popupList.onChange, onStepChange);
		EventDelegate.Add(sliderItem.slider.onChange, showResourceTxt);
		initAwake = true;
	}
	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == addBtn1)
		{
		}
		else if (go == addBtn2)
		{
		}
		else if (go == addBtn3)
		{
		}
		else if (go == addBtn4)
		{
		}
		else if (go == flashBtn)
		{
			// Loaded under this panel on first use and hidden at once, so its own show() is what
			// displays it.
			if (_statePanel == null)
			{
				_statePanel = ToolKit.loadPrefab<WorldWarStatePanel>("panles/WorldWarStatePanel", transform, "WorldWarStatePanel");
				_statePanel.gameObject.SetActive(false);
			}
			_statePanel.show();
		}
		else if (go == recruitBtn)
		{
			if (sliderItem.num == 0)
			{
				Tip.show("[FF0000]请选择招募数量");
			}
			else
			{
				// The request sends this panel's wi_info level as id and the slider count as num;
				// the reply arrives in OnRecruit.
				Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format("确定招募 Lv{0}{1}: {2} 吗?", sliderItem.wi_info.level, sliderItem.wm_info.name, sliderItem.num), delegate(bool yes) {
					if (yes)
					{
						JsonData send = new JsonData();
						send["id"] = wi_info.level;
						send["num"] = sliderItem.num;
						Socket.Send(CMD.WorldWar_recruit, send);
					}
					return;
				});
			}
		}
	}
	/// <summary>
	/// Handlers are added on enable and removed on disable, so replies only touch this panel while
	/// it is active.
	/// </summary>
	void OnEnable()
	{
		if (Socket)
		{
			Socket.addCallBack(CMD.WorldWar_recruit, OnRecruit);
			Socket.addCallBack(CMD.WorldWar_dismiss, OnDismiss);
		}
	}
	void OnDisable()
	{
		if (Socket)
		{
			Socket.removeCallBack(CMD.WorldWar_recruit, OnRecruit);
			Socket.removeCallBack(CMD.WorldWar_dismiss, OnDismiss);
		}
		CancelInvoke("reduceTime");
	}
	void OnRecruit(JsonData msg)
	{
		Data.worldWar.troopAllInfo.recruitInfo = JsonMapper.ToObject<WorldWarData.RecruitInfo>(msg["data"].ToJson());
		showUp();
	}
	/// <summary>
	/// The reply's list maps troop id keys to counts, e.g. {"2": 30} becomes id 2, num 30. The
	/// whole available list is rebuilt from it before showDown redraws.
	/// </summary>
	void OnDismiss(JsonData msg)
	{
		JsonData list = msg["data"]["list"];
		Data.worldWar.troopAllInfo.availableList = new List<WorldWarData.TroopInfo>();
		foreach (string key in list.Keys)
		{
			WorldWarData.TroopInfo info = new WorldWarData.TroopInfo();
			info.id = Convert.ToInt32(key);
			info.num = Convert.ToInt32(list[key].ToString());
			Data.worldWar.troopAllInfo.availableList.Add(info);
		}
		showDown();
	}
	/// <summary>
	/// Reads Cache.WowTroopInfoList by keys 1 up to Count, adding "Lv" + level + job name until the
	/// technology level. The loop leaves wi_info on the last level added, so the popup and showUp
	/// start on the highest offered level.
	/// </summary>
	public void show()
	{
		if (!initAwake)
			Awake();
		gameObject.SetActive(true);
		
		wm_info = Cache.WowTroopMultiList[Data.hero.master.baseInfo.job];
		wi_info = Cache.WowTroopInfoList[1];
		
		popupList.items.Clear();
		for (int i = 1; i <= Cache.WowTroopInfoList.Count; i++)
		{
			wi_info = Cache.WowTroopInfoList[i];
			
			if (wi_info.level < technology)
			{
				string item = string.Format("Lv{0}{1}", wi_info.level, wm_info.name);
				popupList.items.Add(item);
			}
			else if (wi_info.level == technology)
			{
				string item = string.Format("Lv{0}{1}", wi_info.level, wm_info.name);
				popupList.items.Add(item);
				break;
			}
		}
		popupList.value = string.Format("Lv{0}{1}", wi_info.level, wm_info.name);
		
		showUp();
		showDown();
	}
	/// <summary>
	/// No recruitInfo shows the cost time and recruit button; otherwise it shows the countdown and
	/// flash button.
	/// </summary>
	private void showUp()
	{
		sliderItem.show(wi_info, wm_info, 1, 0);
		showResourceTxt();
		if (Data.worldWar.troopAllInfo.recruitInfo == null)
		{
			timeTxt.gameObject.SetActive(true);
			recruitBtn.SetActive(true);
			flashBtn.SetActive(false);
			recruitTimeTxt.gameObject.SetActive(false);
		}
		else
		{
			timeTxt.gameObject.SetActive(false);
			recruitBtn.SetActive(false);
			flashBtn.SetActive(true);
			recruitTimeTxt.gameObject.SetActive(true);
			
			// Cancelling first keeps repeated showUp calls from stacking timers. The direct call
			// fills the label now rather than after the first one-second delay.
			CancelInvoke("reduceTime");
			reduceTime();
			InvokeRepeating("reduceTime", 1f, 1f);
		}
	}
	private void showDown()
	{
		//当前食物消耗
		int foodCost = 0;
		// Upkeep counts available and fighting troops only: 10 troops at 2 per second plus 5 at 3
		// gives 35.
		for (int i = 0; i < Data.worldWar.troopAllInfo.availableList.Count; i++)
		{
			WorldWarData.TroopInfo _Info = Data.worldWar.troopAllInfo.availableList[i];
			wow_troop_info wi = Cache.WowTroopInfoList[_Info.id];
			foodCost += _Info.num * wi.food_cost_sec;
		}
		for (int i = 0; i < Data.worldWar.troopAllInfo.fightList.Count; i++)
		{
			WorldWarData.TroopInfo _Info = Data.worldWar.troopAllInfo.fightList[i];
			wow_troop_info wi = Cache.WowTroopInfoList[_Info.id];
			foodCost += _Info.num * wi.food_cost_sec;
		}
		costTxt.text = StringUtil.formatCount(foodCost);
		
		//加载平均等级
		List<int> levelCounts = new List<int>();
		// levelCounts[i-1] sums available, wounded and fighting counts for level i, so wounded
		// troops affect the average but not upkeep.
		for (int i = 1; i <= Cache.WowTroopInfoList.Count; i++)
		{
			int _num = 0;
			for (int j = 0; j < Data.worldWar.troopAllInfo.availableList.Count; j++)
			{
				if (Data.worldWar.troopAllInfo.availableList[j].id == i)
					_num += Data.worldWar.troopAllInfo.availableList[j].num;
			}
			for (int j = 0; j < Data.worldWar.troopAllInfo.woundList.Count; j++)
			{
				if (Data.worldWar.troopAllInfo.woundList[j].id == i)
					_num += Data.worldWar.troopAllInfo.woundList[j].num;
			}
			for (int j = 0; j < Data.worldWar.troopAllInfo.fightList.Count; j++)
			{
				if (Data.worldWar.troopAllInfo.fightList[j].id == i)
					_num += Data.worldWar.troopAllInfo.fightList[j].num;
			}
			levelCounts.Add(_num);
		}
		// Weighted average level: 10 troops at Lv1 and 30 at Lv2 give (10+60)/40 = 1.75. With no
		// troops it shows 0.00 instead of dividing by zero.
		double countlevel = 0;
		double countnum = 0;
		for (int i = 0; i < levelCounts.Count; i++)
		{
			countlevel += levelCounts[i] * (i+1);
		}
		for (int i = 0; i < levelCounts.Count; i++)
		{
			countnum += levelCounts[i];
		}
		if (countlevel == 0 || countnum == 0)
			levelTxt.text = "0.00";
		else
			levelTxt.text = (countlevel / countnum).ToString("0.00");
		
		
		//加载列表数量
		scrollView.removeItems();
		// Rows are made only for available troops; each row gets type 2 and its count.
		for (int i = 0; i < Data.worldWar.troopAllInfo.availableList.Count; i++)
		{
			WorldWarData.TroopInfo _Info = Data.worldWar.troopAllInfo.availableList[i];
			wow_troop_info wi = Cache.WowTroopInfoList[_Info.id];
			scrollView.addItem(wi, wm_info, 2, _Info.num);
		}
		scrollView.Reposition();
	}
	/// <summary>
	/// Remaining seconds are expire minus local_time minus 1, so expire 1000 and local_time 940
	/// show 59. When the value turns negative or recruitInfo is null, the timer stops and the last
	/// text stays.
	/// </summary>
	void reduceTime()
	{
		if (Data.worldWar.troopAllInfo.recruitInfo != null)
		{
			int time = Data.worldWar.troopAllInfo.recruitInfo.expire - Data.role.local_time - 1;
			if (time >= 0)
			{
				recruitTimeTxt.text = StringUtil.timeFormat(time, true, false);
			}
			else
				CancelInvoke("reduceTime");
		}
		else
		{
			CancelInvoke("reduceTime");
		}
	}
	/// <summary>
	/// The level is read from the character right after "Lv", so "Lv2…" gives 2. The slider and
	/// costs are then reloaded for that level.
	/// </summary>
	void onStepChange()
	{
		int level = Convert.ToInt32(popupList.value.Substring(2, 1));
		wi_info = Cache.WowTroopInfoList[level];
		sliderItem.show(wi_info, wm_info, 1, 0);
		showResourceTxt();
	}
	/// <summary>
	/// The count is the slider fraction times _maxNum, rounded half to even by Convert.ToInt32:
	/// 0.25 of 50 gives 12.
	/// </summary>
	void showResourceTxt()
	{
		sliderItem.num = Convert.ToInt32(sliderItem._maxNum * sliderItem.slider.value);
		
		//判断招募后的数量是否大于最大总数
		setting_info st_info = Cache.SettingInfo["troop_max_all"];
		int availableNum = 0;
		for (int i = 0; i < Data.worldWar.troopAllInfo.availableList.Count; i++)
		{
			availableNum += Data.worldWar.troopAllInfo.availableList[i].num;
		}
		int fightNum = 0;
		for (int i = 0; i < Data.worldWar.troopAllInfo.fightList.Count; i++)
		{
			fightNum += Data.worldWar.troopAllInfo.fightList[i].num;
		}
		// Example: with a cap of 100 and 60 troops held, a count of 40 keeps the button enabled
		// and 41 disables it. Wounded troops aren't counted here.
		if (sliderItem.num + availableNum + fightNum <= Convert.ToInt32(st_info.value))
		{
			recruitBtn.GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			recruitBtn.GetComponent<UIButton>().isEnabled = false;
		}
		
		// These defaults are set before the null check, so with no wi_info the resources read
		// 0/999 and the time label keeps its old text.
		resourceTxt1.text = string.Format("0/{0}", "999");
		resourceTxt2.text = string.Format("0/{0}", "999");
		resourceTxt3.text = string.Format("0/{0}", "999");
		resourceTxt4.text = string.Format("0/{0}", "999");
		addBtn1.SetActive(false);
		addBtn2.SetActive(false);
		addBtn3.SetActive(false);
		addBtn4.SetActive(false);
		
		if (wi_info == null)
			return;
		// create_req gives per-unit costs: 20 food each for 15 troops shows 300. Resources not in
		// the list stay at 0.
		List<ItemInfo> infoList = ResInfo.str2itemList(wi_info.create_req);
		for (int i = 0; i < infoList.Count; i++)
		{
			if (infoList[i].sysid == "food")
			{
				resourceTxt1.text = string.Format("{0}/{1}", StringUtil.format(infoList[i].num * sliderItem.num), "999");
			}
			else if (infoList[i].sysid == "wood")
			{
				resourceTxt2.text = string.Format("{0}/{1}", StringUtil.format(infoList[i].num * sliderItem.num), "999");
			}
			else if (infoList[i].sysid == "iron")
			{
				resourceTxt3.text = string.Format("{0}/{1}", StringUtil.format(infoList[i].num * sliderItem.num), "999");
			}
			else if (infoList[i].sysid == "crystal")
			{
				resourceTxt4.text = string.Format("{0}/{1}", StringUtil.format(infoList[i].num * sliderItem.num), "999");
			}
		}
		
		int time = sliderItem.num * wi_info.create_second_req;
		timeTxt.text = StringUtil.timeFormat(time, true, false);
	}
}
