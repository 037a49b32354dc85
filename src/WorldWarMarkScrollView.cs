/*
 * Creates a mark row from the itemObject prefab, under the grid if one is set or else under the
 * scroll, and fills it through show.
 */
using UnityEngine;

public class WorldWarMarkScrollView : DynamicScrollView
{
	public GameObject itemObject;

	public GameObject addItem(WorldWarData.MarkInfo info)
	{
		GameObject go;
		GameObject item = itemObject;
		if (grid)
		{
			go = NGUITools.AddChild(grid.gameObject, item);
		}else{
			go = NGUITools.AddChild(scroll.gameObject, item);
		}
		WorldWarMarkItem com = go.GetComponent<WorldWarMarkItem>();
		com.show(info);
		return go;
	}
}
