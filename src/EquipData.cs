using System.Collections;
using LitJson;

/// <summary>
/// The equipment worn by each hero class (1..5): which item is in each slot, the set bonus, and
/// the badges for slots that better gear in the bag could fill.
/// </summary>
public class EquipData : BaseData
{
    public bool Init;
    //职业 -> List
    public Hashtable teamList = new Hashtable();
    //职业 -> Hashtable(部位 -> 更好装备的件数)，用时才算
    private readonly Hashtable tipList = new Hashtable();
    private int _cpi;

    /// <summary>
    /// One class's equipment: the item id in each slot (0 for none) and the set bonus id.
    /// </summary>
    public class List
    {
        public int bonus;
        public JsonData equip;
    }

    /// <summary>
    /// The power of the class whose gear changed last; bound labels follow it.
    /// </summary>
    public int cpi
    {
        get { return _cpi; }
        set { _cpi = value; notify("cpi", value); }
    }

    /// <summary>
    /// Reads {team: {class: {bonus, equip: {slot: item id}}}, equips: [item...]}.
    /// </summary>
    public void initData(JsonData data)
    {
        teamList.Clear();
        JsonData team = data["team"];
        foreach (string key in team.Keys)
        {
            List info = new List();
            fill(info, team[key]);
            teamList[int.Parse(key)] = info;
        }
        DataManager.Instance.bag.initEquips(data["equips"]);
    }

    public void init()
    {
        tipList.Clear();
        Init = true;
    }

    public ItemInfo getEquipOn(string pos, int type)
    {
        List team = (List)teamList[type];
        if (team == null || team.equip == null || !team.equip.ContainsKey(pos))
        {
            return null;
        }
        return DataManager.Instance.bag.getEquip((int)team.equip[pos]);
    }

    /// <summary>
    /// Puts the item in the slot (null takes the slot's item off) and updates the class's power.
    /// </summary>
    public void setEquipOn(string pos, int type, ItemInfo info)
    {
        List team = (List)teamList[type];
        if (team == null)
        {
            team = new List();
            teamList[type] = team;
        }
        if (team.equip == null)
        {
            team.equip = new JsonData();
        }
        team.equip[pos] = info == null ? 0 : info.id;
        tipList.Remove(type);
        cpi = getCpiInfo(type);
    }

    /// <summary>
    /// 0 when no class wears the item, 1 when another class does, 2 when this class does.
    /// </summary>
    public int isEquip(int id, int type)
    {
        int state = 0;
        foreach (DictionaryEntry entry in teamList)
        {
            JsonData equip = ((List)entry.Value).equip;
            if (equip == null)
            {
                continue;
            }
            foreach (string pos in equip.Keys)
            {
                if ((int)equip[pos] == id)
                {
                    state = (int)entry.Key == type ? 2 : 1;
                }
            }
        }
        return state;
    }

    private ArrayList getEquipList(int type)
    {
        ArrayList list = new ArrayList();
        foreach (equip_index index in Cache.getEquipIndexList(type))
        {
            ItemInfo info = getEquipOn(index.equip_type, type);
            if (info != null)
            {
                list.Add(info);
            }
        }
        return list;
    }

    /// <summary>
    /// The power of the class's worn gear.
    /// </summary>
    public int getCpiInfo(int type)
    {
        int sum = 0;
        foreach (ItemInfo info in getEquipList(type))
        {
            sum += info.cpi;
        }
        return sum;
    }

    /// <summary>
    /// The stats the class's worn gear adds, major and minor props together.
    /// </summary>
    public ItemInfo.Major getEffectInfo(int type)
    {
        ItemInfo.Major major = new ItemInfo.Major();
        foreach (ItemInfo info in getEquipList(type))
        {
            major.add(info.getMajorProps());
            major.add(info.getMinorProps());
        }
        return major;
    }

    /// <summary>
    /// The class's slots that unworn gear in the bag would raise, with how many such items each.
    /// </summary>
    public Hashtable checkEuipTip(int type)
    {
        Hashtable tips = (Hashtable)tipList[type];
        if (tips != null)
        {
            return tips;
        }
        tips = new Hashtable();
        foreach (equip_index index in Cache.getEquipIndexList(type))
        {
            ItemInfo worn = getEquipOn(index.equip_type, type);
            int count = 0;
            foreach (ItemInfo info in DataManager.Instance.bag.getAllEquipByType(index.equip_type))
            {
                if (isEquip(info.id, type) == 0 && info.cpi > (worn == null ? 0 : worn.cpi))
                {
                    count++;
                }
            }
            if (count > 0)
            {
                tips[index.equip_type] = count;
            }
        }
        tipList[type] = tips;
        return tips;
    }

    /// <summary>
    /// Drops the class's badges, so the next check counts them again from the gear now held.
    /// </summary>
    public void clearEquipTip(int type)
    {
        tipList.Remove(type);
    }
}
