/*
 * Ranking rows on a DynamicScrollView. addItem clones itemObject under the grid, or under the
 * scroll object if there is no grid, then shows it. showLike forwards to every row.
 */
using UnityEngine;

public class WorldWarRankScrollView : DynamicScrollView
{
	public GameObject itemObject;
	public GameObject addItem()
	{
		GameObject go;
		GameObject obj = itemObject;
		if (grid)
		{
			go = NGUITools.AddChild(grid.gameObject, obj);
		}
		else
		{
			go = NGUITools.AddChild(scroll.gameObject, obj);
		}
		WorldWarRankItem item = go.GetComponent<WorldWarRankItem>();
		item.show();
		return go;
	}
	public void showLike()
	{
		int length = Length();
		for (int i = 0; i < length; i++)
		{
			GameObject child = getChild(i);
			WorldWarRankItem item = child.GetComponent<WorldWarRankItem>();
			item.showLike();
		}
	}
}
