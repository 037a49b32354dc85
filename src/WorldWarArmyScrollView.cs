using UnityEngine;

/// <summary>
/// List of soldier sliders, one row for each soldier level.
/// </summary>
public class WorldWarArmyScrollView : DynamicScrollView
{
    public GameObject itemObject;

    /// <summary>
    /// Adds a row whose slider picks up to maxNum soldiers of that level.
    /// </summary>
    public GameObject addItem(wow_troop_info wiInfo, wow_troop_multi wmInfo, int type, int maxNum = 0)
    {
        GameObject item = NGUITools.AddChild(grid ? grid.gameObject : scroll.gameObject, itemObject);
        item.GetComponent<WorldWarArmySlider>().show(wiInfo, wmInfo, type, maxNum);
        return item;
    }
}
