using UnityEngine;

/// <summary>
/// Creates a troop row from the itemObject prefab, under the grid if one is set or else under the
/// scroll, and fills it through show.
/// </summary>
public class WorldWarTroopScrollView : DynamicScrollView
{
	public GameObject itemObject;


	public GameObject addItem(WorldWarData.WarListInfo info)
	{
		GameObject go;
		GameObject item = itemObject;
		if (grid)
		{
			go = NGUITools.AddChild(grid.gameObject, item);
		}else{
			go = NGUITools.AddChild(scroll.gameObject, item);
		}
		WorldWarTroopItem com = go.GetComponent<WorldWarTroopItem>();

		com.show(info);
		
		return go;
	}

}
