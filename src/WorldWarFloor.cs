/// <summary>
/// One tile of the world map: what stands on it and its marker.
/// </summary>
public class WorldWarFloor : BaseMonoBehaviour
{
    public WorldWarData.PosInfo posInfo;
    public WorldCity city;

    public void show(WorldWarData.PosInfo info)
    {
        posInfo = info;
        city.show(info);
    }
}
