/// <summary>
/// A row of the wow_season_rank_reward table: the season reward items of a rank.
/// </summary>
public class wow_season_rank_reward
{
    public string reward;
}
