/// <summary>
/// A row of the wow_city_map table: a city on the world map, keyed by its id.
/// </summary>
public class wow_city_map
{
    public string name;
    //1为水平翻转
    public int horizontal;
}
