/// <summary>
/// A row of the wow_season_desc table: one of the season's texts.
/// </summary>
public class wow_season_desc
{
    public string desc;
}
