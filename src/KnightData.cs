public class KnightData : BaseData
{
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
