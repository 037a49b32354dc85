using System;
using UnityEngine;
/// <summary>
/// Share card showing the player's account, master weapon type, best hero and the formation.
/// </summary>
public class HeroSharePanel : BaseMonoBehaviour
{
	private UILabel timeTxt;

	private UILabel channelTxt;

	private UILabel nameTxt;

	private UILabel majorTxt;

	private UILabel cpiTxt;

	private UILabel heroNameTxt;

	private UILabel heroCpiTxt;

	private UISprite bestPan;

	private UISprite ring;

	private UITexture headTex;

	private BaseAvatar bestModel;

	private UILabel defaultTxt1;

	private UILabel defaultTxt2;

	private UILabel defaultTxt3;

	private UILabel defaultTxt4;

	private UILabel defaultTxt5;

	private UILabel defaultTxt6;

	private UILabel defaultTxt7;

	private UILabel defaultTxt8;

	private void Awake()
	{
		InitPanel();
	}

	/// <summary>
	/// Child paths are fixed. If a child is renamed, Find returns null and GetComponent throws here
	/// in Awake.
	/// </summary>
	private void InitPanel()
	{
		timeTxt = base.transform.Find("timeTxt").GetComponent<UILabel>();
		channelTxt = base.transform.Find("channelTxt").GetComponent<UILabel>();
		nameTxt = base.transform.Find("nameTxt").GetComponent<UILabel>();
		majorTxt = base.transform.Find("majorTxt").GetComponent<UILabel>();
		cpiTxt = base.transform.Find("cpiTxt").GetComponent<UILabel>();
		heroNameTxt = base.transform.Find("bestModel/heroNameTxt").GetComponent<UILabel>();
		heroCpiTxt = base.transform.Find("bestModel/heroCpiTxt").GetComponent<UILabel>();
		headTex = base.transform.Find("HeadPanel/headTex").GetComponent<UITexture>();
		bestModel = base.transform.Find("bestModel").GetComponent<BaseAvatar>();
		bestPan = bestModel.transform.Find("pan").GetComponent<UISprite>();
		ring = bestPan.transform.Find("ring").GetComponent<UISprite>();
		defaultTxt1 = base.transform.Find("Labels/Label1").GetComponent<UILabel>();
		defaultTxt2 = base.transform.Find("Labels/Label2").GetComponent<UILabel>();
		defaultTxt3 = base.transform.Find("Labels/Label3").GetComponent<UILabel>();
		defaultTxt4 = base.transform.Find("Labels/Label4").GetComponent<UILabel>();
		defaultTxt5 = base.transform.Find("bestModel/Label5").GetComponent<UILabel>();
		defaultTxt6 = base.transform.Find("Labels/Label6").GetComponent<UILabel>();
		defaultTxt7 = base.transform.Find("Labels/Label7").GetComponent<UILabel>();
		defaultTxt8 = base.transform.Find("Labels/Label8").GetComponent<UILabel>();
		defaultTxt1.text = Manager.Language.GetString("HeroSharePanel.defaultTxt1");
		defaultTxt2.text = Manager.Language.GetString("HeroSharePanel.defaultTxt2");
		defaultTxt3.text = Manager.Language.GetString("HeroSharePanel.defaultTxt3");
		defaultTxt4.text = Manager.Language.GetString("HeroSharePanel.defaultTxt4");
		defaultTxt5.text = Manager.Language.GetString("HeroSharePanel.defaultTxt5");
		defaultTxt6.text = Manager.Language.GetString("HeroSharePanel.defaultTxt6");
		defaultTxt7.text = Manager.Language.GetString("HeroSharePanel.defaultTxt7");
		defaultTxt8.text = Manager.Language.GetString("HeroSharePanel.defaultTxt8");
	}

	public void OnEnable()
	{
	}

	public void OnDisable()
	{
	}

	/// <summary>
	/// Assumes master and bestHero are set. Each is dereferenced with no null check.
	/// </summary>
	public void initData()
	{
		DateTime dateTime = StringUtil.ConvertIntDateTime(Data.role.reg_time);
		// Builds the date from localized pieces placed after the year, month and day numbers.
		timeTxt.text = string.Concat(dateTime.Year, Manager.Language.GetString("HeroSharePanel.timeTxt.1"), dateTime.Month, Manager.Language.GetString("HeroSharePanel.timeTxt.2"), dateTime.Day, Manager.Language.GetString("HeroSharePanel.timeTxt.3"));
		channelTxt.text = Data.role.server_name;
		nameTxt.text = Data.role.role_name;
		majorTxt.text = HeroConstants.getTypeStr(Data.hero.master.baseInfo.weapon_type);
		cpiTxt.text = Data.role.cpi + string.Empty;
		heroNameTxt.text = HeroConstants.getHeroName(Data.hero.bestHero);
		heroCpiTxt.text = Data.hero.bestHero.cpi + string.Empty;
		Res.showLoginTexture(headTex, string.Empty + Data.role.icon);
		bestModel.show(Data.hero.bestHero.mod);
		bestModel.changeState = BaseAvatar.Action.stand;
		bestPan.spriteName = HeroConstants.getQualityPan(Data.hero.bestHero.quality);
		ring.spriteName = HeroConstants.getQualityRing(Data.hero.bestHero.quality);
		// Slots are numbered 1 to 15, and fightList is read with the same key, not a zero-based
		// index.
		int num = 1;
		while (num <= 15)
		{
			GameObject gameObject = base.gameObject.transform.Find("items-/FormationItem" + num).gameObject;
			BaseAvatar component = gameObject.transform.Find("avatar").GetComponent<BaseAvatar>();
			UILabel component2 = gameObject.transform.Find("heroNameTxt").GetComponent<UILabel>();
			GameObject gameObject2 = gameObject.transform.Find("noneSign").gameObject;
			UISprite component3 = gameObject.transform.Find("classSign").GetComponent<UISprite>();
			UISprite component4 = gameObject.GetComponent<UISprite>();
			component.changeState = BaseAvatar.Action.stand;
			// An empty slot gives a null here and its avatar is deactivated; a hero turns it back on,
			// so a later call reshows it.
			HeroInfo heroInfo = (HeroInfo)Data.hero.fightList[num];
			if (heroInfo != null)
			{
				component.gameObject.SetActive(value: true);
				component.show(heroInfo.mod);
				component2.text = HeroConstants.getHeroName(heroInfo);
				gameObject2.SetActive(value: false);
				component3.gameObject.SetActive(value: true);
				component3.spriteName = HeroConstants.getClassStr(heroInfo.baseInfo);
				component4.spriteName = HeroConstants.getQualityPan(heroInfo.quality);
			}
			else
			{
				component.gameObject.SetActive(value: false);
				component2.text = Manager.Language.GetString("HeroSharePanel.heroTxt");
				gameObject2.SetActive(value: true);
				component3.gameObject.SetActive(value: false);
			}
			num++;
		}
	}
}
