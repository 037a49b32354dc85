using UnityEngine;

/// <summary>
/// One tile of the world map: what stands on it and its marker.
/// </summary>
public class WorldWarFloor : BaseMonoBehaviour
{
    public WorldWarData.PosInfo posInfo;
    public WorldCity city;
    public WorldWarData.TileInfo tileInfo;
    //地形 wow_personal_building_info
    public int resType;
    public WorldWarPanel panel;

    void Awake()
    {
        // A tap opens the tile menu with this floor's tile.
        UIEventListener.Get(gameObject).onClick = delegate (GameObject go)
        {
            panel.showMenu(new WorldWarData.Pos { x = tileInfo.x, y = tileInfo.y }, tileInfo, resType);
        };
    }

    public void show(WorldWarData.PosInfo info)
    {
        posInfo = info;
        city.show(info);
    }
}
