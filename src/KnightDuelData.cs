using System.Collections.Generic;
using LitJson;

/// <summary>
/// The guild tournament (UnionRace): the bracket's four rounds, the champion, the guild's lineup
/// and the tournament's state, read from the UnionRace replies.
/// </summary>
public class KnightDuelData : BaseData
{
    //一场对决
    public class RaceInfo
    {
        public string combatid;
        //1已结束
        public int done;
        //0左边胜 1右边胜
        public int win;
        public string left;
        public string right;
        //1左边是本公会 2右边是本公会
        public int self;
    }

    //出战成员
    public class MemberInfo
    {
        public string uid;
        //阵位 1~15
        public int pos;
        public string name;
        public int quality;
        public int weapon_type;
    }

    //0报名中 1比赛中 2已结束
    public int state;
    //上届冠军
    public string last;
    public int next_time;
    //1有奖励可领
    public int reward;
    //1可点赞 2已点赞
    public int agree;
    //本届冠军，未决出时为空
    public string race5 = string.Empty;

    public List<RaceInfo> race1List = new List<RaceInfo>();
    public List<RaceInfo> race2List = new List<RaceInfo>();
    public List<RaceInfo> race3List = new List<RaceInfo>();
    public List<RaceInfo> race4List = new List<RaceInfo>();
    public List<MemberInfo> memberList = new List<MemberInfo>();

    private JsonData info;

    /// <summary>
    /// Keeps the tournament's reply and reads its state.
    /// </summary>
    public void initData(JsonData data)
    {
        info = data;
        fill(this, data);
    }

    /// <summary>
    /// Reads the rounds ("race1" to "race4") and the lineup ("members") of the kept reply.
    /// </summary>
    public void initInfo()
    {
        race1List = json2list<RaceInfo>(info, "race1");
        race2List = json2list<RaceInfo>(info, "race2");
        race3List = json2list<RaceInfo>(info, "race3");
        race4List = json2list<RaceInfo>(info, "race4");
        memberList = json2list<MemberInfo>(info, "members");
    }
}
