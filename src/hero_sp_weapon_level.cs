/// <summary>
/// A row of the hero_sp_weapon_level table, keyed by level: the bonus of a special weapon at
/// that level and what reaching it costs, by the hero's appraise (read by name).
/// </summary>
public class hero_sp_weapon_level
{
    public int level;
    public int effect_rate;
    //需要的加持次数
    public int awake_level;
    public int num_5 { get; set; }
    public int num_6 { get; set; }
    public int coin_num_5 { get; set; }
    public int coin_num_6 { get; set; }
}
