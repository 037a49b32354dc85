/// <summary>
/// Building a fortress on a held resource tile.
/// </summary>
public class Wow3FortressPanel : BaseMonoBehaviour
{
    public WorldWarData.TileInfo tileInfo;

    public void show(WorldWarData.TileInfo info, bool build, wow_personal_building_info resInfo)
    {
        tileInfo = info;
        gameObject.SetActive(true);
    }
}
