using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The adventure: the map being explored and the furthest map opened, in the main table's maps
/// and areas.
/// </summary>
public class AdventureData : BaseData
{
    //已取得冒险信息
    public bool Init;
    //已开启的最远地图
    public int openid;
    //当前地图
    public int id;
    public main nowMain;

    /// <summary>
    /// The area's first map, which gives the area's level range.
    /// </summary>
    public main getAreaInfo(int areaId)
    {
        ArrayList list = getMapList(areaId);
        return list.Count > 0 ? (main)list[0] : null;
    }

    /// <summary>
    /// The maps of the area, in the order of their ids.
    /// </summary>
    public ArrayList getMapList(int areaId)
    {
        List<main> maps = new List<main>();
        foreach (main info in Cache.mainList)
        {
            if (info.area_id == areaId)
            {
                maps.Add(info);
            }
        }
        maps.Sort((a, b) => a.id.CompareTo(b.id));
        return new ArrayList(maps);
    }

    /// <summary>
    /// Takes the map being explored ("id") and the furthest one opened ("openid").
    /// </summary>
    public void changeCurrent(JsonData data)
    {
        fill(this, data);
        nowMain = Cache.mainList[id];
        Init = true;
    }
}
