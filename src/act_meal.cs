/// <summary>
/// A row of the act_meal table: a meal-time reward (type 1, claimable between start_time and
/// end_time, "HH:mm") or a timed task (type 2, claimable after online minutes), open from
/// start_day to end_day of the server.
/// </summary>
public class act_meal
{
    public int id;
    public int type;
    public string name;
    public string res;
    public int start_day;
    public int end_day;
    public string start_time;
    public string end_time;
    public int online;
}
