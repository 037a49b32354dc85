using UnityEngine;

/// <summary>
/// The old formation screen: the team's fifteen slots and the heads of the heroes outside the
/// team, which are dragged into a slot or onto the dismissal spot (fireOut).
/// </summary>
public class FormationPanel : BaseMonoBehaviour
{
    public HeroFormationList list;
    public HeroFireOutPanel firePanel;

    void Awake()
    {
        //拖到解雇处的头像都打开这个面板
        list.headItem.firePanel = firePanel;
    }

    public void show()
    {
        HeroUpItem.showTeam(transform.Find("grid"));
        list.removeItems();
        foreach (HeroInfo info in Data.hero.heroList)
        {
            if (!Data.hero.isOnline(info))
            {
                list.addItem(info, true);
            }
        }
        list.Reposition();
    }
}
