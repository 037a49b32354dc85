/*
 * Adds shop rows built from the itemObject prefab under the grid if one is set, otherwise under
 * the scroll object, and fills each row immediately.
 */
using UnityEngine;

public class ActFestivalShopScrollView : DynamicScrollView
{
	public GameObject itemObject;
	
	public GameObject addItem(ActivityData.ActFestivalShopDetail info) {
		GameObject item;
		GameObject obj = itemObject;
		if (grid) {
			item = NGUITools.AddChild(grid.gameObject, obj);
		} else {
			item = NGUITools.AddChild(scroll.gameObject, obj);
		}
		ActFestivalShopItem itm = item.GetComponent<ActFestivalShopItem>();
		itm.show(info);
		return item;
	}
}
