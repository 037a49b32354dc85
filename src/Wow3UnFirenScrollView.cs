/*
 * Scroll list of contact entries. Start hides the template item, and addItem clones it under the
 * grid if one is set, otherwise under the scroll view, then fills the clone.
 */
using UnityEngine;

public class Wow3UnFirenScrollView : DynamicScrollView {
    public GameObject itemObject;

    public void Start() {
        itemObject.SetActive(false);
    }

    public GameObject addItem(WorldWarData.GetContactInfo info) {
        GameObject g;
        GameObject item = itemObject;
        if (grid) {
            g = NGUITools.AddChild(grid.gameObject, item);
        } else {
            g = NGUITools.AddChild(scroll.gameObject, item);
        }

        // Unlike the other list views here, this addItem does not call SetActive(true) on the
        // clone.
        Wow3firendItem script = g.GetComponent<Wow3firendItem>();
        script.show(info);
        return g;
    }
}
