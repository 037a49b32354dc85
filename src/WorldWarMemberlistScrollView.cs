/*
 * Clones itemObject under the grid, or under the scroll view when no grid is set, and fills it as
 * a WorldWarRecruitItem with both troop records, type and maxNum before returning it.
 */
using UnityEngine;

public class WorldWarMemberlistScrollView : DynamicScrollView
{
    public GameObject itemObject;
    public GameObject addItem(wow_troop_info wiInfo,wow_troop_multi wmInfo,int type,int maxNum = 0)
    {
        GameObject itemGo;
        GameObject go = itemObject;
        if(grid){
            itemGo = NGUITools.AddChild(grid.gameObject, go);
        }
        else{
            itemGo = NGUITools.AddChild(scroll.gameObject, go);
        }
        WorldWarRecruitItem worldWarRecruitItem = itemGo.GetComponent<WorldWarRecruitItem>();
        worldWarRecruitItem.show(wiInfo,wmInfo,type,maxNum);
        return itemGo;
    }
}
