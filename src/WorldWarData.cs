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
}
