/// <summary>
/// A row of the wow_personal_building_info table: a map tile's resource or building, keyed by its
/// resource type.
/// </summary>
public class wow_personal_building_info
{
    public string name;
    public int level;
    //每小时产量
    public string output_h;
}
