/*
 * Builds rows for the alliance territory list. addItem clones the template under the grid, or
 * under the scroll view when no grid is set, then activates the clone and fills it through
 * Wow3Union0ccupyManorItem.show.
 */
using UnityEngine;

public class Wow3Union0ccupyMemberScrollView : DynamicScrollView {
    public GameObject itemObject;

    public GameObject addItem(WorldWarData.AllianceCityInfo info) {
        GameObject g;
        GameObject item = itemObject;
        if (grid) {
            g = NGUITools.AddChild(grid.gameObject, item);
        } else {
            g = NGUITools.AddChild(scroll.gameObject, item);
        }
        g.SetActive(true);
        Wow3Union0ccupyManorItem script = g.GetComponent<Wow3Union0ccupyManorItem>();
        script.show(info);
        return g;
    }
}
