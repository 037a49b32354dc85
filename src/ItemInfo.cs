/// <summary>
/// An item and its count; sysid is its key in the item_info table.
/// </summary>
public class ItemInfo
{
    //道具类型：英雄卡
    public const int TypeHero = 2;

    public int id;
    public string sysid;
    public int num;
    public int level;
    public int quality;
    public int cpi;
    public int equip_type;

    public item_info baseInfo
    {
        get { return CacheData.Instance.ItemList[sysid]; }
    }

    public static ItemInfo createItemInfoByBaseId(string sysid, int num)
    {
        ItemInfo info = new ItemInfo();
        info.sysid = sysid;
        info.num = num;
        item_info baseInfo = info.baseInfo;
        if (baseInfo != null)
        {
            info.quality = baseInfo.quality;
        }
        return info;
    }
}
