using System;
using System.Collections.Generic;

/// <summary>
/// One hero's row of the recruit screen: its slider picks how many soldiers to conscript, up to
/// the room the hero has left, and the screen's costs are summed again from every row.
/// </summary>
public class Wow3RecruitItem : BaseMonoBehaviour
{
    public UISlider slider;
    public UILabel nameTxt;
    public UILabel numTxt;
    public Wow3RecruitPanel panel;

    public int num;
    public WorldWarData.NewTroopHeroInfo _troInfo;

    void Awake()
    {
        slider.thumb = slider.transform.Find("thumb");
        EventDelegate.Add(slider.onChange, onSlider);
    }

    /// <summary>
    /// A hero id of 0 is an empty slot, with no room.
    /// </summary>
    public void show(WorldWarData.NewTroopHeroInfo info)
    {
        _troInfo = info;
        num = 0;
        nameTxt.text = info.heroid == 0 ? string.Empty : HeroConstants.getHeroName(info.hInfo);
        slider.value = 0;
        numTxt.text = string.Format("{0}/{1}", info.num, info.max);
    }

    private void onSlider()
    {
        num = Convert.ToInt32((_troInfo.max - _troInfo.num - _troInfo.conscript) * slider.value);
        numTxt.text = string.Format("{0}/{1} +{2}", _troInfo.num, _troInfo.max, num);
        panel.costWood = 0;
        panel.costFood = 0;
        panel.costIron = 0;
        panel.costRock = 0;
        foreach (Wow3RecruitItem item in panel.itemList)
        {
            if (item.num == 0)
            {
                continue;
            }
            // The cost of one soldier of each weapon type, 1 to 5.
            List<ItemInfo> costs = new List<ItemInfo>[] { panel.costList1, panel.costList2, panel.costList3, panel.costList4, panel.costList5 }[item._troInfo.hInfo.baseInfo.weapon_type - 1];
            foreach (ItemInfo cost in costs)
            {
                int n = cost.num * item.num;
                if (cost.sysid == "wood")
                {
                    panel.costWood += n;
                }
                else if (cost.sysid == "food")
                {
                    panel.costFood += n;
                }
                else if (cost.sysid == "iron")
                {
                    panel.costIron += n;
                }
                else if (cost.sysid == "rock")
                {
                    panel.costRock += n;
                }
            }
        }
        panel.showResTxt();
    }
}
