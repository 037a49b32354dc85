/// <summary>
/// A row of the wow_fortress_level table: a fortress level's troops (value1), durability bonus
/// (value2), the cost to reach it and its build time in seconds.
/// </summary>
public class wow_fortress_level
{
    public int value1;
    public int value2;
    public string cost;
    public int cd;
}
