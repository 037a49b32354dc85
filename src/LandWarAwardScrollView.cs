using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list of ranking reward tiers, built from the hidden itemObject template.
/// </summary>
public class LandWarAwardScrollView : DynamicScrollView
{
    public GameObject itemObject;

    private void Awake()
    {
        itemObject.SetActive(false);
    }

    public GameObject addItem(union_war_rank_reward info, int rank)
    {
        GameObject item = NGUITools.AddChild(grid.gameObject, itemObject);
        item.GetComponent<LandWarAwardItem>().show(info, rank);
        return item;
    }

    /// <summary>
    /// Lists the tiers in place of the earlier ones, marking the one that holds rank.
    /// </summary>
    public void showItems(List<union_war_rank_reward> list, int rank)
    {
        removeItems();
        for (int i = 0; i < list.Count; i++)
        {
            addItem(list[i], rank);
        }
        Reposition();
    }
}
