using UnityEngine;

/// <summary>
/// The heads of the heroes outside the team in the old formation screen, made from the head
/// template; they are dragged into the team's slots.
/// </summary>
public class HeroFormationList : DynamicScrollView
{
    public HeroHeadDrag headItem;

    void Awake()
    {
        headItem.gameObject.SetActive(false);
    }

    public void addItem(HeroInfo info, bool isDrag)
    {
        GameObject go = NGUITools.AddChild(grid.gameObject, headItem.gameObject);
        go.SetActive(true);
        go.GetComponent<HeroHeadItem>().show(info, isDrag);
    }
}
