/// <summary>
/// The land war.
/// </summary>
public class LandWarData : BaseData
{
    //1跨服赛区
    public int zone;
}
