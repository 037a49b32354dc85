/*
 * Builds rows for a recruit list: addItem instantiates itemObject under the grid when one is set,
 * otherwise under the scroll, then passes the troop info, type and count to the row's
 * WorldWarRecruitItem.
 */
using UnityEngine;

public class WorldWarRecruitScrollView : DynamicScrollView {

	public GameObject itemObject;

	public WorldWarRecruitScrollView () {

	}

	public GameObject addItem (wow_troop_info wiInfo, wow_troop_multi wmInfo, int type, int maxNum = 0) {

		GameObject currItemObject = itemObject;
		GameObject item;

		if (grid) {

			item = NGUITools.AddChild (grid.gameObject, currItemObject);

		} else {

			item = NGUITools.AddChild (scroll.gameObject, currItemObject);
		}

		WorldWarRecruitItem c = item.GetComponent<WorldWarRecruitItem> ();
		c.show (wiInfo, wmInfo, type, maxNum);

		return item;
	}

}
