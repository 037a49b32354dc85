using UnityEngine;

/// <summary>
/// A hero's place in the army screen: a troop slot (pos 1 to 5) or a row of the list of the other
/// heroes (pos 0, downPos its place in the list). Its hero is dragged by dragItem and dropped on
/// another item's DragContainer.
/// </summary>
public class Wow3ArmyItem : BaseMonoBehaviour
{
    public int pos;
    public int downPos;
    public bool isLock;
    public Wow3ArmyDragItem dragItem;
    public BaseAvatar Avatar;
    public UILabel heroNameTxt;
    public UILabel levelTxt;
    public UILabel numTxt;
    public GameObject lockImg;
    public GameObject selectSp;

    public WorldWarData.NewTroopHeroInfo _info;

    /// <summary>
    /// A hero id of 0 is an empty slot.
    /// </summary>
    public void show(WorldWarData.NewTroopHeroInfo info)
    {
        _info = info;
        gameObject.SetActive(true);
        lockImg.SetActive(isLock);
        bool hasHero = info.heroid != 0;
        dragItem.gameObject.SetActive(hasHero);
        Avatar.gameObject.SetActive(hasHero);
        heroNameTxt.text = string.Empty;
        levelTxt.text = string.Empty;
        numTxt.text = string.Empty;
        if (hasHero)
        {
            Avatar.show(info.hInfo.mod);
            heroNameTxt.text = HeroConstants.getHeroName(info.hInfo);
            levelTxt.text = string.Format(Manager.Language.GetString("Wow3ArmyItem.levelTxt"), info.level);
            numTxt.text = string.Format("{0}/{1}", info.num, info.max);
        }
    }

    /// <summary>
    /// Frames this item and unframes the others beside it.
    /// </summary>
    public void showSelect()
    {
        foreach (Wow3ArmyItem item in transform.parent.GetComponentsInChildren<Wow3ArmyItem>())
        {
            item.selectSp.SetActive(item == this);
        }
    }
}
