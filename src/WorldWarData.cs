using System.Collections.Generic;
using LitJson;

/// <summary>
/// The world war: map, troops, alliance and city data read from the server's replies.
/// </summary>
public class WorldWarData : BaseData
{
    //联盟成员
    public class AllianceMemberInfo
    {
        public string uid;
        public string role_name;
        //1盟主 2副盟主 3成员
        public int pos;
        public int power;
        public int exploit;
        public int city;
        public int point;
        public int week_point;
        public int x;
        public int y;
        public string server;
        public string mod;
    }

    //联系人
    public class GetContactInfo
    {
        public string uid;
        public string role_name;
    }

    #region 世界战社交

    //一支出征部队
    public class WarListInfo
    {
        //带队英雄的pid
        public int leader;
        //行军状态，决定WorldWarTroopItem的图标
        public int state;
        //0表示还未放到地图上
        public int place;
    }

    #endregion

    #region 世界战地图

    //地块类型：玩家主城、小型自定义地形、小城市、大城市
    public const int TILE_CITY = 1;
    public const int TILE_BUILDING_SMALL = 2;
    public const int TILE_BUILDING_MIDDLE = 3;
    public const int TILE_BUILDING_LARGE = 4;

    //地图坐标
    public class Pos
    {
        public int x;
        public int y;
    }

    //地块信息
    public class TileInfo
    {
        public int x;
        public int y;
        //1据点 2资源 3城外 4-6联盟建筑 7要塞 8隘口
        public int type;
        //联盟建筑 wow_alliance_building_info
        public int id;
        //城市 wow_city_map
        public int city;
        public int fortress_id;
        public string uid;
        public string role_name;
        public string alliance_id;
        public string alliance;
        public string name;
        //首占联盟和首占玩家
        public string first_name;
        public string first_owner;
        //免战和守军复活的结束时间
        public int protect;
        public int revive_expire;
        public int grow;
        public int giveup;
        public int durable;
        public int durable_max;
        //守军强度
        public int step;
        public int total;
        //灭敌和攻城排行 [{uid, role_name, value}]
        public JsonData hurt_rank;
        public JsonData power_rank;
    }

    //玩家城市
    public class CityInfo
    {
        public string uname;
    }

    //地图上一格的显示信息
    public class PosInfo
    {
        //TILE_*
        public string type;
        public wow_city_map buildInfo;
        public CityInfo city;
        //"状态-时间"
        public string showCD;
    }

    //行军中的部队
    public class moveInfo
    {
        public string role_name;
    }

    //书签
    public class MarkInfo
    {
        public int x;
        public int y;
        public string name;
    }

    //士兵：等级和数量
    public class TroopInfo
    {
        public int id;
        public int num;
    }

    //治疗中：{等级: 数量}
    public class CureInfo
    {
        public Dictionary<string, int> list;
        public List<TroopInfo> cureList;
        public int expire;
    }

    //招募中
    public class RecruitInfo
    {
        public int expire;
    }

    //休假中：{等级: 数量}
    public class VacationInfo
    {
        public Dictionary<string, int> list;
        public List<TroopInfo> vacationList;
        public int expire;
    }

    //全部士兵
    public class TroopAllInfo
    {
        public List<TroopInfo> availableList = new List<TroopInfo>();
        public List<TroopInfo> woundList = new List<TroopInfo>();
        public List<TroopInfo> fightList = new List<TroopInfo>();
        public CureInfo cureInfo;
        public RecruitInfo recruitInfo;
        public VacationInfo vacationInfo;
        //保护罩 {expire}
        public JsonData shield;
    }

    public TroopAllInfo troopAllInfo = new TroopAllInfo();
    //"x|y" -> MarkInfo
    public Dictionary<string, MarkInfo> markList = new Dictionary<string, MarkInfo>();
    public Pos mainCityPos = new Pos();
    //世界战道具 ItemInfo
    public List<ItemInfo> itemList = new List<ItemInfo>();

    /// <summary>
    /// Lists the items that have a world-war page, with the count the bag holds of each.
    /// </summary>
    public void initItemList()
    {
        itemList = new List<ItemInfo>();
        foreach (item_info info in Cache.ItemList)
        {
            if (info.wow_item_page != 0)
            {
                itemList.Add(ItemInfo.createItemInfoByBaseId(info.sysid, DataManager.Instance.bag.getItemCount(info.sysid)));
            }
        }
    }

    #endregion
}
