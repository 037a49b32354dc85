// Stand-in for NGUI (not NGUI): grids and tables lay their children out in order; scroll views
// keep no scroll state beyond their position.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow;

    /// <summary>The children that Reposition places, in the order it places them.</summary>
    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        // Only Alphabetic sorting reorders the children; Horizontal, Vertical and Custom leave
        // them in sibling order, unlike NGUI, which sorts by position or by the grid's own
        // comparer.
        if (sorting == Sorting.Alphabetic) list = list.OrderBy(t => t.name, System.StringComparer.Ordinal).ToList();
        return list;
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int cell = maxPerLine > 0 ? i % maxPerLine : i;
            list[i].localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cell * cellWidth, -line * cellHeight, 0)
                : new Vector3(line * cellWidth, -cell * cellHeight, 0);
        }
    }

    void Update()
    {
        if (repositionNow) Reposition();
    }
}

public class UITable : UIWidgetContainer
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public bool repositionNow;
    /// <summary>Height given to each row, since nothing is measured.</summary>
    public float rowHeight = 100f;

    public void Reposition()
    {
        repositionNow = false;
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (hideInactive && !t.gameObject.activeSelf) continue;
            int col = columns > 0 ? n % columns : 0;
            int row = columns > 0 ? n / columns : n;
            // Columns are spaced by rowHeight and padding.x is ignored, unlike NGUI, which sizes
            // each row and column from its children's bounds.
            t.localPosition = new Vector3(col * rowHeight, -row * (rowHeight + padding.y), 0);
            n++;
        }
    }

    void Update()
    {
        if (repositionNow) Reposition();
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public Movement movement = Movement.Vertical;
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    public void ResetPosition() { transform.localPosition = Vector3.zero; }
    /// <summary>
    /// These do nothing, and ResetPosition and MoveRelative move only the transform; NGUI also
    /// shifts the panel's clip offset.
    /// </summary>
    public void UpdatePosition() { }
    public void RestrictWithinBounds(bool instant) { }
    public void SetDragAmount(float x, float y, bool updateScrollbars) { }
    public void MoveRelative(Vector3 relative) { transform.localPosition += relative; }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
