/*
 * Shows one hero's troop replenishment row, with a slider that chooses how many troops to assign.
 * The row belongs to a Wow3RecruitAccPanel whose itemList, costPrepare total, nowTime and
 * prepareTxt it reads and writes. show fills the hero display and puts the slider at its maximum.
 * Dragging recomputes this row's count and the shared total, then makes every other row recompute
 * its maximum from what remains. That maximum is the smaller of the troops the remaining time can
 * absorb and the free pool plus the row's current count.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wow3RecruitAccItem : BaseMonoBehaviour {
	GameObject lockImg;
	UISprite major;
	BaseAvatar Avatar;
	UILabel heroNameTxt;
	UILabel cpiTxt;
	GameObject nameBg;
	UISprite starBox;
	UISprite star;
	UISprite ring;
	UISprite classSign;
	UILabel starLabel;

	UILabel levelTxt;
	UILabel time1Txt;
	UILabel time2Txt;
	UILabel prepareTxt;
	UILabel defaultTxt1;
	public UISlider slider;
	Transform foreground;
	Transform blueground;

	GameObject noneSign;

	GameObject infobg;

	List<ItemInfo> costList;
	public int num;  /// 该武将默认数量
	public int maxNum;/// 该武将最大数量

	setting_info wow_troop_conscription_per;  /// 补兵配置表

	/// <summary>
	///  每个兵需要的秒，
	/// </summary>
	float perTime;
	/// <summary>
	/// 该武将数据信息
	/// </summary>
	public WorldWarData.NewTroopHeroInfo _troInfo;

	/// <summary>
	/// 可选部队配置总数修改时，同时刷新所有Item的方法处理
	/// </summary>
	public Wow3RecruitAccPanel recruitAccPanel;
	/// <summary>
	/// Makes a repeated Awake call skip the lookups and avoid adding the slider listener twice.
	/// </summary>
	private bool initAwake = false;
	void Awake () {
		if (initAwake)
			return;
		infobg = transform.Find ("infobg").gameObject;
		lockImg = infobg.transform.Find ("FormationItem/lockImg").gameObject;
		major = infobg.transform.Find ("FormationItem/major").GetComponent<UISprite> ();		
		Avatar = infobg.transform.Find ("FormationItem/Container/DragContainer/Avatar").GetComponent<BaseAvatar> ();
		heroNameTxt = infobg.transform.Find ("FormationItem/heroNameTxt").GetComponent<UILabel> ();
		cpiTxt = infobg.transform.Find ("FormationItem/cpiTxt").GetComponent<UILabel> ();
		nameBg = infobg.transform.Find ("FormationItem/nameBg").gameObject;
		starBox = infobg.transform.Find ("FormationItem/starBox").GetComponent<UISprite> ();
		star = infobg.transform.Find ("FormationItem/starBox/star").GetComponent<UISprite> ();
		ring = infobg.transform.Find ("FormationItem/ring").GetComponent<UISprite> ();
		classSign = infobg.transform.Find ("FormationItem/ring/class").GetComponent<UISprite> ();
		starLabel = infobg.transform.Find ("FormationItem/starBox/starLabel").GetComponent<UILabel> ();

		levelTxt = infobg.transform.Find ("levelTxt").GetComponent<UILabel> ();
		time1Txt = infobg.transform.Find ("time1Txt").GetComponent<UILabel> ();
		time2Txt = infobg.transform.Find ("time2Txt").GetComponent<UILabel> ();
		prepareTxt = infobg.transform.Find ("prepareTxt").GetComponent<UILabel> ();
		defaultTxt1 = infobg.transform.Find ("bg/Label").GetComponent<UILabel> ();

		defaultTxt1.text = Manager.Language.GetString ("Wow3RecruitAccItem.defaultTxt1");//--------多语言处理用
		
		slider = infobg.transform.Find ("sliderBack/blue").GetComponent<UISlider> ();
		foreground = infobg.transform.Find ("sliderBack/fore").transform;
		blueground = infobg.transform.Find ("sliderBack/blue").transform;

		noneSign = transform.Find ("bg/noneSign").gameObject;
		noneSign.GetComponent<UILabel> ().text = Manager.Language.GetString ("Wow3RecruitItem.noneSign");//--------多语言处理用
		// Read once here; show uses its value as the base seconds per troop.
		wow_troop_conscription_per = Cache.SettingInfo ["wow_troop_conscription_per"];
		EventDelegate.Add (slider.onChange, DragEvent);

		initAwake = true;
	}

	private void DragEvent() {
		CaculateSelf ();

		// The other rows are rescaled after this one changes, because the free pool they draw from
		// has changed.
		for (int i = 0; i < recruitAccPanel.itemList.Count; i++) {
			Wow3RecruitAccItem item = recruitAccPanel.itemList [i];
			if (item != this) {
				item.CaculateMax ();
			}
		}
	}


	/// <summary>
	/// 计算自我
	/// </summary>
	private void CaculateSelf() {
		if (_troInfo == null) {
			return;
		}
		// Convert.ToInt32 rounds to the nearest integer: maxNum 8 at slider 0.4 gives 3.2, so num
		// becomes 3.
		num = System.Convert.ToInt32 (maxNum * slider.value);

		// costPrepare is rebuilt from zero as the sum of every row's num, this row included.
		recruitAccPanel.costPrepare = 0;
		// 更新补充排计算
		for (int i = 0; i < recruitAccPanel.itemList.Count; i++) {
			Wow3RecruitAccItem accItem = recruitAccPanel.itemList [i];
			recruitAccPanel.costPrepare = recruitAccPanel.costPrepare + accItem.num;
		}
		recruitAccPanel.prepareTxt.text = string.Format (Manager.Language.GetString ("Wow3RecruitAccPanel.prepareTxt"), recruitAccPanel.costPrepare, Data.worldWar.con.rnum);
		reduceTime ();
		prepareTxt.text = string.Format (Manager.Language.GetString ("Wow3RecruitAccItem.prepareTxt"), num);
	}
	/// <summary>
	/// 计算最大值
	/// </summary>
	private void CaculateMax() {
		// Rows with no hero or no conscription keep their current maximum and slider.
		if (_troInfo == null || _troInfo.heroid == 0 || _troInfo.conscript == 0) {
			return;
		}

		///需要的总时间
		float totalReplenishTime = Mathf.Max(0, Mathf.Ceil((_troInfo.expire - recruitAccPanel.nowTime)/ perTime));
		int totalNum = 0;/// 补充栏总人数
		totalNum = Data.worldWar.con.rnum - recruitAccPanel.costPrepare;
		// Worked example: rnum 20, costPrepare 15 and num 3 leave 8 available, which is below 13.
		// maxNum becomes 8 and both bars scale to 8/13, about 0.62.
		if (totalReplenishTime > (totalNum + num)) {//需要的时间》剩余+现有的 按最大计算
			maxNum = totalNum + num;
			float scale = maxNum / totalReplenishTime;
			foreground.localScale = new Vector3 (scale, 1f, 1f);
			blueground.localScale = new Vector3 (scale, 1f, 1f);
		} else {//对于最大数量不超过时间,
			maxNum = System.Convert.ToInt32 (totalReplenishTime);
			foreground.localScale = new Vector3 (1, 1f, 1f);
			blueground.localScale = new Vector3 (1f, 1f, 1f);
		}
		// num stays fixed, so the slider moves to num/maxNum, for example 3/8 = 0.375; the zero
		// check avoids dividing by zero.
		if (maxNum == 0) {
			slider.value = 0;
		}else {
			slider.value = (float)num/maxNum;
		}
	}

	/// <summary>
	/// 呈现调兵界面
	/// </summary>
	/// <param name="troInfo">Tro info.</param>
	public void show(WorldWarData.NewTroopHeroInfo troInfo) {
		_troInfo = troInfo;
		// Seconds per troop, reduced by the percentage bonus. With a setting of 10 and a bonus of
		// 20, this is 10 * 0.8 = 8 seconds. It is read on each show, after the troop reply.
		perTime = (float)System.Convert.ToDouble (wow_troop_conscription_per.value) * ((100f - Data.worldWar.troop.bonus) / 100f);  /// 每个兵需要的时间
		infobg.SetActive (true);
		noneSign.SetActive (false);

		//呈现该武将所能调用士兵的数量范围信息
		if (troInfo.heroid == 0) {/// 该武将不存在 显示暂时没有可以选择各一门
			showNone ();
			return;
		}
		// With no conscription the row stays visible, but every count, bar and timer is zeroed.
		if (troInfo.conscript == 0) {
			maxNum = 0;
			slider.value = 0f;
			foreground.localScale = new Vector3 (0f, 1f, 1f);
			blueground.localScale = new Vector3 (0f, 1f, 1f);
			time1Txt.text = "00:00:00";
			time2Txt.text = "00:00:00";
			prepareTxt.text = string.Format (Manager.Language.GetString ("Wow3RecruitAccItem.prepareTxt"), 0);
		} else {
			// CaculateMax uses the current num and the panel's costPrepare, so the result depends
			// on what the other rows have taken. This row then claims the full maximum.
			CaculateMax();
			num = maxNum;
			slider.value = 1;
			reduceTime ();
		}
		nameBg.SetActive (true);
		// An upgrade level of 2 appends "+2" to the hero name.
		heroNameTxt.text = troInfo.hInfo.upgrade_level > 0 ? HeroConstants.getHeroName( troInfo.hInfo.name, troInfo.hInfo.quality) + "+" + troInfo.hInfo.upgrade_level : HeroConstants.getHeroName( troInfo.hInfo.name, troInfo.hInfo.quality);

		Avatar.gameObject.SetActive (true);
		Avatar.show(troInfo.hInfo.mod);
		major.spriteName = "type"+troInfo.hInfo.baseInfo.weapon_type;
		major.gameObject.SetActive (true);
		levelTxt.text =  string.Format( Manager.Language.GetString ("Wow3ArmyItem.levelTxt"), troInfo.level);
		cpiTxt.gameObject.SetActive (true);
		cpiTxt.text =  "";

		starLabel.text =  troInfo.hInfo.getWakeLevel () + "";
		starBox.gameObject.SetActive (troInfo.hInfo.wake_level > 0);
		// star_step 2 gives the sprites "Ring3" and "Star2".
		starBox.spriteName = "Ring" + (troInfo.hInfo.star_step + 1);
		star.spriteName =  "Star" + troInfo.hInfo.star_step;
		classSign.spriteName = HeroConstants.getClassStr (troInfo.hInfo.baseInfo);
	}

	/// <summary>
	/// time1Txt shows the time left until expire, and time2Txt shows what is left after num troops.
	/// For example, 100 seconds with 3 troops at 8 seconds each leaves 76 seconds.
	/// </summary>
	private void reduceTime(){
		float remainTime = (_troInfo.expire - recruitAccPanel.nowTime) ;
		float updateTime = remainTime - this.num * perTime;
		if (remainTime > 0) {
			time1Txt.text = StringUtil.timeFormat (remainTime);
		}else {
			time1Txt.text = "00:00:00";
			// Stops any pending Invoke of this method once no time remains.
			CancelInvoke ("reduceTime");
		}
		if (updateTime > 0) {
			time2Txt.text = StringUtil.timeFormat (updateTime);
		} else {//数据传过来的都已经结束了  --
			time2Txt.text = "00:00:00";
		}
	}

	/// <summary>
	/// Replaces the whole info block with the "none" label for a slot that has no hero.
	/// </summary>
	private void showNone() {
		infobg.SetActive (false);
		noneSign.SetActive (true);
	}
}
