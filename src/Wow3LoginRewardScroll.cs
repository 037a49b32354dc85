/*
 * Adds one clone of itemObject per call, under grid or under scroll when no grid is set, activates
 * it and returns it to the caller.
 */
using UnityEngine;

public class Wow3LoginRewardScroll : DynamicScrollView
{
	public GameObject itemObject;

    public GameObject addItem(wow_daily_reward info)
    {
        GameObject item;
        GameObject targetObject = itemObject;
        if (grid)
        {
            item = NGUITools.AddChild(grid.gameObject, targetObject);
        }
        else
        {
            item = NGUITools.AddChild(scroll.gameObject, targetObject);
        }
        item.SetActive(true);
        Wow3WonderItem scrItem = item.GetComponent<Wow3WonderItem>();
        return item;
    }
}
