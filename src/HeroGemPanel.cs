/*
 * Drives the gem weapon panel for the heroes in the player's fight formation. show fills up to
 * fifteen slot items from the hero data, locking those past the open count and selecting the first
 * filled one. showSelectInfo, given a hero and its slot item, stores both and redraws the name,
 * awakening and level-up sections from cached tables. The awake and level-up buttons send the
 * stored hero's pid to the server, and the replies, handled only while the panel is enabled,
 * re-read that hero and redraw its slot and the details. The other buttons open guide panels, a
 * description pop-up or another menu.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

#endregion

public class HeroGemPanel : BaseMonoBehaviour
{
	private GameObject formationObj;
	private GameObject hasBtn;
	private GameObject awake;
	private GameObject levelUp;
	private UISprite treasureSp;
	private UISprite awakeSp;
	private UISprite levelSp;
	private UITexture icon;
	private GameObject introduceBtn;
	private GameObject awakeDescBtn;
	private ItemBox aItemBox1;
	private ItemBox aItemBox2;
	private GameObject awakeBtn;
	private ItemBox lItemBox1;
	private ItemBox lItemBox2;
	private GameObject upBtn;
	private GameObject btn1;
	private GameObject btn2;
	private GameObject btn3;
	private GameObject btn4;
	private GameObject closeBtn;
    private GameObject awakeDataPanel;

	/// <summary>
	/// Hero and slot item from the last showSelectInfo call; the awake and up buttons send
	/// _selectInfo.pid and the server replies refresh _heroItem, so both must be set before those
	/// paths run.
	/// </summary>
	private HeroInfo _selectInfo = null;
	private HeroGemItem _heroItem;
	private String addEffectStr;
	/// <summary>
	/// Highest awakening level, read once in Awake from the sp_weapon_awake_max setting; it bounds
	/// the effect_N and req_N properties read by reflection.
	/// </summary>
	private int wakeMax;
    private hero_sp_weapon_type typeInfo = null;

	private UILabel nameTxt;
	private UILabel levelTxt;
	private UILabel cpiTxt;
	private UILabel wakeTxt;
	private UILabel wakeTxt2;
	private UILabel typeTxt;
	private UILabel awakeUpTxt;
	private UILabel upTxt;
	private UILabel descTxt;
    private UILabel defaultTxt1;
    private UILabel defaultTxt2;
    private UILabel defaultTxt3;
    private UILabel defaultTxt4;
    private UILabel awakeBtnTxt;
    private UILabel upBtnTxt;
    private UILabel defaultTxt5;
    private UILabel hasBtnTxt;
    private UILabel defaultTxt6;
    private UILabel awakeDataPanelTitle;
    private UILabel closeBtnTxt;
	public void Awake()
	{
		var setDt = Cache.SettingInfo["sp_weapon_awake_max"];
		wakeMax = Convert.ToInt32(setDt.value);
		InitPanel();
	}

	/// <summary>
	/// Caches child objects by hierarchy path and wires the buttons to onMouseClick, and
	/// introduceBtn to onPress; if a child is renamed or moved, Find returns null and the following
	/// .gameObject or GetComponent call throws.
	/// </summary>
	private void InitPanel()
	{
		awake = transform.Find("downBg/formationObj/awake").gameObject;
		levelUp = transform.Find("downBg/formationObj/levelUp").gameObject;
		formationObj = transform.Find("downBg/formationObj").gameObject;
		hasBtn = transform.Find("downBg/hasBtn").gameObject;

		treasureSp = transform.Find("downBg/formationObj/treasureSp").GetComponent<UISprite>();
		awakeSp = transform.Find("downBg/formationObj/awakeSp").GetComponent<UISprite>();
        wakeTxt = transform.Find("downBg/formationObj/awakeSp/wakeTxt").GetComponent<UILabel>();
        wakeTxt2 = transform.Find("downBg/formationObj/levelSp/wakeTxt").GetComponent<UILabel>();
		levelSp = transform.Find("downBg/formationObj/levelSp").GetComponent<UISprite>();
		nameTxt = transform.Find("downBg/formationObj/treasureSp/nameTxt").GetComponent<UILabel>();
		levelTxt = transform.Find("downBg/formationObj/treasureSp/levelTxt").GetComponent<UILabel>();
		cpiTxt = transform.Find("downBg/formationObj/treasureSp/cpiTxt").GetComponent<UILabel>();
		icon = transform.Find("downBg/formationObj/treasureSp/icon").GetComponent<UITexture>();
		introduceBtn = transform.Find("downBg/formationObj/treasureSp/introduceBtn").gameObject;
		typeTxt = transform.Find("downBg/formationObj/treasureSp/introduceBtn/typeTxt").GetComponent<UILabel>();

		awakeDescBtn = transform.Find("downBg/formationObj/awake/awakeDescBtn").gameObject;
		aItemBox1 = transform.Find("downBg/formationObj/awake/aItemBox1").GetComponent<ItemBox>();
		aItemBox2 = transform.Find("downBg/formationObj/awake/aItemBox2").GetComponent<ItemBox>();
		awakeBtn = transform.Find("downBg/formationObj/awake/awakeBtn").gameObject;
		awakeUpTxt = transform.Find("downBg/formationObj/awake/awakeUpTxt").GetComponent<UILabel>();

		lItemBox1 = transform.Find("downBg/formationObj/levelUp/lItemBox1").GetComponent<ItemBox>();
		lItemBox2 = transform.Find("downBg/formationObj/levelUp/lItemBox2").GetComponent<ItemBox>();
		upBtn = transform.Find("downBg/formationObj/levelUp/upBtn").gameObject;
		upTxt = transform.Find("downBg/formationObj/levelUp/upTxt").GetComponent<UILabel>();
        descTxt = transform.Find("awakeDataPanel/descTxt").GetComponent<UILabel>();

        closeBtn = transform.Find("awakeDataPanel/okBtn").gameObject;
        awakeDataPanel = transform.Find("awakeDataPanel").gameObject;

		btn1 = transform.Find("downBg/formationObj/awake/addBtn1").gameObject;
		btn2 = transform.Find("downBg/formationObj/awake/addBtn2").gameObject;
		btn3 = transform.Find("downBg/formationObj/levelUp/addBtn3").gameObject;
		btn4 = transform.Find("downBg/formationObj/levelUp/addBtn4").gameObject;

        defaultTxt1 = treasureSp.transform.Find("Label1").GetComponent<UILabel>();
        defaultTxt2 = treasureSp.transform.Find("Label2").GetComponent<UILabel>();
        defaultTxt3 = transform.Find("downBg/formationObj/awake/Label1").GetComponent<UILabel>();
        defaultTxt4 = transform.Find("downBg/formationObj/levelUp/Label1").GetComponent<UILabel>();
        awakeBtnTxt = awakeBtn.transform.Find("Label").GetComponent<UILabel>();
        upBtnTxt = upBtn.transform.Find("Label").GetComponent<UILabel>();
        defaultTxt5 = transform.Find("downBg/formationObj/bg/Label").GetComponent<UILabel>();
        hasBtnTxt = hasBtn.transform.Find("Label1").GetComponent<UILabel>();
        defaultTxt6 = hasBtn.transform.Find("Label2").GetComponent<UILabel>();
        awakeDataPanelTitle = awakeDataPanel.transform.Find("Sprite1/Label").GetComponent<UILabel>();
        closeBtnTxt = closeBtn.transform.Find("Label").GetComponent<UILabel>();
		UIEventListener.Get(hasBtn).onClick = onMouseClick;
		UIEventListener.Get(introduceBtn).onPress = onPress;
		UIEventListener.Get(awakeDescBtn).onClick = onMouseClick;
		UIEventListener.Get(awakeBtn).onClick = onMouseClick;
		UIEventListener.Get(upBtn).onClick = onMouseClick;
		UIEventListener.Get(btn1).onClick = onMouseClick;
		UIEventListener.Get(btn2).onClick = onMouseClick;
		UIEventListener.Get(btn3).onClick = onMouseClick;
		UIEventListener.Get(btn4).onClick = onMouseClick;
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        InitDefaultUIlabel();
	}

    /// <summary>
    /// 初始化默认要显示的UI文字
    /// </summary>
    private void InitDefaultUIlabel()
    {
        defaultTxt1.text = Manager.Language.GetString("HeroGemPanel.defaultTxt1", "天赐武器");
        defaultTxt2.text = Manager.Language.GetString("HeroGemPanel.defaultTxt2", "武器加持");
        defaultTxt3.text = Manager.Language.GetString("HeroGemPanel.defaultTxt3", "武器加持");
        defaultTxt4.text = Manager.Language.GetString("HeroGemPanel.defaultTxt4", "武器强化");
        defaultTxt5.text = Manager.Language.GetString("HeroGemPanel.defaultTxt5", "未找到心仪的天赐武器？");
        awakeBtnTxt.text = Manager.Language.GetString("HeroGemPanel.awakeBtnTxt", "武器加持");
        upBtnTxt.text = Manager.Language.GetString("HeroGemPanel.upBtnTxt", "武器强化");
        hasBtnTxt.text = Manager.Language.GetString("HeroGemPanel.hasBtnTxt", "查看神龙宝塔 抽取更强天赐武器");
        defaultTxt6.text = Manager.Language.GetString("HeroGemPanel.defaultTxt6", "查看神龙宝塔 抽取更强天赐武器");
        awakeDataPanelTitle.text = Manager.Language.GetString("HeroGemPanel.awakeDataPanelTitle", "武器加持说明");
        closeBtnTxt.text = Manager.Language.GetString("BtnEnsure", "确定");
    }

	/// <summary>
	/// While introduceBtn is held, the tooltip shows the type description and the summed awakening
	/// bonuses, both set by an earlier showSelectInfo call that got past its early return.
	/// </summary>
	private void onPress(GameObject go, bool state)
	{
		if (state)
		{
			UITooltip.Show(string.Format(Manager.Language.GetString("HeroGemPanel.onPress.tip"), typeInfo.desc, addEffectStr));
		}
		else
		{
			UITooltip.Hide();
		}
	}

	/// <summary>
	/// Handles every button, telling them apart by the clicked object. btn1 and btn2 open the same
	/// awake guide; btn3 and btn4 open the item and coin guides for level-up.
	/// </summary>
	private void onMouseClick(GameObject go)
	{
        SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == hasBtn)
		{
			main.indexPanel.showPanelByMenu(IndexPanel.Menu.CallPanel.ToString());
		}
		else if (go == awakeDescBtn)
		{
			awakeDataPanel.SetActive(true);
		}
		else if (go == awakeBtn)
		{
			// Requests carry only the selected hero's pid; the visible result arrives later
			// through onAwakeInfo or onUpInfo.
			JsonData data = new JsonData();
            data["heroid"] = _selectInfo.pid;
            Socket.Send(CMD.Gem_wake, data);
		}
		else if (go == upBtn)
		{
			JsonData data = new JsonData();
            data["heroid"] = _selectInfo.pid;
			Socket.Send(CMD.Gem_up, data);
		}
		else if (go == btn1)
		{
            var set = Cache.SettingInfo["sp_weapon_guide_awake"];
			main.showMergyGuidePanel(set.value);
		}
		else if (go == btn2)
		{
            var set = Cache.SettingInfo["sp_weapon_guide_awake"];
			main.showMergyGuidePanel(set.value);
		}
		else if (go == btn3)
		{
            var set = Cache.SettingInfo["sp_weapon_guide_level_item"];
			main.showMergyGuidePanel(set.value);
		}
		else if (go == btn4)
		{
            var set = Cache.SettingInfo["sp_weapon_guide_level_coin"];
			main.showMergyGuidePanel(set.value);
		}
		else if (closeBtn == go)
		{
			awakeDataPanel.SetActive(false);
		}
	}

	/// <summary>
	/// show runs before the reply callbacks are attached; OnDisable removes the same pair, so
	/// replies redraw only while the panel is active.
	/// </summary>
	public void OnEnable()
	{
		show();
		if (Socket)
		{
            Socket.addCallBack(CMD.Gem_up, onUpInfo);
            Socket.addCallBack(CMD.Gem_wake, onAwakeInfo);
		}
	}

	public void OnDisable()
	{
		if (Socket != null)
		{
            Socket.removeCallBack(CMD.Gem_up, onUpInfo);
            Socket.removeCallBack(CMD.Gem_wake, onAwakeInfo);
		}
	}
	/// <summary>
	/// Reloads the hero by pid from Data.hero, then redraws the slot, the detail area and the tips;
	/// the message body is not read. onUpInfo does the same for level-up replies.
	/// </summary>
	private void onAwakeInfo(JsonData msg)
	{
		HeroInfo info = Data.hero.getHeroInfo(_heroItem.info.pid);
		_heroItem.show(info);
		showSelectInfo(info, _heroItem);
        CheckHeroGemTip();
	}

    private void onUpInfo(JsonData msg)
	{
		HeroInfo info = Data.hero.getHeroInfo(_heroItem.info.pid);
		_heroItem.show(info);
		showSelectInfo(info, _heroItem);
        CheckHeroGemTip();
	}

    private void CheckHeroGemTip()
    {
        main.checkGemTip();
        int min = Data.role.fight_max;
        for (int i = 1; i <= min; i++)
        {
            GameObject go = this.gameObject.transform.Find("bg/HeroGemItem" + i).gameObject;
            HeroGemItem item = go.GetComponent<HeroGemItem>();
            if (item.info != null)
            {
                item.checkTip();
            }
        }
    }

	/// <summary>
	/// Does nothing until hero data is initialized. All fifteen slots are reset first, with those
	/// past fight_max marked locked; then each open slot gets the hero stored under its position,
	/// or null, and the first slot holding a hero is selected.
	/// </summary>
	public void show()
	{
		if (!Data.hero.Init)
		{
			return;
		}
		for (int i = 1; i <= 15; i++)
		{
			GameObject go = this.gameObject.transform.Find("bg/HeroGemItem" + i).gameObject;
			HeroGemItem item = go.GetComponent<HeroGemItem>();
			item.show(i, (i > Data.role.fight_max));
		}
		int opennum = Data.role.fight_max;
		Hashtable heroList = Data.hero.fightList;
		// With no formation heroes the open slots stay reset and nothing is selected.
		if (heroList == null || heroList.Count == 0)
		{
			return;
		}
		bool isSelect = false;
		for (int i = 1; i <= opennum; i++)
		{
			GameObject go = this.gameObject.transform.Find("bg/HeroGemItem" + i).gameObject;
			HeroGemItem item = go.GetComponent<HeroGemItem>();
			HeroInfo info = null;
			// The lookup uses the boxed int i, so only int keys in fightList match.
			if (heroList[i] != null)
			{
				info = (HeroInfo)heroList[i];
			}
			item.panel = this;
			item.show(info);
			if (!isSelect && info != null)
			{
				isSelect = true;
				item.showSelect();
			}
		}
	}

	/// <summary>
	/// Clears the selection mark on each open slot; slots past fight_max are not touched.
	/// </summary>
	public void hideSelect()
	{
        int max = Data.role.fight_max;
        for (int i = 1; i <= max; i++)
        {
            GameObject go = this.gameObject.transform.Find("bg/HeroGemItem" + i).gameObject;
            HeroGemItem item = go.GetComponent<HeroGemItem>();
            item.hideSelect();
        }
	}

	public void showSelectInfo(HeroInfo info, HeroGemItem heroItem)
	{
		_selectInfo = info;
		_heroItem = heroItem;
		// With no weapon type the detail area is hidden and hasBtn, which leads to the call menu,
		// is shown.
		formationObj.gameObject.SetActive((info.baseInfo.sp_weapon_type != 0));
		hasBtn.gameObject.SetActive(info.baseInfo.sp_weapon_type == 0);
		// A hero with a weapon type but appraise below 5 keeps formationObj visible, yet returns
		// before any text is rewritten, so the section keeps what it last showed.
		if (info.baseInfo.sp_weapon_type == 0 || info.baseInfo.appraise < 5)
		{
			return;
		}

		typeInfo = Cache.HeroSpWeaponTypeList[info.baseInfo.sp_weapon_type];

		cpiTxt.text = info.gem_cpi + "";
		String heroName = HeroConstants.getHeroName(info.baseInfo.weapon, info.baseInfo.appraise);
		if (info.gem_wake > 0)
		{
			heroName = heroName + "+" + info.gem_wake;
		}
		nameTxt.text = heroName;
		Res.showGemIcon(icon, info.baseInfo.sp_weapon_icon +"");
		levelTxt.text = String.Format("Lv." + info.gem_level);
		levelTxt.gameObject.SetActive((info.gem_level > 0));

		typeTxt.text = typeInfo.name;

		// Next awakening level, capped: with wakeMax 5, gem_wake 2 gives 3 and gem_wake 5 stays 5.
		// The matching effect_N property is read by reflection and listed as green gain lines.
		int wakelevel = (info.gem_wake + 1 > wakeMax ? wakeMax : info.gem_wake + 1);
		var p = typeInfo.GetType().GetProperty("effect_" + wakelevel);
		String v = (string)p.GetValue(typeInfo, null);
		String str = string.Empty;
		Dictionary<string, string> map = HeroConstants.getFightEffect(v);
		foreach (var item in map)
		{
			str += "[00ff00]" + item.Key + "+" + item.Value + " ↑[-]\n";
		}
		awakeUpTxt.text = str;

		// Walks levels 1..wakeMax: descStr lists every level's effects for the pop-up, and sumMap
		// adds up the levels already reached. With effect_1 giving atk 10 and effect_2 giving atk
		// 5, gem_wake 2 sums atk to 15; a key seen twice needs integer values for Convert.ToInt32.
		addEffectStr = string.Empty;
		string descStr = string.Empty;
		Dictionary<string, string> sumMap = new Dictionary<string, string>();
		for (int i = 1; i <= wakeMax; i++)
		{
			p = typeInfo.GetType().GetProperty("effect_" + i);
			v = (string)p.GetValue(typeInfo, null);
			Dictionary<string, string> tmpmap = HeroConstants.getFightEffect(v);
			if (i <= info.gem_wake)
			{
				foreach (var item in tmpmap)
				{
					if (sumMap.ContainsKey(item.Key))
					{
						var tmpValue = sumMap[item.Key];
						sumMap[item.Key] = (Convert.ToInt32(tmpValue) + Convert.ToInt32(item.Value)) + "";
					}
					else
					{
						sumMap[item.Key] = item.Value;
					}
				}
			}
            descStr += string.Format(Manager.Language.GetString("HeroGemPanel.descTxt"),i);
			foreach (var item in tmpmap)
			{
				descStr += " [-]   [00ff00]" + item.Key + "+" + item.Value + " [-]";
			}
			descStr += "\n";
		}
		descTxt.text = descStr;
		int j = 0;
        foreach (var item in sumMap)
		{
			addEffectStr += "[00ff00]" + item.Key + "+"+item.Value+" [-]";
			if (j % 3 == 0)
			{
				addEffectStr += "\n";
			}
			j++;
		}
		// With no awakening reached, sumMap is empty and the tooltip shows a language string
		// instead.
		if (string.IsNullOrEmpty(addEffectStr))
		{
			addEffectStr = Manager.Language.GetString("HeroGemPanel.addEffectStr");
		}
		// The requirement string for the next awakening must yield at least two items, shown with
		// have/need counts from the bag.
		p = typeInfo.GetType().GetProperty("req_" + wakelevel);
		String req = (string)p.GetValue(typeInfo, null);
		List<ItemInfo> reqList = ResInfo.str2itemList(req);
		aItemBox1.show(reqList[0],false);
		aItemBox2.show(reqList[1],false);
		aItemBox1.countTxt.gameObject.SetActive(true);
		aItemBox2.countTxt.gameObject.SetActive(true);

		aItemBox1.countTxt.text = getTypeColor(Data.bag.getItemCount(reqList[0].sysid), reqList[0].num);
		aItemBox2.countTxt.text = getTypeColor(Data.bag.getItemCount(reqList[1].sysid), reqList[1].num);

		hero_sp_weapon_level hswl = Cache.HeroSpWeaponLevelList[info.gem_level + 1];
		wakeTxt2.text = (info.gem_wake < wakeMax ? String.Format(Manager.Language.GetString("HeroGemPanel.wakeTxt2.state1"), info.gem_wake + 1) : Manager.Language.GetString("HeroGemPanel.wakeTxt2.state2"));

		// For master heroes the sp_weapon_role_limit setting, ';'-separated quality:level pairs,
		// caps awakening: with "1:2;2:4" and quality 2 the cap is 4. The hero's quality must be
		// listed, and a repeated quality makes Add throw.
		if (info.master == 1)
		{
			setting_info settingInfo = Cache.SettingInfo["sp_weapon_role_limit"];
			Dictionary<int, int> roleInfo = new Dictionary<int, int>();
			string[] roleStr = StringUtil.Split(settingInfo.value, ";");
			for (int i = 0; i < roleStr.Length; i++)
			{
				string[] roles = StringUtil.Split(roleStr[i], ":");
				int stage = Convert.ToInt32(roles[0]);
				int level = Convert.ToInt32(roles[1]);
				roleInfo.Add(stage, level);
			}
			int maxLevel = roleInfo[info.quality];
            if (info.gem_wake != maxLevel)
            {
                wakeTxt.text = Manager.Language.GetString("HeroGemPanel.wakeTxt.state1");
            }
            else
            {
                wakeTxt.text = Manager.Language.GetString("HeroGemPanel.wakeTxt.state2");
            }
           
			// The awake section shows only below both wakeMax and the quality cap; awakeSp takes
			// its place otherwise.
			awake.gameObject.SetActive(info.gem_wake < wakeMax && info.gem_wake < maxLevel);
		}
		else
		{
            wakeTxt.text = Manager.Language.GetString("HeroGemPanel.wakeTxt.state2");
			awake.gameObject.SetActive((info.gem_wake < wakeMax));
		}
		awakeSp.gameObject.SetActive(!awake.gameObject.activeSelf);

		// Level-up shows only when a next level row exists and the hero's awakening has reached
		// that row's awake_level; levelSp shows otherwise.
		levelUp.gameObject.SetActive(!(hswl == null || info.gem_wake < hswl.awake_level));
		levelSp.gameObject.SetActive(!levelUp.activeSelf);
		hero_sp_weapon_level lastlevel = Cache.HeroSpWeaponLevelList[info.gem_level];
		if (hswl != null)
		{
			upTxt.text = "" + lastlevel.effect_rate + "% →[00ff00]" + hswl.effect_rate + "%↑[-]";

			setting_info item = Cache.SettingInfo["sp_weapon_material_item"];
			string[] materStr = StringUtil.Split(item.value, ",");
			// sp_weapon_material_item is a comma list indexed by weapon_type - 1, so weapon_type 1
			// takes the first entry; the material count and coin cost come from num_ and coin_num_
			// properties named by the hero's appraise.
			ItemInfo mater1 = ItemInfo.createItemInfoByBaseId(materStr[info.baseInfo.weapon_type - 1], 1);
			p = hswl.GetType().GetProperty("num_" + info.baseInfo.appraise);
			int mater1Num = (int)p.GetValue(hswl, null);
			mater1.num = mater1Num;

			lItemBox1.show(mater1,false);

			p = hswl.GetType().GetProperty("coin_num_" + info.baseInfo.appraise);
			int coin = (int)p.GetValue(hswl,null);
			ItemInfo coinmater = ItemInfo.createItemInfoByBaseId("coin", 1);
			coinmater.num = coin;
			lItemBox2.show(coinmater,true);

			lItemBox1.countTxt.gameObject.SetActive(true);
			lItemBox2.countTxt.gameObject.SetActive(true);

			lItemBox1.countTxt.text = getTypeColor(Data.bag.getItemCount(mater1.sysid), mater1.num);
			// Coin is checked against the role's coin total, not the bag.
			string coinColor = (Data.role.coin >= coinmater.num ? "[00ff00]" : "[ff0000]");
			lItemBox2.countTxt.text = coinColor+StringUtil.formatCount(coinmater.num) + "[-]";
		}
		else
		{
			upTxt.text = string.Empty;
		}		
	}

	/// <summary>
	/// Green when enough is held, red otherwise: have 3, need 5 gives "[ff0000]3/5[-]".
	/// </summary>
	private string getTypeColor(long have, long need)
	{
		string textstr = (have >= need ? "[00ff00]" : "[ff0000]");
		return textstr + have + "/" + need + "[-]";
	}

	/// <summary>
	/// Puts higher scores first, since x and y are swapped before subtracting. Placed heroes (pos
	/// &gt; 0) score (50 - pos) * 1,000,000, so lower positions lead, then quality * 100,000, then
	/// cpi: pos 1, quality 3, cpi 500 scores 49,300,500.
	/// </summary>
	class HeroCompare : IComparer
	{
		public int Compare(object x, object y)
		{
			HeroInfo info1 = (HeroInfo)y;
			HeroInfo info2 = (HeroInfo)x;
			int nValueX = info1.pos > 0 ? (50 - info1.pos) * 1000000 : 0;
			int nValueY = info2.pos > 0 ? (50 - info2.pos) * 1000000 : 0;
			nValueX += info1.quality * 100000;
			nValueY += info2.quality * 100000;
			nValueX += info1.cpi;
			nValueY += info2.cpi;
			return nValueX - nValueY;
		}
	}
}
