using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world map: a floor for each tile that has been drawn, and the war info shown over it.
/// </summary>
public class WorldWarMap : BaseMonoBehaviour
{
    public GameObject floorObject;
    public GameObject warInfo;

    //"x|y" -> WorldWarFloor
    private Dictionary<string, WorldWarFloor> floorList = new Dictionary<string, WorldWarFloor>();

    //屏幕中央的地块
    public WorldWarData.Pos center = new WorldWarData.Pos();

    /// <summary>
    /// Centres the map on the tile at x, y.
    /// </summary>
    public void moveTo(int x, int y)
    {
        center.x = x;
        center.y = y;
    }

    /// <summary>
    /// The floor of the tile at x, y, made the first time it is asked for.
    /// </summary>
    public WorldWarFloor getFloorTran(int x, int y)
    {
        string key = x + "|" + y;
        WorldWarFloor floor;
        if (!floorList.TryGetValue(key, out floor))
        {
            GameObject go = NGUITools.AddChild(gameObject, floorObject);
            go.name = key;
            floor = go.GetComponent<WorldWarFloor>();
            floorList[key] = floor;
        }
        return floor;
    }

    /// <summary>
    /// Puts a marker on the floor of each city, building and fortress of the state, and of each
    /// marching army.
    /// </summary>
    public void showTiles()
    {
        foreach (WorldWarData.MapTileInfo info in Data.worldWar.tileList)
        {
            WorldWarFloor floor = getFloorTran(info.tile.x, info.tile.y);
            floor.tileInfo = info.tile;
            floor.resType = info.res;
            if (info.tile.type == 7)
            {
                floor.city.showFortress(info.tile.name, info.level);
            }
            else if (info.pos != null)
            {
                floor.show(info.pos);
            }
        }
        foreach (WorldWarData.moveInfo move in Data.worldWar.moveList)
        {
            getFloorTran(move.x, move.y).city.show(move);
        }
    }

    public void hideWarInfo()
    {
        warInfo.SetActive(false);
    }
}
