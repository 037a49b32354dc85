/// <summary>
/// A row of the wow_city_science table: a science of the world-war city by id.
/// </summary>
public class wow_city_science
{
    public string name;
    public int level_max;
}
