using System.Collections.Generic;
using LitJson;

/// <summary>
/// The king war: the bracket of a land (type 1) or of the emperor (type 2), its events and cards,
/// the sign-up areas and the ranking rewards, read from the KingWar replies.
/// </summary>
public class KingWarData : BaseData
{
    //参赛者
    public class RaceMemberInfo
    {
        public string uid;
        //被加成、被削弱次数
        public int good;
        public int bad;
        public string role_name;
        public int quality;
        public string mod;
        public string server;
        public string union_short;
        //1已淘汰
        public int died;
    }

    //事件
    public class RaceEventInfo
    {
        public int id;
        public int cid;
    }

    //一场对决
    public class RaceRaceInfo
    {
        public string combatid;
        //胜者，未打时为空
        public string uid;
        //0上方胜 1下方胜
        public int winner;
    }

    //一个赛区的对阵
    public class RaceInfo
    {
        public List<int> cardList = new List<int>();
        public List<RaceMemberInfo> memberList = new List<RaceMemberInfo>();
        public List<RaceEventInfo> eventList = new List<RaceEventInfo>();
        public List<RaceRaceInfo> raceList1 = new List<RaceRaceInfo>();
        public List<RaceRaceInfo> raceList2 = new List<RaceRaceInfo>();
        public List<RaceRaceInfo> raceList3 = new List<RaceRaceInfo>();
        public List<RaceRaceInfo> raceList4 = new List<RaceRaceInfo>();
        //已进行到第几轮
        public int step;
        //0不可点赞 1可点赞 2已点赞
        public int agree;
        public int areaid;
        public int star;
        public string name;
    }

    //可报名的赛区
    public class AreaInfo
    {
        public int areaid;
        public string name;
    }

    public class AreaList
    {
        public List<AreaInfo> areaInfoList = new List<AreaInfo>();
    }

    //事件详情
    public class EventDetail
    {
        public int id;
        public int cid;
        public string res;
        //1已领取
        public int fetch;
    }

    public RaceInfo race = new RaceInfo();
    //排名奖励，按类型 "1" "2" 给出，未取时为空
    public JsonData landres;
    public EventDetail eventDetail;
    public AreaList area = new AreaList();
    //皇帝战届数
    public int round;
    public int apply_end_time;
    //1已报名
    public int check;

    /// <summary>
    /// Reads a bracket: its step, land and like state, the hand ("cards"), the contestants
    /// ("members"), the events and the rounds ("race1" to "race4"), and the emperor war's round.
    /// </summary>
    public void initRaceInfo(JsonData data)
    {
        race = new RaceInfo();
        fill(race, data);
        race.cardList = json2list<int>(data, "cards");
        race.memberList = json2list<RaceMemberInfo>(data, "members");
        race.eventList = json2list<RaceEventInfo>(data, "events");
        race.raceList1 = json2list<RaceRaceInfo>(data, "race1");
        race.raceList2 = json2list<RaceRaceInfo>(data, "race2");
        race.raceList3 = json2list<RaceRaceInfo>(data, "race3");
        race.raceList4 = json2list<RaceRaceInfo>(data, "race4");
        if (data.ContainsKey("round"))
        {
            round = (int)data["round"];
        }
    }

    /// <summary>
    /// Reads the sign-up state: the areas open for sign-up ("areas"), when sign-up closes
    /// (apply_end_time) and whether the guild has signed up (check).
    /// </summary>
    public void initInfo(JsonData data)
    {
        fill(this, data);
        area.areaInfoList = json2list<AreaInfo>(data, "areas");
    }

    public void initLandRes(JsonData data)
    {
        landres = data;
    }

    public void initEventDetail(JsonData data)
    {
        eventDetail = json2info<EventDetail>(data);
    }

    /// <summary>
    /// The colour tag of a land of that many stars, in the colours of the item qualities.
    /// </summary>
    public string getColorByStar(int star)
    {
        return "[" + ItemConstants.getColor(star) + "]";
    }
}
