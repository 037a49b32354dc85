/*
 * Builds application rows. addItem clones the template under the grid if one is set, otherwise
 * under the scroll view, then activates the copy and fills it through
 * Wow3UnionApplyDetailItem.show.
 */
using UnityEngine;

public class Wow3UnionApplyDetailScrollView : DynamicScrollView {
    public GameObject itemObject;

    public GameObject addItem(WorldWarData.AllianceApplyInfo info) {
        GameObject g;
        GameObject item = itemObject;
        if (grid) {
            g = NGUITools.AddChild(grid.gameObject, item);
        } else {
            g = NGUITools.AddChild(scroll.gameObject, item);
        }
        g.SetActive(true);
        Wow3UnionApplyDetailItem script = g.GetComponent<Wow3UnionApplyDetailItem>();
        script.show(info);
        return g;
    }
}
