/// <summary>
/// A row of the act_neko table, keyed by the lucky cat's level: the coins a knock gives, the exp
/// to the next level and the reward for reaching it.
/// </summary>
public class act_neko
{
    public int level;
    public string coin;
    public int exp;
    public string level_up_reward;
}
