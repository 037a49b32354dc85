/// <summary>
/// A row of the wow_rune_evolution table, keyed by level from 1: the bonus at that level and the
/// matching runes it costs.
/// </summary>
public class wow_rune_evolution
{
    public int level;
    public int effect;
    public int material_num;
}
