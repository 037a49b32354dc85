/*
 * Keeps chat rows built from a prefab. Rows are placed under the table when one is assigned and
 * under the scroll view otherwise. addItem, removeItemAtFirst and Length choose the parent the
 * same way, so they agree with each other. Reposition and removeItems always use the table.
 */
using UnityEngine;

public class Wow3MainChatScrollView : DynamicScrollView
{
    public GameObject prefab;
    public UITable table;

    public GameObject addItem(WorldWarChatData.WorldWarChatMsg info)
    {
        GameObject go;
        GameObject item = prefab;
        if (table)
        {
           // NGUITools.AddChild instantiates the prefab under the parent, and the new row is
           // filled immediately from info.
           go = NGUITools.AddChild(table.gameObject, item);
        }
        else
        {
            go = NGUITools.AddChild(scroll.gameObject, item);
        }
        Wow3MainChatItem itemBox = go.GetComponent<Wow3MainChatItem>();
        itemBox.show(info);
        return go;
    }

    public void Reposition()
    {
        table.Reposition();
        scroll.ResetPosition();
    }

    public void removeItems()
    {
        TransformUtils.removeAllChilds(table.gameObject);
    }
    public void removeItemAtFirst()
    {
        Transform trans = table ? table.transform : scroll.transform;
            // DestroyImmediate removes the oldest row at once, so Length and the child order are
            // already updated for the next call. At least one row must exist.
            DestroyImmediate( trans.GetChild(0).gameObject);
    }
    public int Length()
    {
        return table ? table.transform.childCount : scroll.transform.childCount;
    }
}
