/*
 * Holds the client's copy of world-war state. Each init or update method takes one server reply as
 * JsonData and replaces the matching field or list, using the BaseData helpers json2list,
 * json2info and fill. The nested classes give the shapes those replies take. Most replies create
 * fresh objects, so a panel that kept a reference to an old list keeps the old data. con, fort in
 * initFortTroopInfo, and troopAllInfo are instead handed to fill or have only their lists swapped.
 * Derived values such as the position counts and bookmark keys are rebuilt in the same call that
 * loads their source.
 */
using System.Collections;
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

    #region 王城

    //军团 troopList，武将 heroList（heroid -> NewTroopHeroInfo）
    public NewTroopMain troop = new NewTroopMain();
    //当前军团的征召信息
    public ConscriptInfo con = new ConscriptInfo();
    //征召返回
    public ConscriptBack conBack = new ConscriptBack();
    //科技 id -> ScienceInfo
    public Dictionary<int, ScienceInfo> scienceList = new Dictionary<int, ScienceInfo>();
    //自己的要塞
    public FortInfo fort = new FortInfo();
    //所看要塞的驻军
    public FortTroopInfo fortTroop;
    //所在的城
    public int city;
    /// <summary>
    /// Starts as an empty string rather than null, so it can be compared or measured before any
    /// reply.
    /// </summary>
    public string alliance_id = string.Empty;
    //所看联盟，pos 是自己在其中的职位
    public AllianceInfo allianceInfo = new AllianceInfo();
    //各职位已有人数
    public int position1;
    /// <summary>
    /// Filled by countPositions: position2 counts Preparation members and position3 counts Elite
    /// members.
    /// </summary>
    public int position2;
    public int position3;
    /// <summary>
    /// Replaced by initAllianceInfo. Code that edits it directly must call countPositions again to
    /// keep the counts in step.
    /// </summary>
    public List<AllianceMemberInfo> memberList = new List<AllianceMemberInfo>();
    public List<AllianceApplyInfo> allianceApplyList = new List<AllianceApplyInfo>();
    public List<AllianceCityInfo> allianceCityList = new List<AllianceCityInfo>();
    public List<AllianceCheckInfo> allianceList = new List<AllianceCheckInfo>();
    public List<PlayerRankInfo> playerRankList = new List<PlayerRankInfo>();
    public List<AllianceRankInfo> allianceRankList = new List<AllianceRankInfo>();
    public List<ReportInfo> reportList = new List<ReportInfo>();
    /// <summary>
    /// Stays null until initReportDetail runs.
    /// </summary>
    public ReportDetail reDetail;
    public List<CityRankInfo> cityRankList = new List<CityRankInfo>();
    public List<FInfoActionInfo> fInfoactionList = new List<FInfoActionInfo>();
    public LoginInfo _loginInfo = new LoginInfo();
    public List<LoginRewardInfo> loginRewardInfoList = new List<LoginRewardInfo>();
    //第四类目标是否开放
    public int target_open;
    //有新内容的目标类型
    public List<int> tipsList = new List<int>();
    //登录奖励在 tipsList 里的类型
    public int loginTip;

    //0空闲，1征召中，2就绪，3出征，4驻守
    public class NewTroopInfo
    {
        public int id;
        public int state;
        public int place;
        public int leader;
        public int speed;
        public int power;
        public int num;
        public int max;
        public int posmax;
    }

    public class NewTroopHeroInfo
    {
        /// <summary>
        /// The key under which the hero is stored in the heroList tables.
        /// </summary>
        public int heroid;
        public int troopid;
        //在军团中的位置，0 不在军团
        public int pos;
        public int num;
        public int max;
        //征召中的士兵数
        public int conscript;
        public int expire;
        public int level;

        /// <summary>
        /// Looked up through DataManager on every read rather than stored.
        /// </summary>
        public HeroInfo hInfo
        {
            get { return DataManager.Instance.hero.getHeroInfo(heroid); }
        }
    }

    public class NewTroopMain
    {
        public List<NewTroopInfo> troopList = new List<NewTroopInfo>();
        /// <summary>
        /// Keyed by boxed int heroid. Lookups must pass an int, because a Hashtable treats a long
        /// or a string of the same number as a different key.
        /// </summary>
        public Hashtable heroList = new Hashtable();
        //征召时间减少的百分比
        public int bonus;
    }

    public class ConscriptInfo
    {
        public int troopid;
        //预备兵
        public int rnum;
        public int rmax;
        public int rexpire;
    }

    public class ConscriptDetail
    {
        public int heroid;
        public int num;
        public int expire;
        public int conscript;
    }

    /// <summary>
    /// Extends ConscriptInfo, so the fields rnum, rmax and rexpire come with it, and reserve and
    /// the per-hero list are added on top.
    /// </summary>
    public class ConscriptBack : ConscriptInfo
    {
        public int reserve;
        public List<ConscriptDetail> conList = new List<ConscriptDetail>();
    }

    public class ScienceInfo
    {
        public int id;
        public int level;
        //升级完成的时间，0 不在升级
        public int expire;
    }

    public class FortInfo
    {
        public int x;
        public int y;
        public int level;
    }

    //要塞驻军
    public class FortTroopInfo
    {
        public int id;
        public int num;
        public int max;
        /// <summary>
        /// Keyed by heroid like NewTroopMain.heroList, and filled by initFortTroopInfo.
        /// </summary>
        public Hashtable heroList = new Hashtable();
    }

    public class PlayerRankInfo
    {
        public string uid;
        public string role_name;
        public string mod;
        public int level;
        public int power;
        public int field_num;
        public int fortress_num;
        public int city;
        public int rank;
    }

    public class AllianceRankInfo
    {
        public string id;
        public string name;
        public int rank;
        public int level;
        public int num;
        public int city;
        public int power;
    }

    /// <summary>
    /// Shared by both sides of a report; ReportTroop adds the troop's details for the full report.
    /// </summary>
    public class ReportBase
    {
        public string id;
        public string name;
        public string alliance;
        public string mod;
        public string leader;
        public int quality;
        public int total;
    }

    public class ReportInfo
    {
        public int id;
        public int type;
        public int grab;
        //0 攻方胜 1 守方胜 2 平局
        public int win;
        public int time;
        public int count;
        public int tileid;
        public int x;
        public int y;
        /// <summary>
        /// A summary of each side; initReportDetail gives the full ReportTroop form.
        /// </summary>
        public ReportBase attack;
        public ReportBase defend;
    }

    public class ReportHero
    {
        public string mod;
        public int wounded;
        public int alive;
        public int num;
        public int level;
    }

    public class ReportTroop : ReportBase
    {
        public int weapon_type;
        public int alive;
        public List<ReportHero> heroList = new List<ReportHero>();
    }

    public class ReportDetail
    {
        public int id;
        public int win;
        public ReportTroop attack;
        public ReportTroop defend;
    }

    public class AllianceInfo
    {
        public string id;
        public string name;
        public int level;
        public int num;
        public int max;
        public int pos;
    }

    public class AllianceCityInfo
    {
        public string name;
        public string country;
        public int x;
        public int y;
        public int level;
        //1-4
        public int type;
    }

    public class AllianceCheckInfo
    {
        public string id;
        public string name;
        public string level;
        public int num;
        public int max;
        //1 已申请
        public int apply;
        public int city;
    }

    public class AllianceApplyInfo
    {
        public string uid;
        public string role_name;
    }

    //联盟职位，1 盟主；逍遥是没有职位的成员
    public enum Wow3UnionMemberGroup
    {
        /// <summary>
        /// The values match AllianceMemberInfo.pos, which countPositions compares against.
        /// </summary>
        General = 2,
        Carefree = 3,
        Elite = 4,
        Preparation = 5
    }

    public class CityRankInfo
    {
        public int rank;
        public string name;
        public int score;
    }

    /// <summary>
    /// Has the same fields as CityRankInfo; the subclass only keeps its list typed separately.
    /// </summary>
    public class FInfoActionInfo : CityRankInfo
    {
    }

    public class LoginInfo
    {
        public int open;
        public string end_time;
    }

    //每日登录奖励，state 0 未到 1 可领 2 已领
    public class LoginRewardInfo
    {
        public int id;
        public string reward;
        public int state;
    }

    /// <summary>
    /// The troops and their heroes: {bonus, troop: [NewTroopInfo], hero: [NewTroopHeroInfo]}.
    /// </summary>
    public void initNewTroopMain(JsonData data)
    {
        // A new NewTroopMain replaces the old one, so heroes missing from this reply disappear
        // instead of lingering.
        troop = new NewTroopMain();
        // The explicit cast needs bonus to be a JSON integer, and LitJson throws otherwise.
        troop.bonus = (int)data["bonus"];
        troop.troopList = json2list<NewTroopInfo>(data, "troop");
        foreach (NewTroopHeroInfo hero in json2list<NewTroopHeroInfo>(data, "hero"))
        {
            // A repeated heroid overwrites the earlier entry, so the last one in the array wins.
            troop.heroList[hero.heroid] = hero;
        }
    }

    /// <summary>
    /// One's own fortress: {id, uid, x, y, level, num, max, hero: [NewTroopHeroInfo]}.
    /// </summary>
    public void initFortTroopInfo(JsonData data)
    {
        // The same reply feeds both the existing fort and a new fortTroop, whose hero table is
        // then built from the hero array.
        fill(fort, data);
        fortTroop = new FortTroopInfo();
        fill(fortTroop, data);
        foreach (NewTroopHeroInfo hero in json2list<NewTroopHeroInfo>(data, "hero"))
        {
            fortTroop.heroList[hero.heroid] = hero;
        }
    }

    public void initConscriptInfo(JsonData data)
    {
        // fill is given the existing con rather than a new object, so con keeps its identity.
        fill(con, data);
    }

    /// <summary>
    /// {reserve, rnum, rmax, rexpire, list: [ConscriptDetail]}
    /// </summary>
    public void initConscriptBack(JsonData data)
    {
        conBack = new ConscriptBack();
        fill(conBack, data);
        // The per-hero list is read separately from the scalar fields.
        conBack.conList = json2list<ConscriptDetail>(data, "list");
    }

    public void initScienceList(JsonData data)
    {
        // Rebuilt from scratch, so sciences missing from the reply drop out; for a duplicate id
        // the last entry wins.
        scienceList = new Dictionary<int, ScienceInfo>();
        foreach (ScienceInfo info in json2list<ScienceInfo>(data, "list"))
        {
            scienceList[info.id] = info;
        }
    }

    public void initPlayerRankList(JsonData data)
    {
        // Each ranking or list reply replaces its list whole, and the list setters below do the
        // same.
        playerRankList = json2list<PlayerRankInfo>(data, "list");
    }

    public void initAllianceRankList(JsonData data)
    {
        allianceRankList = json2list<AllianceRankInfo>(data, "list");
    }

    public void initReportInfo(JsonData data)
    {
        reportList = json2list<ReportInfo>(data, "list");
    }

    public void initReportDetail(JsonData data)
    {
        // The whole reply is read as one ReportDetail, with attack and defend in their full
        // ReportTroop form.
        reDetail = json2info<ReportDetail>(data);
    }

    public void initAllianceCityList(JsonData data)
    {
        allianceCityList = json2list<AllianceCityInfo>(data, "list");
    }

    public void initAllianceList(JsonData data)
    {
        allianceList = json2list<AllianceCheckInfo>(data, "list");
    }

    /// <summary>
    /// An alliance: {info (with the viewer's pos), member: [AllianceMemberInfo], apply: [AllianceApplyInfo]}.
    /// </summary>
    public void initAllianceInfo(JsonData data)
    {
        // data must contain info, because the LitJson indexer throws KeyNotFoundException when it
        // is absent.
        allianceInfo = json2info<AllianceInfo>(data["info"]);
        memberList = json2list<AllianceMemberInfo>(data, "member");
        allianceApplyList = json2list<AllianceApplyInfo>(data, "apply");
        // Runs after memberList is replaced, so the counts describe the new members.
        countPositions();
    }

    /// <summary>
    /// Counts the members in each of the three ranks with room for few.
    /// </summary>
    public void countPositions()
    {
        // Example: members with pos 1, 2, 2, 3, 4 and 5 give position1 = 2, position2 = 1 and
        // position3 = 1; pos 1 and 3 are not counted.
        position1 = memberList.FindAll(m => m.pos == (int)Wow3UnionMemberGroup.General).Count;
        position2 = memberList.FindAll(m => m.pos == (int)Wow3UnionMemberGroup.Preparation).Count;
        position3 = memberList.FindAll(m => m.pos == (int)Wow3UnionMemberGroup.Elite).Count;
    }

    public int scienceLevel(int id)
    {
        ScienceInfo info;
        // An id missing from scienceList reads as level 0.
        return scienceList.TryGetValue(id, out info) ? info.level : 0;
    }

    public void initCityRnakList(JsonData data)
    {
        cityRankList = json2list<CityRankInfo>(data, "list");
    }

    public void initFInfoActionList(JsonData data)
    {
        fInfoactionList = json2list<FInfoActionInfo>(data, "list");
    }

    public void updateLoginRewardInfoList(JsonData data)
    {
        loginRewardInfoList = json2list<LoginRewardInfo>(data, "list");
    }

    public void deleteTipList(int type)
    {
        // Removes only the first matching entry and does nothing if the type isn't there.
        tipsList.Remove(type);
    }

    #endregion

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

    //出征部队 WarListInfo
    public List<WarListInfo> warList = new List<WarListInfo>();
    //联系人 GetContactInfo
    public List<GetContactInfo> contactList = new List<GetContactInfo>();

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
        /// <summary>
        /// Filled by initTileList from the city map cache when build isn't 0, and left null
        /// otherwise.
        /// </summary>
        public wow_city_map buildInfo;
        public CityInfo city;
        //"状态-时间"
        public string showCD;
        public int build;
    }

    //行军中的部队
    public class moveInfo
    {
        public int x;
        public int y;
        public string role_name;
    }

    //地图上画出的一格：地块、地形（wow_personal_building_info）、要塞等级和显示信息（build 是 wow_city_map）
    public class MapTileInfo
    {
        /// <summary>
        /// Created with the object and then filled from the same JSON item by initTileList.
        /// </summary>
        public TileInfo tile = new TileInfo();
        public int res;
        public int level;
        public PosInfo pos;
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

    /// <summary>
    /// initWorldWarInfo swaps only its three lists; cureInfo, recruitInfo, vacationInfo and shield
    /// keep whatever they held.
    /// </summary>
    public TroopAllInfo troopAllInfo = new TroopAllInfo();
    //"x|y" -> MarkInfo
    public Dictionary<string, MarkInfo> markList = new Dictionary<string, MarkInfo>();
    public Pos mainCityPos = new Pos();
    public List<MapTileInfo> tileList = new List<MapTileInfo>();
    public List<moveInfo> moveList = new List<moveInfo>();
    //世界战道具 ItemInfo
    public List<ItemInfo> itemList = new List<ItemInfo>();

    /// <summary>
    /// The world-war state: {city, fort, main_city, mark, troop: {available, wound, fight},
    /// war, target_open, login: {open, end_time}, login_reward, tips, login_tip, contact, tile, move}.
    /// </summary>
    public void initWorldWarInfo(JsonData data)
    {
        // The cast fields city, target_open and login_tip must be JSON integers, and the keys read
        // with the indexer must be present. Otherwise LitJson throws partway through, and the
        // fields read before that point have already been replaced.
        city = (int)data["city"];
        fort = json2info<FortInfo>(data["fort"]);
        mainCityPos = json2info<Pos>(data["main_city"]);
        initMarkList(data, "mark");
        // troop holds three arrays, and they replace the lists on the existing troopAllInfo.
        troopAllInfo.availableList = json2list<TroopInfo>(data["troop"], "available");
        troopAllInfo.woundList = json2list<TroopInfo>(data["troop"], "wound");
        troopAllInfo.fightList = json2list<TroopInfo>(data["troop"], "fight");
        warList = json2list<WarListInfo>(data, "war");
        target_open = (int)data["target_open"];
        _loginInfo = json2info<LoginInfo>(data["login"]);
        loginRewardInfoList = json2list<LoginRewardInfo>(data, "login_reward");
        // tipsList is replaced whole, which drops any local changes made through deleteTipList.
        tipsList = json2list<int>(data, "tips");
        loginTip = (int)data["login_tip"];
        contactList = json2list<GetContactInfo>(data, "contact");
        // Tiles go through initTileList so that their city map rows are resolved at load time.
        initTileList(data, "tile");
        moveList = json2list<moveInfo>(data, "move");
    }

    /// <summary>
    /// The bookmarks under key: [MarkInfo], keyed "x|y".
    /// </summary>
    public void initMarkList(JsonData data, string key)
    {
        markList = new Dictionary<string, MarkInfo>();
        foreach (MarkInfo info in json2list<MarkInfo>(data, key))
        {
            // Example: x = 120 and y = 45 give "120|45"; a second bookmark on the same spot
            // replaces the first.
            markList[info.x + "|" + info.y] = info;
        }
    }

    /// <summary>
    /// The tiles under key: each a TileInfo with res, level and pos (PosInfo).
    /// </summary>
    public void initTileList(JsonData data, string key)
    {
        tileList = new List<MapTileInfo>();
        // A reply without the key leaves an empty list instead of throwing.
        for (int i = 0; data.ContainsKey(key) && i < data[key].Count; i++)
        {
            JsonData item = data[key][i];
            MapTileInfo info = json2info<MapTileInfo>(item);
            // The tile's own fields sit at the item's top level beside res, level and pos, so the
            // same item is read twice: once into MapTileInfo and once into its tile.
            fill(info.tile, item);
            if (info.pos != null && info.pos.build != 0)
            {
                // A build of 0 leaves buildInfo null.
                info.pos.buildInfo = Cache.WowCityMapList[info.pos.build];
            }
            tileList.Add(info);
        }
    }

    /// <summary>
    /// Lists the items that have a world-war page, with the count the bag holds of each.
    /// </summary>
    public void initItemList()
    {
        // Counts are taken from the bag at call time, so they go stale after the bag changes until
        // this runs again.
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
