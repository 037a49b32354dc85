/// <summary>
/// A row of the wow_rune_enchant table, keyed by quality: how many enchantments a rune takes.
/// </summary>
public class wow_rune_enchant
{
    public int quality;
    public int enchant_num;
}
