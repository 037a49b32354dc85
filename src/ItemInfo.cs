/*
 * Describes one owned or rewarded item. Its table row is looked up by sysid each time baseInfo is
 * read, and createItemInfoByBaseId copies the table quality when that row exists. The major and
 * minor props are JSON objects turned into name-to-int tables. Major adds such tables into its
 * eight stat fields by matching names through reflection.
 */
using System.Collections;
using LitJson;

/// <summary>
/// An item and its count; sysid is its key in the item_info table.
/// </summary>
public class ItemInfo
{
    //道具类型：英雄卡
    public const int TypeHero = 2;

    public int id;
    public string sysid;
    public int num;
    public int level;
    public int quality;
    public int cpi;
    public int equip_type;

    public item_info baseInfo
    {
        get { return CacheData.Instance.ItemList[sysid]; }
    }

    public static ItemInfo createItemInfoByBaseId(string sysid, int num)
    {
        ItemInfo info = new ItemInfo();
        info.sysid = sysid;
        info.num = num;
        item_info baseInfo = info.baseInfo;
        if (baseInfo != null)
        {
            info.quality = baseInfo.quality;
        }
        return info;
    }

    //装备的主属性和副属性：{属性: 数值}
    public JsonData major;
    public JsonData minor;

    public Hashtable getMajorProps()
    {
        return props(major);
    }

    public Hashtable getMinorProps()
    {
        return props(minor);
    }

    private static Hashtable props(JsonData data)
    {
        Hashtable hash = new Hashtable();
        if (data != null)
        {
            foreach (string key in data.Keys)
            {
                // Each value must be a JSON integer for this cast.
                hash[key] = (int)data[key];
            }
        }
        return hash;
    }

    /// <summary>
    /// The eight stats that equipment adds, named as in the props.
    /// </summary>
    public class Major
    {
        public int hp;
        public int atk;
        public int def;
        public int speed;
        public int hit;
        public int dodge;
        public int crit;
        public int tenacity;

        public void add(Hashtable props)
        {
            foreach (DictionaryEntry prop in props)
            {
                System.Reflection.FieldInfo field = typeof(Major).GetField((string)prop.Key);
                // Prop names with no matching field are skipped. Values add up, so hp 50 followed
                // by hp 20 leaves hp at 70.
                if (field != null)
                {
                    field.SetValue(this, (int)field.GetValue(this) + (int)prop.Value);
                }
            }
        }
    }
}
