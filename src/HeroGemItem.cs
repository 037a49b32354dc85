using UnityEngine;

/// <summary>
/// A team slot of the special weapon screen: locked, empty or a hero, with a badge when the
/// hero's weapon can be awakened or levelled; tapping a hero selects it.
/// </summary>
public class HeroGemItem : BaseMonoBehaviour
{
    public HeroGemPanel panel;
    public HeroBox hero;
    public GameObject lockImg;
    public GameObject select;
    public TipSign tip;
    public HeroInfo info;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        if (info != null)
        {
            SoundUtils.PlaySFX(SoundUtils.effect.click);
            panel.hideSelect();
            showSelect();
        }
    }

    /// <summary>
    /// Empties the slot, locked or not.
    /// </summary>
    public void show(int index, bool locked)
    {
        info = null;
        lockImg.SetActive(locked);
        hero.gameObject.SetActive(false);
        select.SetActive(false);
        tip.hide();
    }

    public void show(HeroInfo hinfo)
    {
        info = hinfo;
        if (info != null)
        {
            hero.show(info.baseInfo.model, info.baseInfo.appraise);
            checkTip();
        }
    }

    public void showSelect()
    {
        select.SetActive(true);
        panel.showSelectInfo(info, this);
    }

    public void hideSelect()
    {
        select.SetActive(false);
    }

    public void checkTip()
    {
        tip.show(Data.hero.checkGem(info) ? 1 : 0);
    }
}
