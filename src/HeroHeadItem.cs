/*
 * Shows one hero head: portrait, level, role icon, name with upgrade suffix, combat value, wake
 * stars and an experience bar, while a null hero hides these and shows the black placeholder.
 * Clicking opens the hero's card panel. When showExp is set, the showExp method polls the hero
 * data every second, redrawing the bar and playing the level effect on a level change, until the
 * object is disabled.
 */
#region

using LitJson;
using UnityEngine;

#endregion

public class HeroHeadItem : BaseMonoBehaviour
{
	public UISpriteAnimation levelEffect;
	public UISpriteAnimation expGetEffect;
	public GameObject blackIcon;
	public UISprite starBox;
	public UISprite star;
	public UISprite major;
	public UISprite exp;
	public UISprite expLine;
	public HeroBox hero;
	public UILabel heroLv;
	public UILabel starLabel;
	public UILabel nameTxt;
	public UILabel cpiTxt;
	public HeroHeadDrag drag;

	public HeroInfo info;


	public void Awake()
	{
		UIEventListener.Get(gameObject).onClick = onClick;
	}

	private void onClick(GameObject go)
	{
		main.showCardPanel(info);
	}

	public void OnEnable()
	{
	}

	public void OnDisable()
	{
		base.CancelInvoke();
	}


	public void show(HeroInfo hinfo, bool isDrag = false, bool showExp = false)
	{
		info = hinfo;

		blackIcon.SetActive((info == null));
		starBox.gameObject.SetActive(!(info == null));
		hero.gameObject.SetActive(!(info == null));
		major.gameObject.SetActive(!(info == null));
		heroLv.gameObject.SetActive(!(info == null));
		if (info == null)
		{
			return;
		}
		hero.show(info.baseInfo.model, info.baseInfo.appraise, false);
		heroLv.text = info.level.ToString();
		major.spriteName = HeroConstants.getMajor(info.baseInfo);
		nameTxt.text = HeroConstants.getHeroName(hinfo);
		if (info.upgrade_level > 0)
		{
			nameTxt.text = nameTxt.text + "+" + info.upgrade_level;
		}
		cpiTxt.text = hinfo.cpi + "";
		starLabel.text = info.getWakeLevel() + "";
		// The star ring stays hidden until the hero has a wake level; sprite names follow
		// star_step, so step 2 uses Ring3 and Star2.
		starBox.gameObject.SetActive((info.wake_level > 0));
		starBox.spriteName = "Ring" + (info.star_step + 1);
		star.spriteName = "Star" + info.star_step;
		drag.enabled = isDrag;
		exp.gameObject.SetActive(showExp);

		// Fill is current exp over the requirement for the next level; at the top level there is no
		// entry for level + 1 and the bar is full.
		hero_exp hexp = Cache.HeroExpList[info.level + 1];
		expLine.fillAmount = (hexp != null) ? info.exp * 1.0f / hexp.getExp : 1;
		if (showExp)
		{
			base.InvokeRepeating("showExp", 1, 1);
		}
	}

	private void showExp()
	{
		info = Data.hero.getHeroInfo(info.pid);
		hero_exp hexp = Cache.HeroExpList[info.level + 1];
		expLine.fillAmount = (hexp != null) ? info.exp * 1.0f / hexp.getExp : 1;
		expGetEffect.gameObject.SetActive(true);

		// The level label also records the last level seen, so the effect plays once per level
		// change before the label is updated.
		if (heroLv.text != info.level + "")
		{
			levelEffect.gameObject.SetActive(true);
			levelEffect.ResetToBeginning();
			levelEffect.Play();
			heroLv.text = info.level + "";
		}
	}

	public void updateCpi()
	{
		cpiTxt.text = info.cpi + "";
	}
}
