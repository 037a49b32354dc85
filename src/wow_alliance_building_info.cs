/// <summary>
/// A row of the wow_alliance_building_info table: an alliance building or gate on the world map,
/// keyed by its id.
/// </summary>
public class wow_alliance_building_info
{
    public string name;
    public int level;
    //隘口的奖励和守军等级
    public string wall_reward;
    public int wall_team_level;
    //首占联盟奖励、首占排行奖励、每小时产出
    public string first_corps_reward;
    public string first_rank_reward;
    public string center_output;
}
