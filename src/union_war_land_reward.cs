/// <summary>
/// A row of the union_war_land_reward table: a land's reward in a range of server days.
/// </summary>
public class union_war_land_reward
{
    public int land_id;
    public int start_day;
    public int end_day;
    public string res;
    //跨服赛区的奖励
    public string res_cross;
}
