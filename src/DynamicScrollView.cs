using UnityEngine;

/// <summary>
/// Base of the scrolling lists: rows are added under the grid (or the scroll view when there is
/// none) and laid out by Reposition.
/// </summary>
public class DynamicScrollView : BaseMonoBehaviour
{
    public UIGrid grid;
    public UIScrollView scroll;

    private Transform content
    {
        get { return grid ? grid.transform : scroll.transform; }
    }

    public int Length()
    {
        return content.childCount;
    }

    public GameObject getChild(int index)
    {
        return content.GetChild(index).gameObject;
    }

    public void removeItem(GameObject item)
    {
        DestroyImmediate(item);
    }

    public void removeItems()
    {
        TransformUtils.removeAllChilds(content.gameObject);
    }

    public void Reposition()
    {
        if (grid)
        {
            grid.Reposition();
        }
        scroll.ResetPosition();
    }

    /// <summary>
    /// Copies the row template under the grid (or the scroll view) and switches the copy on.
    /// </summary>
    public GameObject addChild(GameObject template)
    {
        GameObject go = NGUITools.AddChild(content.gameObject, template);
        go.SetActive(true);
        return go;
    }
}
