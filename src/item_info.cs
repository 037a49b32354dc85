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
}
