/*
 * Creates a row from itemObject under grid, or under scroll when grid is unset, and passes the
 * item, tab and row index to its EquipScrollItem.show. Start and OnEnable do nothing.
 */
using UnityEngine;

public class EquipScrollView : DynamicScrollView {


    public GameObject itemObject;

    public void Start() {
      
    }

    public void OnEnable() {
     
    }

    public GameObject addItem(ItemInfo info, int major,int index) {
        GameObject game;
        GameObject equipItem = itemObject;
        if (grid) {
             game= NGUITools.AddChild(grid.gameObject, equipItem);
        } else {
             game= NGUITools.AddChild(scroll.gameObject, equipItem);
        }
        EquipScrollItem item = game.GetComponent<EquipScrollItem>();
        item.show(info, major,index);
        return game;
    }
}
