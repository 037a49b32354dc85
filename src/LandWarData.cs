using LitJson;

/// <summary>
/// The land war.
/// </summary>
public class LandWarData : BaseData
{
    //1跨服赛区
    public int zone;

    /// <summary>
    /// Reads the land war state that a reply carries (zone).
    /// </summary>
    public void initInfo(JsonData data)
    {
        fill(this, data);
    }
}
