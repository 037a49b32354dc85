using UnityEngine;

/// <summary>
/// The list of the heroes outside the shown troop, one Wow3ArmyItem a hero.
/// </summary>
public class Wow3ArmyScrollView : DynamicScrollView
{
    public GameObject itemObject;

    /// <summary>
    /// downPos is the hero's place in the list, from 1.
    /// </summary>
    public GameObject addItem(WorldWarData.NewTroopHeroInfo info, int downPos)
    {
        GameObject go = addChild(itemObject);
        Wow3ArmyItem item = go.GetComponent<Wow3ArmyItem>();
        item.pos = 0;
        item.downPos = downPos;
        item.show(info);
        return go;
    }
}
