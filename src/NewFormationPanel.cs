using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The formation screen: the team's fifteen slots, the list of all heroes, and the name and
/// power of the selected hero.
/// </summary>
public class NewFormationPanel : BaseMonoBehaviour
{
    public HeroNewFormationList list;
    public UILabel selectNameTxt;
    public UILabel selectCpiTxt;

    private List<HeroUpItem> slots = new List<HeroUpItem>();

    public void show()
    {
        list.removeItems();
        foreach (HeroInfo info in Data.hero.heroList)
        {
            list.addItem(info, this);
        }
        list.Reposition();
        slots = HeroUpItem.showTeam(transform.Find("grid"));
    }

    public void hideSelect()
    {
        foreach (HeroUpItem slot in slots)
        {
            slot.hideSelect();
        }
        list.hideSelect();
    }

    public void showSelectInfo(HeroInfo info)
    {
        selectNameTxt.text = HeroConstants.getHeroName(info);
        selectCpiTxt.text = info.cpi.ToString();
    }
}
