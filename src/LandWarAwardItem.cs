/*
 * Draws one row of the land war rank rewards: a rank icon, the rank or rank range, up to four
 * reward items, and a highlight when the player's own rank falls in the range.
 */
using LitJson;
using UnityEngine;
using System.Collections.Generic;

public class LandWarAwardItem : BaseMonoBehaviour { 
    public UILabel rankTxt ;
    public ItemBox itemBox1,itemBox2,itemBox3,itemBox4;
    public UISprite icon;
    public GameObject yellowBox;
	public GameObject yellowSign;
	List<ItemBox> itemBoxList;
    public void Awake()
    {
        itemBoxList = new List<ItemBox>(){itemBox1,itemBox2,itemBox3,itemBox4};
    }

	public void show(union_war_rank_reward info,int rank)
    {
        this.gameObject.SetActive(true);
        // Ranks above 6 share the sixth icon, e.g. start_rank 9 uses "6icon".
        if (info.start_rank <= 6)
        {
            icon.spriteName = info.start_rank + "icon";
        }
        else
        {
            icon.spriteName = 6 + "icon";
        }
        if (info.start_rank == info.end_rank)
        {
            rankTxt.text = string.Format(Manager.Language.GetString("LandWarAwardItem.rankTxt1"), info.start_rank);
        }
        else
        {
            rankTxt.text = string.Format(Manager.Language.GetString("LandWarAwardItem.rankTxt2"), info.start_rank, info.end_rank);
        }

		// All boxes are hidden first so a reused row shows no items left from an earlier reward.
		for(int i=0;i<itemBoxList.Count;i++){
			itemBoxList[i].gameObject.SetActive(false);
		}
		// Zone 1 takes the cross-server reward list; items past the fourth are not shown.
		List<ItemInfo> items = ResInfo.str2itemList (Data.landWar.zone == 1 ? info.res_cross : info.res);
		for(int i=0;i<itemBoxList.Count && i<items.Count;i++){
			itemBoxList[i].show(items[i],true);
			itemBoxList[i].gameObject.SetActive(true);
		}
		// E.g. range 4 to 10 with rank 7 turns the highlight on; the box simply mirrors the sign.
		yellowSign.SetActive (info.start_rank <= rank && rank <= info.end_rank);
       
		yellowBox.SetActive (yellowSign.activeSelf);
    }

}
