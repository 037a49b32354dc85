/// <summary>
/// A row of the wow_rune_info table, keyed by the rune's sysid.
/// </summary>
public class wow_rune_info
{
    public string sysid;
    public string name;
    public int quality;
    //图标和底图
    public int icon_1;
    public int icon_2;
    public int shape;
    public int suit_id;
    public int cpi;
}
