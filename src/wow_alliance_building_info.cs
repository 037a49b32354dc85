/// <summary>
/// A row of the wow_alliance_building_info table: an alliance building by tile id.
/// </summary>
public class wow_alliance_building_info
{
    public string name;
    public int level;
}
