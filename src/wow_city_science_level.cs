/// <summary>
/// A row of the wow_city_science_level table: what a science level gives.
/// </summary>
public class wow_city_science_level
{
    public string type_value_2;
}
