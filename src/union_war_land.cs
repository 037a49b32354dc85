/// <summary>
/// A row of the union_war_land table: a land of the land war, keyed by its id.
/// </summary>
public class union_war_land
{
    public int id;
    public string name;
    public int star;
}
