/// <summary>
/// A row of the wow_troop_info table: one soldier level, keyed by the level, with what it costs
/// to recruit, heal and feed.
/// </summary>
public class wow_troop_info
{
    public int level;
    //招募消耗和每个士兵的招募秒数
    public string create_req;
    public int create_second_req;
    //治疗消耗和每个士兵的治疗秒数
    public string cure_req;
    public int cure_second_req;
    //每个士兵的粮食消耗
    public int food_cost_sec;
}
