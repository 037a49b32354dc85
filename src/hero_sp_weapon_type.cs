/// <summary>
/// A row of the hero_sp_weapon_type table, keyed by type: each awakening step's bonus
/// (effect_N, "atk:100;hp:200") and cost (req_N, items), read by name.
/// </summary>
public class hero_sp_weapon_type
{
    public int id;
    public string name;
    public string desc;
    public string effect_1 { get; set; }
    public string effect_2 { get; set; }
    public string effect_3 { get; set; }
    public string effect_4 { get; set; }
    public string effect_5 { get; set; }
    public string req_1 { get; set; }
    public string req_2 { get; set; }
    public string req_3 { get; set; }
    public string req_4 { get; set; }
    public string req_5 { get; set; }
}
