/// <summary>
/// A row of the hero_info table, keyed by the hero's id.
/// </summary>
public class hero_info
{
    public int id;
    public string name;
    public int quality;
    //资质
    public int appraise;
    //武器类型（兵种）
    public int weapon_type;
    public int job;
    public string model;
}
