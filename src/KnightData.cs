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
        if (data.ContainsKey("list"))
        {
            foreach (JsonData row in data["list"])
            {
                MarryInfo info = new MarryInfo();
                fill(info, row);
                marryData.mList.Add(info);
            }
        }
        num = marryData.mList.Count;
    }

    #endregion
}
