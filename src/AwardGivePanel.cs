using UnityEngine;

/// <summary>
/// The reward popup: one ItemBox for each item given; a tap on the backdrop closes it.
/// </summary>
public class AwardGivePanel : DynamicScrollView
{
    public GameObject itemObject;
    public GameObject black;

    void Awake()
    {
        UIEventListener.Get(black).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    public void show(string res, bool showCount)
    {
        gameObject.SetActive(true);
        removeItems();
        foreach (ItemInfo item in ResInfo.str2itemList(res))
        {
            NGUITools.AddChild(grid.gameObject, itemObject).GetComponent<ItemBox>().show(item, showCount);
        }
        Reposition();
    }
}
