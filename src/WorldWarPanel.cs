using LitJson;
using UnityEngine;

/// <summary>
/// The world-war screen: the map and its menu, and the panels opened from them.
/// </summary>
public class WorldWarPanel : BaseMonoBehaviour
{
    public WorldWarMap map;
    public WorldWarMapMenu mapMenu;
    public WorldWarUpPanel resPanel;
    public Wow3MainUpPanel upPanel;
    public Wow3FortressPanel fortressPanel;
    public WorldWarMarkScrollView markScrollView;
    public WorldWarTroopScrollView troopScrollView;
    public Wow3UnFirenScrollView friendScrollView;

    private WorldWarCastlePanel castlePanel;
    private WorldWarOtherPanel otherPanel;
    private WorldWarOwnPanel ownPanel;
    private WorldWarRemovePanel removePanel;
    private WorldWarCurePanel curePanel;
    private WorldWarRecruitPanel recruitPanel;
    private WorldWarRestPanel restPanel;
    private WorldWarShieldPanel shieldPanel;
    private WorldWarMarchPanel marchPanel;
    private Wow3FortDetailPanel fortDetailPanel;

    protected override void Awake()
    {
        mapMenu.map = map;
        mapMenu.upPanel = upPanel;
        mapMenu.fortressPanel = fortressPanel;
        mapMenu.hideMenu();
        fortressPanel.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_getinfo, OnInfo);
            Socket.addCallBack(CMD.WorldWar_mark, OnMark);
            Socket.addCallBack(CMD.WorldWar_fortressInfo, OnFortressInfo);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_getinfo, OnInfo);
            Socket.removeCallBack(CMD.WorldWar_mark, OnMark);
            Socket.removeCallBack(CMD.WorldWar_fortressInfo, OnFortressInfo);
        }
    }

    /// <summary>
    /// Opens the screen and asks for its state.
    /// </summary>
    public void show()
    {
        gameObject.SetActive(true);
        resPanel.show();
        showTroopList();
        showFriendList();
        Socket.Send(CMD.WorldWar_getinfo);
    }

    private void OnInfo(JsonData msg)
    {
        Data.worldWar.initWorldWarInfo(msg["data"]);
        map.showTiles();
        checkTargetTips();
        showTroopList();
        showFriendList();
        showMarkList();
    }

    /// <summary>
    /// The mark reply holds the bookmarks as they are now.
    /// </summary>
    private void OnMark(JsonData msg)
    {
        Data.worldWar.initMarkList(msg["data"], "list");
        showMarkList();
    }

    /// <summary>
    /// One's own fortress opens its garrison.
    /// </summary>
    private void OnFortressInfo(JsonData msg)
    {
        if ((string)msg["data"]["uid"] != Data.role.uid)
        {
            return;
        }
        Data.worldWar.initFortTroopInfo(msg["data"]);
        loadPanel(ref fortDetailPanel)._info = Data.worldWar.fortTroop;
        fortDetailPanel.showPanel();
    }

    /// <summary>
    /// Opens the screen on the tile at x, y.
    /// </summary>
    public void showPos(int x, int y)
    {
        show();
        map.moveTo(x, y);
    }

    /// <summary>
    /// A tap on a tile.
    /// </summary>
    public void showMenu(WorldWarData.Pos pos, WorldWarData.TileInfo info, int resType)
    {
        mapMenu.showMenu(pos, info, resType);
    }

    /// <summary>
    /// Lists the bookmarks.
    /// </summary>
    public void showMarkList()
    {
        markScrollView.removeItems();
        foreach (WorldWarData.MarkInfo info in Data.worldWar.markList.Values)
        {
            markScrollView.addItem(info);
        }
        markScrollView.Reposition();
    }

    /// <summary>
    /// Lists the marching troops.
    /// </summary>
    public void showTroopList()
    {
        troopScrollView.removeItems();
        foreach (WorldWarData.WarListInfo info in Data.worldWar.warList)
        {
            troopScrollView.addItem(info);
        }
        troopScrollView.Reposition();
    }

    /// <summary>
    /// Lists the contacts.
    /// </summary>
    public void showFriendList()
    {
        friendScrollView.removeItems();
        foreach (WorldWarData.GetContactInfo info in Data.worldWar.contactList)
        {
            friendScrollView.addItem(info);
        }
        friendScrollView.Reposition();
    }

    public void showCastlePanel(WorldWarData.TileInfo info)
    {
        loadPanel(ref castlePanel).show(info);
    }

    public void showOtherPanel(WorldWarData.TileInfo info)
    {
        loadPanel(ref otherPanel).show(info);
    }

    public void showOwnPanel(WorldWarData.TileInfo info)
    {
        loadPanel(ref ownPanel).show(info);
    }

    public void showRemovePanel(Vector2 pos)
    {
        loadPanel(ref removePanel).showInfo(pos);
    }

    // Heal, recruit and leave read the master hero: the heroes are fetched first when none have come.
    public void showCurePanel()
    {
        if (main.herosLoaded(showCurePanel))
        {
            loadPanel(ref curePanel).show();
        }
    }

    public void showRecruitPanel()
    {
        if (main.herosLoaded(showRecruitPanel))
        {
            loadPanel(ref recruitPanel).show();
        }
    }

    public void showRestPanel()
    {
        if (main.herosLoaded(showRestPanel))
        {
            loadPanel(ref restPanel).show();
        }
    }

    public void showShieldPanel()
    {
        loadPanel(ref shieldPanel).show();
    }

    /// <summary>
    /// The items window: 1 pack, 2 resources, 3 shop.
    /// </summary>
    public void showMarchPanel(int type)
    {
        loadPanel(ref marchPanel).show(type);
    }

    /// <summary>
    /// Loads the panel from panles/ under its class name the first time.
    /// </summary>
    private T loadPanel<T>(ref T panel) where T : Component
    {
        if (panel == null)
        {
            panel = ToolKit.loadPrefab<T>("panles/" + typeof(T).Name, transform, typeof(T).Name);
        }
        return panel;
    }

    //军团有空位时亮起
    public MultiTipSign armyTip;

    /// <summary>
    /// Lights the targets badge while a target list has something new.
    /// </summary>
    public void checkTargetTips()
    {
        transform.Find("targetBtn/tipSign").GetComponent<TipSign>().show(Data.worldWar.tipsList.Count);
    }
}
