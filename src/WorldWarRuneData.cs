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

    #region 符文

    //RuneInfo
    public ArrayList runeList = new ArrayList();

    //图标在底图上的位置，按形状
    private static readonly UnityEngine.Vector3[] iconPos = { UnityEngine.Vector3.zero, new UnityEngine.Vector3(0, -6, 0), UnityEngine.Vector3.zero, new UnityEngine.Vector3(0, 4, 0) };

    /// <summary>
    /// One rune: its row in wow_rune_info (sysid), enchantments, upgrade level and the hero that
    /// wears it (0 for none).
    /// </summary>
    public class RuneInfo
    {
        public int id;
        public string sysid;
        public int enchant;
        public int upgrade;
        public int heroid;
        //分解界面里是否选中
        public bool decSelect;
    }

    /// <summary>
    /// The player's runes: {list: [RuneInfo]}.
    /// </summary>
    public void initRuneList(JsonData data)
    {
        runeList = new ArrayList(json2list<RuneInfo>(data, "list"));
    }

    /// <summary>
    /// Drops the runes broken down, ids as the breakdown names them ("12,40").
    /// </summary>
    public void removeRunes(string ids)
    {
        foreach (string id in StringUtil.Split(ids, ","))
        {
            foreach (RuneInfo info in runeList)
            {
                if (info.id.ToString() == id)
                {
                    runeList.Remove(info);
                    break;
                }
            }
        }
    }

    public UnityEngine.Vector3 GetIconLocalPos(int shape)
    {
        return shape >= 0 && shape < iconPos.Length ? iconPos[shape] : UnityEngine.Vector3.zero;
    }

    /// <summary>
    /// How many other unworn runes of the same kind could be spent on this one.
    /// </summary>
    public int GetRuneCanUseCount(string sysid, int id)
    {
        int count = 0;
        foreach (RuneInfo info in runeList)
        {
            if (info.sysid == sysid && info.id != id && info.heroid == 0)
            {
                count++;
            }
        }
        return count;
    }

    #endregion
}
