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
        for (int i = content.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(content.GetChild(i).gameObject);
        }
    }

    public void Reposition()
    {
        if (grid)
        {
            grid.Reposition();
        }
        scroll.ResetPosition();
    }
}
