/*
 * Drives one hero slot of a formation view. show(pos, Lock) resets the slot and stores its
 * position in index. show(HeroInfo, first) then fills the slot with a hero, or turns it into an
 * empty slot when the hero is null. Because index decides which slot is selected or draggable, the
 * position overload has to run first. Clicks open the card panel, and a selected slot reports its
 * hero to its NewFormationPanel.
 */
using UnityEngine;
public class HeroInfoItem : BaseMonoBehaviour
{
	public GameObject lockImg;

	public UISprite major;

	public BaseAvatar Avatar;

	public UILabel heroNameTxt;

	public UILabel cpiTxt;

	public GameObject nameBg;

	public TipSign tip;

	public UILabel levelLabel;

	public UISprite starBox;

	public UISprite star;

	public UISprite ring;

	public UISprite classSign;

	public UILabel starLabel;

	public GameObject select;

	public GameObject selectSign;

	public HeroInfo info;

	public int index;

	public bool isLock;

	public GameObject con;

	public NewFormationPanel formation;

	/// <summary>
	/// Only the con child receives clicks, and a click with no hero assigned does nothing.
	/// </summary>
	public void Awake()
	{
		UIEventListener.Get(con).onClick = onClick;
	}

	private void onClick(GameObject go)
	{
		if (info != null)
		{
			main.showCardPanel(info);
		}
	}

	/// <summary>
	/// Does nothing when there is no formation. Otherwise it calls formation.hideSelect first, then
	/// passes info to the formation and turns on this slot's two select markers.
	/// </summary>
	private void showSelect()
	{
		if (formation != null)
		{
			formation.hideSelect();
			formation.showSelectInfo(info);
			select.SetActive(value: true);
			selectSign.SetActive(value: true);
		}
	}

	/// <summary>
	/// Hides every hero part but keeps the name label visible, and cpiTxt is emptied rather than
	/// hidden. An unlocked slot keeps whatever name text it already had.
	/// </summary>
	public void show(int pos, bool Lock)
	{
		isLock = Lock;
		lockImg.SetActive(isLock);
		major.gameObject.SetActive(value: false);
		Avatar.gameObject.SetActive(value: false);
		nameBg.SetActive(value: false);
		ring.gameObject.SetActive(value: false);
		levelLabel.gameObject.SetActive(value: false);
		starBox.gameObject.SetActive(value: false);
		if (isLock)
		{
			// The lookup gives null when the position has no entry, and the null branch below falls
			// back to the generic locked text.
			hero_num heroNum = Cache.HeroNumList[pos];
			if (heroNum != null)
			{
				heroNameTxt.text = string.Format(Manager.Language.GetString("HeroCommon.heroNameTxt.state1"), heroNum.level);
			}
			else
			{
				heroNameTxt.text = Manager.Language.GetString("HeroCommon.heroNameTxt.state2");
			}
			tip.hide();
		}
		cpiTxt.text = string.Empty;
		index = pos;
	}

	public void show(HeroInfo hinfo, bool first = false)
	{
		if (hinfo == null)
		{
			info = null;
			hideHero();
			return;
		}
		if ((bool)tip)
		{
			tip.hide();
		}
		info = hinfo;
		nameBg.SetActive(value: true);
		// An upgrade level of 3 gives the quality-styled name followed by "+3". At level 0 the
		// name is shown alone.
		heroNameTxt.text = ((info.upgrade_level > 0) ? (HeroConstants.getHeroName(info.name, info.quality) + "+" + info.upgrade_level) : HeroConstants.getHeroName(info.name, info.quality));
		Avatar.gameObject.SetActive(value: true);
		Avatar.show(hinfo.mod);
		major.spriteName = "type" + info.baseInfo.weapon_type;
		major.gameObject.SetActive(value: true);
		cpiTxt.gameObject.SetActive(value: true);
		cpiTxt.text = string.Empty + hinfo.cpi;
		// The label shows getWakeLevel(), while the frame's visibility depends on wake_level. With
		// star_step 2 the frame sprite is "Ring3" and the star sprite is "Star2".
		starLabel.text = string.Concat(info.getWakeLevel(), string.Empty);
		starBox.gameObject.SetActive(info.wake_level > 0);
		starBox.spriteName = "Ring" + (info.star_step + 1);
		star.spriteName = "Star" + info.star_step;
		classSign.spriteName = HeroConstants.getClassStr(hinfo.baseInfo);
		ring.gameObject.SetActive(!GlobalTools.isBanshu);
		showLevel();
		// When first is false, the slot is always selected, and for index 0 dragging is also
		// enabled on con. When first is true, only the slot whose index is 1 is selected.
		if (!first)
		{
			showSelect();
			if (index != 0)
			{
				return;
			}
			UIDragScrollView dragScroll = con.GetComponent<UIDragScrollView>();
			if ((bool)dragScroll)
			{
				dragScroll.enabled = true;
			}
		}
		else if (index == 1)
		{
			showSelect();
		}
	}

	private void hideHero()
	{
		hideSelect();
		starBox.gameObject.SetActive(value: false);
		lockImg.SetActive(value: false);
		major.gameObject.SetActive(value: false);
		Avatar.gameObject.SetActive(value: false);
		nameBg.SetActive(value: false);
		heroNameTxt.text = Manager.Language.GetString("HeroCommon.heroNameTxt.state3");
		cpiTxt.gameObject.SetActive(value: false);
		ring.gameObject.SetActive(value: false);
		levelLabel.gameObject.SetActive(value: false);
		tip.show(1, init: true);
	}

	public void hideSelect()
	{
		select.SetActive(value: false);
		selectSign.SetActive(value: false);
	}

	/// <summary>
	/// A null hero is ignored. cpiTxt is active only after show(HeroInfo) has run and is hidden by
	/// hideHero, so empty slots skip the update.
	/// </summary>
	public void showCpi(HeroInfo minfo)
	{
		if (minfo == null)
		{
			return;
		}
		if (cpiTxt.gameObject.activeSelf)
		{
			cpiTxt.text = string.Empty + minfo.cpi;
		}
	}

	/// <summary>
	/// Reads info.level, so info must already be set.
	/// </summary>
	public void showLevel()
	{
		levelLabel.gameObject.SetActive(value: true);
		levelLabel.text = info.level.ToString();
	}
}
