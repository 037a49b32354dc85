using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A team slot or a hero of the list in the formation screens.
/// </summary>
public class HeroUpItem : HeroInfoItem
{
    /// <summary>
    /// Fills the team's fifteen slots under grid (HeroUpItem1..15): locked above the role's
    /// fight_max, else the hero in that slot, or empty; the first slot's hero is selected.
    /// </summary>
    public static List<HeroUpItem> showTeam(Transform grid)
    {
        List<HeroUpItem> items = new List<HeroUpItem>();
        DataManager data = DataManager.Instance;
        for (int pos = 1; pos <= 15; pos++)
        {
            HeroUpItem item = grid.Find("HeroUpItem" + pos).GetComponent<HeroUpItem>();
            item.hideSelect();
            item.show(pos, pos > data.role.fight_max);
            if (!item.isLock)
            {
                item.show((HeroInfo)data.hero.fightList[pos], true);
            }
            items.Add(item);
        }
        return items;
    }
}
