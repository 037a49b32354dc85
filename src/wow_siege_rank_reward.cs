/// <summary>
/// A row of the wow_siege_rank_reward table: the city-siege reward of a rank.
/// </summary>
public class wow_siege_rank_reward
{
    public string res;
}
