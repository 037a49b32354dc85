/// <summary>
/// A row of the wow_daily_reward table: the reward of a login day (the login reward list reads
/// nothing of it).
/// </summary>
public class wow_daily_reward
{
}
