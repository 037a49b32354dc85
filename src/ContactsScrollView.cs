/*
 * Builds contact rows by cloning the itemObject template under grid when one is set, otherwise
 * under scroll, then sets the write panel on the row and fills it.
 */
using UnityEngine;

public class ContactsScrollView : DynamicScrollView
{
	public GameObject itemObject;

    public void Start()
    {
        // The template stays hidden; each clone is activated by ContactsScrollItem.show.
        itemObject.SetActive(false);

    }
    public GameObject addItem(WorldWarData.GetContactInfo info, Wow3EmailWritePanel writePanel)
    {
        GameObject item;
        GameObject targetObject = itemObject;
        if (grid)
        {
            item = NGUITools.AddChild(grid.gameObject, targetObject);
        }
        else
        {
            item = NGUITools.AddChild(scroll.gameObject, targetObject);
        }
        ContactsScrollItem scrItem = item.GetComponent<ContactsScrollItem>();
        scrItem.writePanel = writePanel;
        scrItem.show(info);
        return item;
    }
}
