using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// All the player's data, one object for each part of the game.
/// </summary>
public class DataManager : BaseData
{
    private static DataManager instance;

    public static DataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DataManager();
            }
            return instance;
        }
    }

    public RoleData role;
    public HeroData hero;
    public BagData bag;
    public EquipData equip;
    public ActivityData activity;
    public WorldWarData worldWar;
    public KingWarData kingwar;
    public KnightData knight;
    public KnightDuelData knightDuel;
    public WorldWarRuneData worldwarrune;
    public AdventureData adventure;
    public LandWarData landWar;
    public MysteryData mystery;

    //服务器列表 ServerInfo
    public ArrayList serverAllList;
    //玩家有角色的服务器 ServerInfo
    public ArrayList serverSelfList;

    private HashSet<DiamondsTip> diamondsTips;

    private DataManager()
    {
        clearAllData();
    }

    public void clearAllData()
    {
        role = new RoleData();
        hero = new HeroData();
        bag = new BagData();
        equip = new EquipData();
        activity = new ActivityData();
        worldWar = new WorldWarData();
        kingwar = new KingWarData();
        knight = new KnightData();
        knightDuel = new KnightDuelData();
        worldwarrune = new WorldWarRuneData();
        adventure = new AdventureData();
        landWar = new LandWarData();
        mystery = new MysteryData();
        serverAllList = new ArrayList();
        serverSelfList = new ArrayList();
        diamondsTips = new HashSet<DiamondsTip>();
    }

    /// <summary>
    /// Applies what a reply carries for the player: "role", the role's changed fields, and "bag",
    /// item counts by sysid.
    /// </summary>
    public void update(JsonData data)
    {
        if (data == null || !data.IsObject)
        {
            return;
        }
        if (data.ContainsKey("role"))
        {
            role.initData(data);
        }
        else if (data.ContainsKey("bag"))
        {
            bag.initData(data["bag"]);
        }
    }

    /// <summary>
    /// Whether the player asked not to confirm this gem purchase again.
    /// </summary>
    public bool checkDiamondsTip(DiamondsTip tip)
    {
        return diamondsTips.Contains(tip);
    }

    public void addDiamondsTip(DiamondsTip tip)
    {
        diamondsTips.Add(tip);
    }
}
