/*
 * Adds one march row by cloning the itemObject prefab under the grid, or under the scroll view
 * when no grid is set, then fills it through WorldWarMarchItem.show and returns it.
 */
using UnityEngine;

public class WorldWarMarchScrollView : DynamicScrollView
{
    public GameObject itemObject;
    public GameObject addItem(ItemInfo info, int type, int maxNum = 0)
    {
        GameObject itemGo;
        GameObject go = itemObject;
        if (grid)
        {
            itemGo = NGUITools.AddChild(grid.gameObject, go);
        }
        else
        {
            itemGo = NGUITools.AddChild(scroll.gameObject, go);
        }
        WorldWarMarchItem worldWarMarchItem = itemGo.GetComponent<WorldWarMarchItem>();
        worldWarMarchItem.show(info, type, maxNum);
        return itemGo;
    }
}
