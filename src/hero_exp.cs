/// <summary>
/// A row of the hero_exp table, keyed by level: the exp a hero needs to reach it.
/// </summary>
public class hero_exp
{
    public int level;
    public int getExp;
}
