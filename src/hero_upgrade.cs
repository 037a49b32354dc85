/// <summary>
/// A row of the hero_upgrade table, keyed "quality_level": the hero cards that upgrade level
/// costs.
/// </summary>
public class hero_upgrade
{
    public int quality;
    public int level;
    public int card_num;
}
