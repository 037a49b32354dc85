/// <summary>
/// A row of the hero_num table, keyed by team slot: the role level that opens it.
/// </summary>
public class hero_num
{
    public int pos;
    public int level;
}
