/*
 * Fills a share card with the player's profile, best hero and formation. Awake binds every label
 * and sprite by child path and sets the fixed localized texts. initData then copies the current
 * role and hero data into them, so initData only works after Awake has run.
 */
using System;
using UnityEngine;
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
	/// Every path must exist in the panel's hierarchy. transform.Find returns null for a missing
	/// child, and the GetComponent call that follows then throws.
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
		// The quality pan is a child of bestModel, and the ring is a child of the pan.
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

	public void initData()
	{
		DateTime dateTime = StringUtil.ConvertIntDateTime(Data.role.reg_time);
		// Joins year, month and day with a localized suffix after each part. The numbers are not
		// zero-padded.
		timeTxt.text = string.Concat(dateTime.Year, Manager.Language.GetString("HeroSharePanel.timeTxt.1"), dateTime.Month, Manager.Language.GetString("HeroSharePanel.timeTxt.2"), dateTime.Day, Manager.Language.GetString("HeroSharePanel.timeTxt.3"));
		channelTxt.text = Data.role.server_name;
		nameTxt.text = Data.role.role_name;
		majorTxt.text = HeroConstants.getTypeStr(Data.hero.master.baseInfo.weapon_type);
		cpiTxt.text = Data.role.cpi + string.Empty;
		// The best hero's name, power, model, pan and ring all come from Data.hero.bestHero, so it
		// must be non-null.
		heroNameTxt.text = HeroConstants.getHeroName(Data.hero.bestHero);
		heroCpiTxt.text = Data.hero.bestHero.cpi + string.Empty;
		// The head texture is requested by the role's icon number turned into a string.
		Res.showLoginTexture(headTex, string.Empty + Data.role.icon);
		bestModel.show(Data.hero.bestHero.mod);
		bestModel.changeState = BaseAvatar.Action.stand;
		bestPan.spriteName = HeroConstants.getQualityPan(Data.hero.bestHero.quality);
		ring.spriteName = HeroConstants.getQualityRing(Data.hero.bestHero.quality);
		// Covers slots 1 through 15 inclusive. Each slot object "FormationItem" + pos is paired
		// with fightList at the same pos, so the list is read from index 1 upward.
		int pos = 1;
		while (pos <= 15)
		{
			GameObject slot = base.gameObject.transform.Find("items-/FormationItem" + pos).gameObject;
			BaseAvatar avatar = slot.transform.Find("avatar").GetComponent<BaseAvatar>();
			UILabel heroNameLabel = slot.transform.Find("heroNameTxt").GetComponent<UILabel>();
			GameObject noneSign = slot.transform.Find("noneSign").gameObject;
			UISprite classSign = slot.transform.Find("classSign").GetComponent<UISprite>();
			UISprite slotSprite = slot.GetComponent<UISprite>();
			// The stand state is set on every avatar, including ones that are hidden further down.
			avatar.changeState = BaseAvatar.Action.stand;
			// An empty slot gives a null here and its avatar is deactivated; a hero turns it back on,
			// so a later call reshows it.
			HeroInfo heroInfo = (HeroInfo)Data.hero.fightList[pos];
			if (heroInfo != null)
			{
				avatar.gameObject.SetActive(value: true);
				avatar.show(heroInfo.mod);
				heroNameLabel.text = HeroConstants.getHeroName(heroInfo);
				noneSign.SetActive(value: false);
				classSign.gameObject.SetActive(value: true);
				classSign.spriteName = HeroConstants.getClassStr(heroInfo.baseInfo);
				// The slot sprite changes only for a filled slot. An empty slot keeps the quality
				// pan set by an earlier call.
				slotSprite.spriteName = HeroConstants.getQualityPan(heroInfo.quality);
			}
			else
			{
				avatar.gameObject.SetActive(value: false);
				heroNameLabel.text = Manager.Language.GetString("HeroSharePanel.heroTxt");
				noneSign.SetActive(value: true);
				classSign.gameObject.SetActive(value: false);
			}
			pos++;
		}
	}
}
