/*
 * Holds the marriage rows. New rows are cloned from itemObject, and existing rows can be found by
 * their info id to be removed or to receive a marriage result.
 */
using UnityEngine;

public class WorldWarMarriageScrollView : DynamicScrollView
{
    public GameObject itemObject;

    /// <summary>
    /// 添加物品
    /// </summary>
    public GameObject addItem(KnightData.MarryInfo info)
    {
        GameObject container;
        GameObject go = itemObject;
        // Rows go under the grid when one is set, otherwise directly under the scroll object.
        if (grid)
        {
            container = NGUITools.AddChild(grid.gameObject, go);
        }
        else
        {
            container = NGUITools.AddChild(scroll.gameObject, go);
        }
        // The clone is activated because the template may be inactive.
        container.SetActive(true);

        WorldWarMarriageItem script = container.GetComponent<WorldWarMarriageItem>();
        script.show(info);

        return container;
    }

   public void cancelItem(int id)
    {
       for (int i = 0, imax = Length(); i < imax;i++ )
       {
           GameObject item = getChild(i);
           WorldWarMarriageItem script = item.GetComponent<WorldWarMarriageItem>();
           // Stops at the first match, since removing a row changes the child indexes the loop is
           // walking.
           if (script._info.id == id)
           {
               removeItem(item);
               break;
           }
       }
    }

    public void marryItem(int id, int type)
    {
        for (int i = 0, imax = Length(); i < imax; i++)
        {
            GameObject item = getChild(i);
            WorldWarMarriageItem script = item.GetComponent<WorldWarMarriageItem>();
            if (script._info.id == id)
            {
                // Forwards the server type to the row, which redraws itself or clears its partner.
                script.showMarry(type);
                break;
            }
        }
    }
}
