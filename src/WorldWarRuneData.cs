using System.Collections;
using LitJson;

public class WorldWarRuneData : BaseData
{
    #region 工坊

    //WorkShopInfo
    public ArrayList workShopList = new ArrayList();

    //打造中的符文槽，done 1 已完成
    public class WorkShopInfo
    {
        public int slot;
        public int type;
        public int done;
        public int expire;
    }

    /// <summary>
    /// The busy slots of the workshop: {max, list: [WorkShopInfo]}.
    /// </summary>
    public void InitWorkShop(JsonData data)
    {
        workShopList = new ArrayList(json2list<WorkShopInfo>(data, "list"));
    }

    #endregion
}
