/*
 * Instantiates a row from the itemObject template under the grid, or under the scroll view when
 * there is no grid. It then activates the row and fills it through Wow3UnionApplyItem.show.
 */
using UnityEngine;

public class Wow3UnionApplyScrollView : DynamicScrollView
{
	public GameObject itemObject;
    public GameObject addItem(WorldWarData.AllianceCheckInfo info)
    {
        GameObject go;
        GameObject item = itemObject;
        if (grid)
            go = NGUITools.AddChild(grid.gameObject, item);
        else
            go = NGUITools.AddChild(scroll.gameObject, item);
        go.SetActive(true);
        Wow3UnionApplyItem script = go.GetComponent<Wow3UnionApplyItem>();
        script.show(info);

        return go;
    }
}
