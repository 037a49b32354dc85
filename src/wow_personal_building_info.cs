/// <summary>
/// A row of the wow_personal_building_info table: a player's building or field by tile id.
/// </summary>
public class wow_personal_building_info
{
    public string name;
    public int level;
}
