/// <summary>
/// A row of the wow_city_map table: a city of the world-war map by id.
/// </summary>
public class wow_city_map
{
    public string name;
}
