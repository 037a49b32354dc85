using LitJson;

/// <summary>
/// The player's role: account, resources, server clock and the event flags.
/// </summary>
public class RoleData : BaseData
{
    public string uid = string.Empty;
    public string role_name = string.Empty;
    public string mod = string.Empty;
    public int icon;
    public int cpi;
    public int fight_max;
    public bool isGm;
    public bool isSuper;

    public int server_id;
    public string server_name = string.Empty;
    //开服第几天
    public int server_day;
    public int server_time;
    //本地推算的服务器时间，每秒加一
    public int local_time;
    public int record_server_time;
    public int reg_time;

    public string alliance_id = string.Empty;
    public int union_pos;
    public int union_race;

    public int food;
    public int wood;
    public int iron;
    public int rock;
    public int hinotama;
    public int kinotama;
    public int mizunotama;

    //活动红点标记
    public int act_festival;
    public int act_goldsign;
    public int act_meal;
    public int act_neko;
    public int mgirl_type;
    public int share2;

    private long _coin;
    private int _gold;
    private int _ticket;
    private int _level;

    public long coin
    {
        get { return _coin; }
        set { _coin = value; notify("coin", value); }
    }

    public int gold
    {
        get { return _gold; }
        set { _gold = value; notify("gold", value); }
    }

    public int ticket
    {
        get { return _ticket; }
        set { _ticket = value; notify("ticket", value); }
    }

    //等级变了才通知，新手引导按等级触发
    public int level
    {
        get { return _level; }
        set
        {
            if (_level != value)
            {
                _level = value;
                notify("level", value);
            }
        }
    }

    /// <summary>
    /// Reads the role from the login reply's "role" object, and the items it carries in "bag".
    /// </summary>
    public void initData(JsonData data)
    {
        fill(this, data["role"]);
        if (data.ContainsKey("bag"))
        {
            DataManager.Instance.bag.initData(data["bag"]);
        }
    }

    /// <summary>
    /// Starts the local clock from the server's time.
    /// </summary>
    public void init()
    {
        local_time = server_time;
    }
}
