using UnityEngine;

/// <summary>
/// The team's heroes of one class (weapon type), standing in a grid.
/// </summary>
public class AvatarGrid : DynamicScrollView
{
    public BaseAvatar avatar;

    void Awake()
    {
        avatar.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the class's heroes and gives how many there are.
    /// </summary>
    public int show(int type)
    {
        removeItems();
        int count = 0;
        foreach (HeroInfo info in Data.hero.fightList.Values)
        {
            if (info.baseInfo.weapon_type == type)
            {
                NGUITools.AddChild(grid.gameObject, avatar.gameObject).GetComponent<BaseAvatar>().show(info.mod);
                count++;
            }
        }
        Reposition();
        return count;
    }
}
