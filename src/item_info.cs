/// <summary>
/// A row of the item_info table, keyed by the item's sysid.
/// </summary>
public class item_info
{
    public string sysid;
    public string name;
    public string desc;
    public int type;
    public int quality;
    //英雄卡的资质
    public int appraise;
    public string icon;
    //世界战道具：11、12使用 13锁定 14购买
    public int kind;
    //世界战道具所在的页
    public int wow_item_page;
}
