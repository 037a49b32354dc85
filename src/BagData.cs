using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's items: the count of each by sysid.
/// </summary>
public class BagData : BaseData
{
    private readonly Dictionary<string, int> items = new Dictionary<string, int>();

    /// <summary>
    /// Reads {sysid: count}, replacing the counts it names.
    /// </summary>
    public void initData(JsonData data)
    {
        foreach (string sysid in data.Keys)
        {
            items[sysid] = (int)data[sysid];
        }
    }

    public int getItemCount(string sysid)
    {
        int count;
        return sysid != null && items.TryGetValue(sysid, out count) ? count : 0;
    }

    //经验页签的提示数
    public int foodTip;

    //装备，每件有自己的 id
    private readonly Dictionary<int, ItemInfo> equips = new Dictionary<int, ItemInfo>();

    /// <summary>
    /// Reads the player's equipment, a list of items, replacing what was held.
    /// </summary>
    public void initEquips(JsonData list)
    {
        equips.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            ItemInfo info = new ItemInfo();
            fill(info, list[i]);
            equips[info.id] = info;
        }
    }

    public ItemInfo getEquip(int id)
    {
        ItemInfo info;
        return equips.TryGetValue(id, out info) ? info : null;
    }

    /// <summary>
    /// The equipment for one slot type (item_info.equip_type).
    /// </summary>
    public ArrayList getAllEquipByType(string type)
    {
        ArrayList list = new ArrayList();
        foreach (ItemInfo info in equips.Values)
        {
            if (info.baseInfo != null && info.baseInfo.equip_type == type)
            {
                list.Add(info);
            }
        }
        return list;
    }
}
