/*
 * Shows one hero row and routes its buttons to the owning HeroAwakeList.
 */
using UnityEngine;
public class HerolistItem : BaseMonoBehaviour
{
	public HeroAwakeList list;

	public UISprite jinhua;

	public UISprite juexing;

	public UISprite major;

	public UISprite star;

	public UISprite starGray;

	public HeroBox hero;

	public UILabel starTxt;

	public UILabel nameTxt;

	public UILabel levelTxt;

	public UILabel fightTxt;

	public UILabel jinhuaTxt;

	public UIButton awakeBtn;

	public UIButton upBtn;

	public UIButton selfBtn;

	public UIButton expBtn;

	public GameObject online;

	private HeroInfo _info;

	public void Awake()
	{
		UIEventListener.Get(awakeBtn.gameObject).onClick = ButtonClick;
		UIEventListener.Get(upBtn.gameObject).onClick = ButtonClick;
		UIEventListener.Get(selfBtn.gameObject).onClick = ButtonClick;
		UIEventListener.Get(expBtn.gameObject).onClick = ButtonClick;
		UIEventListener.Get(hero.gameObject).onClick = ButtonClick;
	}

	/// <summary>
	/// The awake button opens the awake panel and the hero box opens the card panel. selfBtn
	/// triggers nothing. The exp button opens the exp panel, and any other source, which here is
	/// upBtn, opens the upgrade panel.
	/// </summary>
	private void ButtonClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (awakeBtn.gameObject == go)
		{
			list.showAwakePanel(_info);
		}
		else if (hero.gameObject == go)
		{
			main.showCardPanel(_info);
		}
		else if (selfBtn.gameObject != go)
		{
			if (expBtn.gameObject == go)
			{
				list.showExpPanel(_info);
			}
			else
			{
				list.showUpgradePanel(_info);
			}
		}
	}

	public void show(HeroInfo info)
	{
		_info = info;
		// The evolution badge and its "+N" label show only when upgrade_level is above 0. The star
		// and the awakening badge show only when wake_level is above 0.
		jinhua.spriteName = HeroConstants.getQualityGradeUp(info.upgrade_level);
		major.spriteName = HeroConstants.getMajor(info.baseInfo);
		hero.show(info.mod + string.Empty, info.baseInfo.appraise);
		star.gameObject.SetActive(info.wake_level > 0);
		jinhua.gameObject.SetActive(info.upgrade_level > 0);
		juexing.gameObject.SetActive(info.wake_level > 0);
		online.SetActive(Data.hero.isOnline(info));
		starTxt.text = string.Concat(info.wake_level, string.Empty);
		nameTxt.text = string.Empty + ItemConstants.getColorNameByQuality(info.name, info.quality);
		levelTxt.text = string.Empty + info.level;
		fightTxt.text = "战力 " + info.cpi;
		jinhuaTxt.text = string.Concat("+", info.upgrade_level, string.Empty);
		// Exactly one of selfBtn and upBtn is visible. selfBtn shows for master 1 and is always
		// disabled. upBtn is enabled only when Data.hero.canUpgrade allows it.
		selfBtn.gameObject.SetActive(info.master == 1);
		upBtn.gameObject.SetActive(!selfBtn.gameObject.activeSelf);
		selfBtn.isEnabled = false;
		upBtn.isEnabled = Data.hero.canUpgrade(info);
		// The exp button is enabled only when the player has an exp card.
		expBtn.isEnabled = Data.hero.hasExpCard();
		hero_awake nextAwake = Cache.HeroAwakeList[_info.wake_id + 1];
		hero_awake_appraise appraise = Cache.HeroAwakeAppraiseList[_info.quality];
		ItemInfo itemInfo = ResInfo.str2item(appraise.req);
	}
}
