/// <summary>
/// A row of the union_war_rank_reward table: the reward of a range of ranks in a range of server
/// days, keyed 1 to Count.
/// </summary>
public class union_war_rank_reward
{
    public int start_rank;
    public int end_rank;
    public int start_day;
    public int end_day;
    public string res;
    //跨服赛区的奖励
    public string res_cross;
}
