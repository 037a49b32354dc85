/// <summary>
/// A row of the main table: an adventure map, keyed by its id, and the area it lies in.
/// </summary>
public class main
{
    public int id;
    public string name;
    public int area_id;
    //等级范围 "min,max"
    public string level_fit;
}
