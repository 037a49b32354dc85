using System.Collections.Generic;
using LitJson;

public class KnightData : BaseData
{
    #region 联姻

    //一条征婚：1是发帖人(uid)，2是对象(target)
    public class MarryInfo
    {
        public int id;
        //1征婚中(有target即已被求婚) 2已结婚
        public int state;
        public string uid;
        public string target;
        public string role_name1;
        public string role_name2;
        public string mod1;
        public string mod2;
        public int quality1;
        public int quality2;
        public int level1;
        public int level2;
        //公会职位 1-3有徽章 4无
        public int pos1;
        public int pos2;
        //1在线
        public int online1;
        public int online2;
    }

    public class MarryData
    {
        //自己的婚姻状态，0单身
        public int state;
        //配偶名
        public string spouse;
        //征婚名额
        public int max;
        //额外增加的名额
        public int num;
        public List<MarryInfo> mList = new List<MarryInfo>();
    }

    public MarryData marryData = new MarryData();
    //已用的征婚名额
    public int num;

    /// <summary>
    /// Reads the Union_marriage reply: {state, spouse, max, num, list: [MarryInfo]}.
    /// </summary>
    public void initMarryInfo(JsonData data)
    {
        marryData = new MarryData();
        fill(marryData, data);
        marryData.mList = json2list<MarryInfo>(data, "list");
        num = marryData.mList.Count;
    }

    #endregion

    #region 公会

    //公会成员
    public class MemberInfo
    {
        public string uid;
        public string mod;
        //1团长 2副团长 3军团骑士 4成员
        public int pos;
        public string role_name;
        public int quality;
        public int level;
        public int cpi;
        //1在线
        public int online;
        //最后在线时间
        public int time;
    }

    //公告
    public string notice = string.Empty;
    //聊天群
    public string group = string.Empty;
    //入会审核 1 2 3
    public int check;
    public System.Collections.Generic.List<MemberInfo> memberList = new System.Collections.Generic.List<MemberInfo>();

    /// <summary>
    /// Reads the guild's info (the Union_getinfo reply): its settings and its "members".
    /// </summary>
    public void initInfo(LitJson.JsonData data)
    {
        fill(this, data);
        memberList = json2list<MemberInfo>(data, "members");
    }

    #endregion
}
