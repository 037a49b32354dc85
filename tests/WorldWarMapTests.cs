// The world-war screen: the tile menu and the map, and the troop panels opened from it.
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class WorldWarMapTests : GameTest
{
    /// <summary>
    /// OpenWorldWar sets this screen, and Tap and the tests reach the map and the menu through it,
    /// so OpenWorldWar must run first.
    /// </summary>
    WorldWarPanel ww;

    /// <summary>The world-war state: the city, fort, marks, the troops ("available", "wound",
    /// "fight" lists), the targets and login rewards, and the tiles (and the given ones) and marches of the map.</summary>
    public static string State(string troop = "", string more = "", string tiles = "")
    {
        // J yields double-quoted JSON, since TheStatesMarksAreListedOnOpening replaces the
        // double-quoted mark array in this result. The player's uid is 10001. The fixed tiles are:
        // the own main city at 10,10; another's outskirts at 2,2; an own resource at 6,6 whose
        // showCD starts with state 2; the own fortress 88 at 7,7; and a held alliance building at
        // 8,8. Extra tiles follow that last one after a comma, and more goes after the move list.
        return J("{'city':1,'fort':{'x':7,'y':7,'level':2},'main_city':{'x':10,'y':10},'mark':[],'troop':{" + troop + "},'war':[],"
            + "'target_open':0,'login':{'open':1,'end_time':'2026-12-31'},'tips':[1,2,5],'login_tip':5,'contact':[],"
            + "'tile':[{'x':10,'y':10,'type':1,'uid':'10001','role_name':'玩家一号','city':1,'res':4,'pos':{'type':'1','city':{'uname':'玩家一号'}}},"
            + "{'x':2,'y':2,'type':3,'uid':'20002','role_name':'某人','res':1,'pos':{'type':'3','build':2}},"
            + "{'x':6,'y':6,'type':2,'uid':'10001','res':2,'pos':{'type':'2','city':{'uname':'玩家一号'},'showCD':'2-1765700100'}},"
            + "{'x':7,'y':7,'type':7,'uid':'10001','name':'铁壁','fortress_id':88,'level':3,'res':1},"
            + "{'x':8,'y':8,'type':4,'id':1,'uid':'20002','alliance_id':'9','alliance':'蜀国','step':2,'total':5,'res':1,"
            + "'hurt_rank':[{'role_name':'敌将','value':300}],'power_rank':[{'role_name':'副将','value':120},{'role_name':'敌将','value':90}]}" + (tiles == "" ? "" : "," + tiles) + "],"
            + "'move':[{'x':3,'y':3,'role_name':'敌将'}]" + more + "}");
    }

    /// <summary>Troops of a kind as level, count pairs.</summary>
    static string Troops(string kind, params int[] levelNum)
    {
        // Values are read in pairs: Troops("wound", 1, 100, 2, 50) gives
        // 'wound':[{'id':1,'num':100},{'id':2,'num':50}]. An odd last value is dropped by the
        // integer halving.
        return "'" + kind + "':[" + string.Join(",", Enumerable.Range(0, levelNum.Length / 2).Select(i => "{'id':" + levelNum[2 * i] + ",'num':" + levelNum[2 * i + 1] + "}")) + "]";
    }

    /// <summary>Opens the world-war screen from the start: the heroes and the state (with more tiles) come as replies.</summary>
    WorldWarPanel OpenWorldWar(string troop = "", string tiles = "")
    {
        // Both replies are queued before showWorldWarPanel, because opening the screen sends
        // WorldWar_getinfo at once, and Sent checks that it did.
        LoginToIndex();
        Reply("RoleHero_getHeros", J("{'heros':[{'pid':1,'id':1001,'name':'主公','quality':5,'master':1}]}"));
        Reply("WorldWar_getinfo", State(troop, "", tiles));
        main.showWorldWarPanel();
        Sent("WorldWar_getinfo");
        // city equals 1 only after the state reply is read, so this waits for both replies, with 5
        // as the bound.
        Assert.True(Engine.StepUntil(() => Data.hero.Init && Data.worldWar.city == 1, 5));
        ww = main._worldWarPanel;
        return ww;
    }

    static WorldWarData.TileInfo Tile(string json)
    {
        // Builds a tile straight from JSON through BaseData.fill, for panels opened without
        // tapping the map.
        var tile = new WorldWarData.TileInfo();
        BaseData.fill(tile, JsonMapper.ToObject(json));
        return tile;
    }

    /// <summary>Taps the floor at x, y as a touch does and gives the tile menu.</summary>
    Transform Tap(int x, int y)
    {
        // One step after the click lets the menu fill in. Every call returns the same mapMenu
        // transform, so a kept reference always shows the latest tapped tile.
        Click(ww.map.getFloorTran(x, y));
        Engine.Step();
        return ww.mapMenu.transform;
    }

    /// <summary>
    /// Holds, per command, how many requests Next has already handed out.
    /// </summary>
    readonly System.Collections.Generic.Dictionary<string, int> seen = new System.Collections.Generic.Dictionary<string, int>();

    int Sends(string cmd) { return server.Received.Count(r => r.Key == cmd); }

    /// <summary>Steps until the server has the next request of the command, and gives its data.</summary>
    JsonData Next(string cmd)
    {
        // A command not seen yet starts at 0. Example: the first Next("WorldWar_mark") waits for
        // one send and returns request 0; the second waits for two sends and returns request 1.
        seen.TryGetValue(cmd, out int n);
        Assert.True(Engine.StepUntil(() => Sends(cmd) > n, 5), cmd + " was not sent");
        seen[cmd] = n + 1;
        return JsonMapper.ToObject(server.Received.Where(r => r.Key == cmd).ElementAt(n).Value);
    }

    static T Open<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    /// <summary>Answers the open dialog with its confirm button.</summary>
    static void Confirm()
    {
        // Fails the test if no dialog appears within the bound. The step after the click lets the
        // confirmed request go out.
        Assert.True(Engine.StepUntil(() => Open<Dialog>() != null, 5), "no dialog");
        Click(Open<Dialog>().okBtn);
        Engine.Step();
    }

    /// <summary>The login reply's server_time, where the role's clock starts; it runs a second a second.</summary>
    const int ServerTime = 1765700000;

    /// <summary>
    /// Seconds on the role's clock; SeeLeft counts the time left from this value.
    /// </summary>
    int Now { get { return Data.role.local_time; } }

    /// <summary>Steps until the label at path shows text with the time left until the moment by the
    /// role's clock put in.</summary>
    void SeeLeft(Transform panel, string path, string text, int moment, string format = @"hh\:mm\:ss")
    {
        // Example: a moment of ServerTime + 600 with Now at ServerTime + 5 leaves 595 seconds,
        // which the mm\:ss format writes as 09:55. The label is checked once before stepping,
        // because stepping moves Now and the label together.
        System.Func<bool> shown = () => Text(panel, path) == string.Format(text, System.TimeSpan.FromSeconds(moment - Now).ToString(format));
        Assert.True(shown() || Engine.StepUntil(shown, 5), Text(panel, path) + " at " + Now);
    }

    /// <summary>The login reply carries the bag.</summary>
    void LoginBag(string bag) { Reply("Role_logins", RoleLogins.Replace("\"role\":", "\"bag\":" + bag + ",\"role\":")); }

    /// <summary>Opens a panel of the screen and gives it.</summary>
    static Transform Show<T>(System.Action open) where T : Object
    {
        open();
        Assert.True(Engine.StepUntil(() => Open<T>() != null, 5), typeof(T).Name + " never opened");
        // Returns the transform of the first object of type T found.
        return (Open<T>() as Component).transform;
    }

    // ---- tile menu ----

    [Fact]
    public void TappingAnEnemyResourceShowsItsOwnerYieldAndAttackWhichOpensTheBattleAsType12()
    {
        // An enemy resource tile of type 2 and res 1, owned by 20002 of alliance 9, at half
        // durability.
        OpenWorldWar(tiles: "{'x':3,'y':4,'type':2,'uid':'20002','role_name':'敌将','alliance':'蜀国','alliance_id':'9','durable':50,'durable_max':100,'res':1}");
        var menu = Tap(3, 4);

        // res 1 reads as 农田 at level 1, and durable over durable_max fills perTxt.
        Assert.Equal("农田 [ffff00]Lv1[-]", Text(menu, "topTip/resTxt"));
        Assert.Equal("(3,4)", Text(menu, "topTip/posTxt"));
        Assert.Equal("50/100", Text(menu, "topTip/perTxt"));
        Assert.Equal("野外", Text(menu, "topTip/nameTxt"));
        Assert.Equal("敌将", Text(menu, "tipDown/Grid/ring1/getTxt"));
        Assert.Equal("蜀国", Text(menu, "tipDown/Grid/ring2/getTxt"));
        Assert.Equal("[ffff00]粮食[-] +100/h", Text(menu, "tipDown/Grid/ring3/getTxt"));
        Assert.Equal("[ffff00]守军强度[-] Lv1", Text(menu, "tipDown/Grid/ring4/getTxt"));
        // Only four rings show (owner, alliance, yield and defenders), and attack and mail are the
        // only actions.
        Assert.False(Shown(menu, "tipDown/Grid/ring5"));
        Assert.True(Shown(menu, "mBtn5") && Shown(menu, "tipDown/emailBtn"));
        Assert.False(Shown(menu, "mBtn3") || Shown(menu, "mBtn4") || Shown(menu, "mBtn6") || Shown(menu, "cityBtn"));

        Click(menu.Find("mBtn5"));
        // Attacking closes the menu and hands the tile to the battle panel.
        Assert.False(menu.gameObject.activeSelf);
        var battle = Open<Wow3BattlePanel>();
        Assert.Equal(12, battle.type);
        Assert.Equal("20002", battle.tileInfo.uid);
    }

    [Fact]
    public void TheAttackTypeFollowsTheTile()
    {
        // another's city, an unheld and a held alliance building, an empty and a held gate, one's own resource
        OpenWorldWar(tiles: "{'x':1,'y':1,'type':1,'uid':'20002','res':4},{'x':1,'y':2,'type':4,'id':1,'res':1},"
            + "{'x':1,'y':3,'type':5,'id':1,'uid':'20002','alliance_id':'9','res':1},{'x':1,'y':4,'type':8,'id':2,'res':1},"
            + "{'x':1,'y':5,'type':8,'id':2,'uid':'20002','res':1},{'x':1,'y':6,'type':2,'uid':'10001','res':1}");
        // Taps row y of column 1, presses the attack slot and returns the battle type chosen for
        // that tile.
        int Attack(int y)
        {
            Click(Tap(1, y).Find("mBtn5"));
            return Open<Wow3BattlePanel>().type;
        }
        // Expected types: another's city 1, unheld alliance building 2, held one 12, empty gate 2,
        // held gate 12.
        Assert.Equal(1, Attack(1));
        Assert.Equal(2, Attack(2));
        Assert.Equal(12, Attack(3));
        Assert.Equal(2, Attack(4));
        Assert.Equal(12, Attack(5));
        // one's own resource is defended (type 5)
        var menu = Tap(1, 6);
        Assert.Equal("迎击", Text(menu, "mBtn5/btnTxt5"));
        Click(menu.Find("mBtn5"));
        Assert.Equal(5, Open<Wow3BattlePanel>().type);
    }

    [Fact]
    public void OwnTilesOfferGarrisonFarmBuildMoveCityAndFortressInfo()
    {
        // Own resource at 5,5: mBtn7 garrisons with type 6, and mBtn4 opens the fortress panel for
        // that tile.
        OpenWorldWar(tiles: "{'x':5,'y':5,'type':2,'uid':'10001','res':2}");
        var menu = Tap(5, 5);
        Assert.True(Shown(menu, "mBtn7") && Shown(menu, "mBtn4"));
        Click(menu.Find("mBtn7"));
        Assert.Equal(6, Open<Wow3BattlePanel>().type);
        Click(Tap(5, 5).Find("mBtn4"));
        Assert.True(ww.fortressPanel.gameObject.activeInHierarchy);
        Assert.Equal(5, ww.fortressPanel.tileInfo.x);

        // a resource whose floor is building (state 2) offers no build
        Assert.False(Shown(Tap(6, 6), "mBtn4"));

        // menu is the shared mapMenu, so after this tap it shows the fortress without being
        // fetched again.
        Tap(7, 7);
        Assert.Equal("铁壁", Text(menu, "topTip/resTxt"));
        // The fortress's name replaces the resource title, and fBtn sends the tile's fortress_id
        // rather than its position.
        Assert.True(Shown(menu, "mBtn6") && Shown(menu, "mBtn8") && Shown(menu, "fBtn"));
        Click(menu.Find("fBtn"));
        Assert.Equal(88, (int)Next("WorldWar_fortressInfo")["id"]);
        // On the fortress, mBtn8 opens battle type 10 and mBtn6 opens type 16.
        Click(Tap(7, 7).Find("mBtn8"));
        Assert.Equal(10, Open<Wow3BattlePanel>().type);
        Click(Tap(7, 7).Find("mBtn6"));
        Assert.Equal(16, Open<Wow3BattlePanel>().type);

        // The own main city shows the role name on top and 洛阳 below, and cityBtn opens
        // Wow3MainPanel.
        Tap(10, 10);
        Assert.Equal("玩家一号", Text(menu, "topTip/resTxt"));
        Assert.Equal("洛阳", Text(menu, "topTip/nameTxt"));
        Click(menu.Find("cityBtn"));
        Assert.True(Find("Wow3MainPanel") != null);
    }

    [Fact]
    public void ShareAndWriteOpenTheChatWithTheTileLinkAndTheOwnersProfile()
    {
        OpenWorldWar(tiles: "{'x':12,'y':34,'type':1,'uid':'20002','role_name':'敌将','res':4}");
        // Sharing writes a url tag with the tile's coordinates into the chat input.
        Click(Tap(12, 34).Find("mBtn2"));
        Assert.Equal("[url=12,34][u]坐标(12,34[/u]) [/url]", Open<Wow3ChatPanel>().input.value);
        // The mail button opens the owner's information panel.
        Click(Tap(12, 34).Find("tipDown/emailBtn"));
        Assert.True(Find("Wow3InformationPanel") != null);
    }

    [Fact]
    public void OutskirtsOfAnyOwnerListNoYieldAndABlockedTileHidesEveryAction()
    {
        // one's own outskirts at 2,4 beside another's at 2,2; a blocked mountain at 2,3
        OpenWorldWar(tiles: "{'x':2,'y':4,'type':3,'uid':'10001','role_name':'某人','res':1},{'x':2,'y':3,'type':2,'res':10}");
        // Both outskirts take their title from the tile's role_name, whoever owns them, and
        // neither shows an alliance ring.
        foreach (int y in new[] { 4, 2 })
        {
            var menu = Tap(2, y);
            Assert.Equal("某人城外", Text(menu, "topTip/resTxt"));
            Assert.False(Shown(menu, "tipDown/Grid/ring2"));
        }
        // res 10 on a resource tile reads as a blocked mountain at level 0, and none of the action
        // buttons show.
        var blocked = Tap(2, 3);
        Assert.Equal("山脉 [ffff00]Lv0[-](已封锁)", Text(blocked, "topTip/resTxt"));
        Assert.DoesNotContain(new[] { "mBtn1", "mBtn2", "mBtn3", "mBtn4", "mBtn5", "mBtn6", "cityBtn" }, b => Shown(blocked, b));
    }

    [Fact]
    public void AnAllianceBuildingShowsItsFirstCaptureRewardsOrItsHolderWithTheDefendersRevival()
    {
        // unheld at 8,9 with its defenders reviving; the state's 8,8 is held
        OpenWorldWar(tiles: "{'x':8,'y':9,'type':4,'id':1,'step':2,'total':5,'revive_expire':" + (ServerTime + 600) + ",'res':1}");
        // Alliance buildings use tipcheckpointDown in place of tipDown.
        var tip = Tap(8, 9).Find("tipcheckpointDown");
        Assert.True(tip.gameObject.activeSelf && !Shown(ww.mapMenu, "tipDown"));
        // While unheld, the defender ring shows step over total, 2/5.
        Assert.Equal("[ffff00]守军强度[-] Lv3(2/5)", Text(tip, "unOcc/ring2/ringTxt2"));
        // A revive_expire 600 seconds after the server time drives a minutes-and-seconds
        // countdown.
        SeeLeft(tip, "recureTxt", "守军复活倒计时[FF0000]{0}", ServerTime + 600, @"mm\:ss");
        Assert.Equal("20", Text(tip, "unOcc/Grid1/ring1/getTxt1"));
        Assert.Equal("50", Text(tip, "unOcc/Grid1/ring2/getTxt2"));
        Assert.Equal("200/h", Text(tip, "unOcc/Grid3/ring1/getTxt11"));

        // held, with no revival running: the defenders stand full
        Tap(8, 8);
        // Held by alliance 9 with no revive_expire, the ring shows total over total and the
        // countdown is hidden.
        Assert.True(Shown(tip, "own") && !Shown(tip, "unOcc") && !Shown(tip, "recureTxt"));
        Assert.Equal("蜀国", Text(tip, "own/ring1/ownTxt1"));
        Assert.Equal("[ffff00]守军强度[-] Lv3(5/5)", Text(tip, "own/ring2/ownTxt2"));
    }

    [Fact]
    public void TheNextTileStopsTheLastTilesProtectionCountdown()
    {
        // 3,5 is protected until 30 seconds after the server time, while 3,4 has no protection.
        OpenWorldWar(tiles: "{'x':3,'y':5,'type':2,'uid':'20003','protect':" + (ServerTime + 30) + ",'res':1},{'x':3,'y':4,'type':2,'res':1}");
        var menu = Tap(3, 5);
        Assert.True(Shown(menu, "tipDown/protectTxt"));
        Tap(3, 4);
        // Tapping 3,4 hides the protection line at once.
        Assert.False(Shown(menu, "tipDown/protectTxt"));
        // This is the height of tipDown after the switch; it must stay the same when the earlier
        // tile's protection end passes.
        int height = menu.Find("tipDown").GetComponent<UISprite>().height;
        // Waits past the protection end, then steps once more before comparing.
        Assert.True(Engine.StepUntil(() => Now > ServerTime + 31, 10));
        Engine.Step();
        Assert.Equal(height, menu.Find("tipDown").GetComponent<UISprite>().height);
    }

    [Fact]
    public void AnAlliedCityOffersHoldInTheAttackSlotAndNoAttack()
    {
        // Inserting alliance_id 9 after union_pos in the login reply puts the role in alliance 9.
        Reply("Role_logins", RoleLogins.Replace("\"union_pos\":2", "\"union_pos\":2,\"alliance_id\":\"9\""));
        OpenWorldWar(tiles: "{'x':4,'y':4,'type':1,'uid':'20003','role_name':'盟友','alliance_id':'9','res':4}");
        var menu = Tap(4, 4);
        // A city of one's own alliance shows mBtn6 and offers no attack.
        Assert.True(Shown(menu, "mBtn6"));
        Assert.False(Shown(menu, "mBtn5"));
    }

    // ---- bookmarks ----

    [Fact]
    public void MarkingATileSendsOp1AndAMarkedTileIsUnmarkedListedAndDeleted()
    {
        OpenWorldWar(tiles: "{'x':3,'y':4,'type':2,'res':1}");
        var menu = Tap(3, 4);
        Assert.Equal("标记", Text(menu, "mBtn1/btnTxt1"));
        // The reply is queued before the click because the click sends the request; the returned
        // list replaces the whole mark list.
        Reply("WorldWar_mark", J("{'list':[{'x':3,'y':4,'name':'好地方'},{'x':7,'y':8,'name':'铁矿'}]}"));
        Click(menu.Find("mBtn1"));
        var sent = Next("WorldWar_mark");
        // Marking sends op 1 with the tile's coordinates.
        Assert.Equal(1, (int)sent["op"]);
        Assert.Equal(3, (int)sent["x"]);
        // Rows are read afresh on each call because the list is redrawn from every reply.
        System.Func<WorldWarMarkItem[]> rows = () => ww.markScrollView.GetComponentsInChildren<WorldWarMarkItem>();
        Assert.True(Engine.StepUntil(() => rows().Length == 2, 5));
        Assert.Equal("(7,8)", Text(rows()[1].transform, "posTxt"));
        Assert.Equal("铁矿", Text(rows()[1].transform, "nameTxt"));

        // Once marked, the same button reads 取消 and sends op 2.
        Tap(3, 4);
        Assert.Equal("取消", Text(menu, "mBtn1/btnTxt1"));
        Reply("WorldWar_mark", J("{'list':[{'x':7,'y':8,'name':'铁矿'}]}"));
        Click(menu.Find("mBtn1"));
        Assert.Equal(2, (int)Next("WorldWar_mark")["op"]);
        Assert.True(Engine.StepUntil(() => rows().Length == 1, 5));

        Reply("WorldWar_mark", J("{'list':[]}"));
        // A row's delete button also sends op 2, with that row's coordinates (7,8).
        Click(rows()[0].transform.Find("deletBtn"));
        sent = Next("WorldWar_mark");
        Assert.Equal(2, (int)sent["op"]);
        Assert.Equal(8, (int)sent["y"]);
        Assert.True(Engine.StepUntil(() => rows().Length == 0, 5));
        // An empty reply list also empties Data.worldWar.markList.
        Assert.Empty(Data.worldWar.markList);
    }

    [Fact]
    public void TheStatesMarksAreListedOnOpening()
    {
        LoginToIndex();
        // The state's empty mark array is swapped for two entries, so the rows come from the
        // opening state without any mark request.
        Reply("WorldWar_getinfo", State().Replace("\"mark\":[]", J("'mark':[{'x':3,'y':4,'name':'好地方'},{'x':7,'y':8,'name':'铁矿'}]")));
        main.showWorldWarPanel();
        System.Func<WorldWarMarkItem[]> rows = () => main._worldWarPanel.markScrollView.GetComponentsInChildren<WorldWarMarkItem>();
        Assert.True(Engine.StepUntil(() => rows().Length == 2, 5));
        Assert.Equal("铁矿", Text(rows()[1].transform, "nameTxt"));
    }

    // ---- give up ----

    [Fact]
    public void GivingUpAResourceSendsType1AtOnceAndAPendingGiveUpIsCancelledWithType2()
    {
        // 3,5 has a give-up pending
        OpenWorldWar(tiles: "{'x':3,'y':4,'type':2,'uid':'10001','res':1},{'x':3,'y':5,'type':2,'uid':'10001','giveup':" + (ServerTime + 500) + ",'res':1}");
        // 3,4 is own with no pending give-up, so the button reads 放弃 and type 1 goes out at once,
        // with no dialog.
        var menu = Tap(3, 4);
        Assert.Equal("放弃", Text(menu, "mBtn3/btnTxt3"));
        Click(menu.Find("mBtn3"));
        Assert.Equal(1, (int)Next("WorldWar_giveup")["type"]);

        // 3,5 carries a giveup time, so the button reads 取消 and sends type 2.
        Tap(3, 5);
        Assert.Equal("取消", Text(menu, "mBtn3/btnTxt3"));
        Click(menu.Find("mBtn3"));
        Assert.Equal(2, (int)Next("WorldWar_giveup")["type"]);
    }

    [Fact]
    public void GivingUpAFortressAsksFirstAndTheOutskirtsNextToTheMainCityCannotBeGivenUp()
    {
        // the main city is at 10,10
        OpenWorldWar(tiles: "{'x':3,'y':4,'type':7,'uid':'10001','res':1},{'x':11,'y':9,'type':3,'uid':'10001','res':1},{'x':12,'y':9,'type':3,'uid':'10001','res':1}");
        // A fortress asks first: nothing is sent until the dialog is confirmed.
        Click(Tap(3, 4).Find("mBtn3"));
        Wait();
        Assert.Equal(0, Sends("WorldWar_giveup"));
        Assert.Equal("确定要放弃(3,4)的领地吗？", Open<Dialog>().descTxt.text);
        Confirm();
        Assert.Equal(4, (int)Next("WorldWar_giveup")["y"]);

        // 11,9 touches the main city at 10,10 diagonally and offers no give-up, while 12,9, two
        // columns off, does.
        Assert.False(Shown(Tap(11, 9), "mBtn3"));
        Assert.True(Shown(Tap(12, 9), "mBtn3"));
    }

    // ---- map markers ----

    [Fact]
    public void TheMapMarksTheStatesCitiesBuildingsMarchesAndFortressesAndATapOpensThatTile()
    {
        OpenWorldWar();
        // Reads the WorldCity marker placed on a floor.
        WorldCity Marker(int x, int y) => ww.map.getFloorTran(x, y).city;
        Assert.Equal("mainCity", Marker(10, 10).GetComponent<UISprite>().spriteName);
        Assert.Equal("玩家一号", Text(Marker(10, 10), "nameTxt"));
        // Another's outskirts at 2,2 get a small, horizontally flipped marker named 长安.
        Assert.Equal("smallCity", Marker(2, 2).GetComponent<UISprite>().spriteName);
        Assert.Equal(UIBasicSprite.Flip.Horizontally, Marker(2, 2).GetComponent<UISprite>().flip);
        Assert.Equal("长安", Text(Marker(2, 2), "nameTxt"));
        // The march listed in move puts its role name on 3,3.
        Assert.Equal("敌将", Text(Marker(3, 3), "nameTxt"));
        // The fortress marker shows the tile's level 3, not the state's fort level 2.
        Assert.Equal("Fortress", Marker(7, 7).GetComponent<UISprite>().spriteName);
        Assert.True(Shown(Marker(7, 7), "levelTxt"));
        Assert.Equal("3", Text(Marker(7, 7), "levelTxt"));

        // a held alliance building lists its ranks
        var tip = Tap(8, 8).Find("tipcheckpointDown");
        Assert.Equal("(8,8)", Text(ww.mapMenu, "topTip/posTxt"));
        // Each rank line prints position, name, label and value. hurt_rank has one entry, so the
        // second hurt line stays hidden; power_rank's second entry fills powerTxt2.
        Assert.Equal("[FFCE52]1.[-]敌将   [FFCE52]灭敌[-] 300", Text(tip, "own/Grid1/hurtTxt1"));
        Assert.Equal("[FFCE52]2.[-]敌将   [FFCE52]攻城[-] 90", Text(tip, "own/Grid2/powerTxt2"));
        Assert.False(Shown(tip, "own/Grid1/hurtTxt2"));
        // 2,2 lists 某人 as its owner.
        Tap(2, 2);
        Assert.Equal("某人城外", Text(ww.mapMenu, "topTip/resTxt"));
        Assert.Equal("某人", Text(ww.mapMenu, "tipDown/Grid/ring1/getTxt"));
    }

    [Fact]
    public void OnesOwnFortressInfoOpensItsGarrisonWhoseRecruitConscriptsForTheFortress()
    {
        OpenWorldWar();
        // fortressInfo answers with the fortress garrison, 100 of 500.
        Reply("WorldWar_fortressInfo", J("{'id':88,'uid':'10001','x':7,'y':7,'level':3,'num':100,'max':500,'hero':[{'heroid':1,'num':100,'max':500}]}"));
        Click(Tap(7, 7).Find("fBtn"));
        Assert.Equal(88, (int)Next("WorldWar_fortressInfo")["id"]);
        Wow3FortDetailPanel fort = null;
        Assert.True(Engine.StepUntil(() => (fort = Open<Wow3FortDetailPanel>()) != null, 5));
        Assert.Equal("100/500", fort.numTxt.text);
        // The reply raises the state's fort level from 2 to 3.
        Assert.Equal(3, Data.worldWar.fort.level);
        Click(fort.recruitBtn);
        var recruit = Open<Wow3RecruitPanel>();
        // A recruit panel opened from the fortress keeps a link back to it.
        Assert.Same(fort, recruit.fortPanel);
        recruit.itemList[0].slider.value = 0.5f;
        Click(recruit.recruitBtn);
        // Half the slider conscripts for fortress 88, sent as troopid; no main panel opens and no
        // WorldWar_tech is sent.
        Assert.Equal(88, (int)Next("WorldWar_conscript")["troopid"]);
        Assert.Null(Open<Wow3MainPanel>());
        Assert.DoesNotContain(server.Received, r => r.Key == "WorldWar_tech");
        // 返回 goes back to the garrison
        Click(recruit.transform.Find("ReturnBtn"));
        Assert.False(recruit.gameObject.activeSelf);
        Assert.True(fort.gameObject.activeSelf);
    }

    // ---- castle, other's tile, own tile ----

    [Fact]
    public void AnotherPlayersCastleAndTileSpyAndShowTheOwnerAndOnlyTheCastleAttacks()
    {
        OpenWorldWar();
        // Tile builds these tiles, so the panels open without the map.
        var castle = Show<WorldWarCastlePanel>(() => ww.showCastlePanel(Tile("{\"x\":3,\"y\":4,\"type\":1,\"uid\":\"20002\"}")));
        var other = Show<WorldWarOtherPanel>(() => ww.showOtherPanel(Tile("{\"x\":5,\"y\":6,\"type\":2,\"uid\":\"20003\"}")));
        Click(castle.Find("spyBtn"));
        // Each panel's spy button sends its own tile's y.
        Assert.Equal(4, (int)Next("WorldWar_spy")["y"]);
        Click(other.Find("spyBtn"));
        Assert.Equal(6, (int)Next("WorldWar_spy")["y"]);
        Click(castle.Find("formationBtn"));
        // formationBtn on the castle and detailsBtn on the other tile both open the owner's
        // profile.
        Assert.Equal("20002", Open<PlayerInfoPanel>().uid);
        Click(other.Find("detailsBtn"));
        Assert.Equal("20003", Open<PlayerInfoPanel>().uid);
        // Only the castle's okBtn attacks: the other tile's okBtn sends nothing, so Sends stays at
        // 1 after the castle's click.
        Click(other.Find("okBtn"));
        Click(castle.Find("okBtn"));
        Assert.Equal(3, (int)Next("WorldWar_attack")["x"]);
        Wait();
        Assert.Equal(1, Sends("WorldWar_attack"));
        Click(castle.Find("closeBtn"));
        Assert.False(castle.gameObject.activeSelf);

        // one's own tile only opens: its close button only logs
        var own = Show<WorldWarOwnPanel>(() => ww.showOwnPanel(Tile("{\"x\":5,\"y\":6,\"type\":2,\"uid\":\"10001\"}")));
        Click(own.Find("closeBtn"));
        Assert.True(own.gameObject.activeSelf);
    }

    // ---- relocate ----

    [Fact]
    public void RelocatingSendsTheChosenPositionAndCloses()
    {
        OpenWorldWar();
        // The position is passed as a Vector2, so the request carries it as floating-point
        // numbers.
        var panel = Show<WorldWarRemovePanel>(() => ww.showRemovePanel(new Vector2(15, 16)));
        Click(panel.Find("okBtn"));
        var sent = Next("WorldWar_move");
        Assert.Equal(15.0, (double)sent["x"]);
        Assert.Equal(16.0, (double)sent["y"]);
        Assert.False(panel.gameObject.activeSelf);
    }

    // ---- heal ----

    [Fact]
    public void HealingTotalsCostAndTimeSendsTheChosenCountsAndCountsDown()
    {
        // Two wounded rows, 100 at level 1 and 50 at level 2, make 150 in all.
        OpenWorldWar(Troops("wound", 1, 100, 2, 50));
        var cure = Show<WorldWarCurePanel>(ww.showCurePanel);
        Assert.Equal("150", Text(cure, "numTxt1"));
        var sliders = cure.GetComponentsInChildren<WorldWarArmySlider>();
        Assert.Equal(2, sliders.Length);
        // Halves pick 50 and 25, which is 75 of the limit 1000; the cost and the five-minute time
        // follow from these counts.
        sliders[0].slider.value = 0.5f;
        sliders[1].slider.value = 0.5f;
        Assert.Equal("治疗士兵上限: 75/1000", Text(cure, "numTxt2"));
        Assert.Equal("500/999", Text(cure, "upGrid/resourceTxt1"));
        Assert.Equal("200/999", Text(cure, "upGrid/resourceTxt3"));
        Assert.Equal("00:05:00", Text(cure, "timeTxt"));

        Click(cure.Find("cureBtn"));
        // The confirmation lists each chosen level with its count.
        Assert.Equal("确定将 Lv.1枪兵: 50; Lv.2枪兵: 25 治疗吗?", Open<Dialog>().descTxt.text);
        // The reply's expire is 241 seconds ahead, and the time label is checked against one
        // second less.
        int expire = Now + 241;
        Reply("WorldWar_cure", "{\"list\":{\"1\":50,\"2\":25},\"expire\":" + expire + "}");
        Confirm();
        // data joins level:count pairs with semicolons, in row order.
        Assert.Equal("1:50;2:25", (string)Next("WorldWar_cure")["data"]);
        Assert.True(Engine.StepUntil(() => Text(cure, "cureNumTxt") == "75", 5));
        SeeLeft(cure, "cureTimeTxt", "{0}", expire - 1);
    }

    [Fact]
    public void HealingRefusesNothingChosenOverTheLimitAndWhileHealingAndSkipsAnUnchosenFirstRow()
    {
        // Choosing all 2000 wounded at level 1 goes over the limit 1000.
        OpenWorldWar(Troops("wound", 1, 2000, 2, 50));
        var cure = Show<WorldWarCurePanel>(ww.showCurePanel);
        var sliders = cure.GetComponentsInChildren<WorldWarArmySlider>();
        // With nothing chosen, the click only shows a message.
        Click(cure.Find("cureBtn"));
        SeeText("请选择治疗士兵");
        sliders[0].slider.value = 1f;
        Click(cure.Find("cureBtn"));
        SeeText("治疗士兵超过最大上限");
        // A refused choice opens no confirmation dialog.
        Assert.Null(Open<Dialog>());

        // Row 1, left at zero, is skipped, so data carries only level 2.
        sliders[0].slider.value = 0f;
        sliders[1].slider.value = 1f;
        Click(cure.Find("cureBtn"));
        Reply("WorldWar_cure", "{\"list\":{\"2\":50},\"expire\":" + (Now + 600) + "}");
        Confirm();
        Assert.Equal("2:50", (string)Next("WorldWar_cure")["data"]);

        Assert.True(Engine.StepUntil(() => Text(cure, "cureNumTxt") == "50", 5));
        // While a heal is running, another one is refused with 治疗中.
        sliders[1].slider.value = 0.5f;
        Click(cure.Find("cureBtn"));
        SeeText("治疗中");
    }

    // ---- recruit ----

    [Fact]
    public void RecruitingPricesTheChosenLevelAndCountSendsItAndCountsDown()
    {
        // Levels 1 and 4 are available, 2 is fighting and 1 is wounded, so the popup runs Lv1 to
        // Lv3 and opens on Lv3. The level label is the count-weighted average over all lists:
        // (10×1 + 10×4 + 5×2 + 5×1) / 30 = 65/30 ≈ 2.17. Only the two available rows appear in
        // ScrollView1.
        OpenWorldWar(Troops("available", 1, 10, 4, 10) + "," + Troops("fight", 2, 5) + "," + Troops("wound", 1, 5));
        var recruit = Show<WorldWarRecruitPanel>(ww.showRecruitPanel);
        var popup = recruit.Find("popupList").GetComponent<UIPopupList>();
        Assert.Equal(new[] { "Lv1枪兵", "Lv2枪兵", "Lv3枪兵" }, popup.items);
        Assert.Equal("Lv3枪兵", popup.value);
        Assert.Equal("60", Text(recruit, "costTxt"));
        Assert.Equal("2.17", Text(recruit, "levelTxt"));
        Assert.Equal(2, recruit.Find("ScrollView1").GetComponentsInChildren<WorldWarRecruitItem>().Length);

        popup.value = "Lv2枪兵";
        // With Lv2 chosen, a tenth of the slider is 50 troops, as the sent num shows.
        recruit.Find("sliderItem").GetComponent<WorldWarArmySlider>().slider.value = 0.1f;
        Assert.Equal("1000/999", Text(recruit, "upGrid/resourceTxt1"));
        Assert.Equal("0/999", Text(recruit, "upGrid/resourceTxt3"));
        Assert.Equal("00:10:00", Text(recruit, "timeTxt"));
        Click(recruit.Find("recruitBtn"));
        // expire is 601 seconds ahead, and the running countdown replaces recruitBtn with
        // flashBtn.
        int expire = Now + 601;
        Reply("WorldWar_recruit", "{\"expire\":" + expire + "}");
        Confirm();
        var sent = Next("WorldWar_recruit");
        Assert.Equal(2, (int)sent["id"]);
        Assert.Equal(50, (int)sent["num"]);
        Assert.True(Engine.StepUntil(() => Shown(recruit, "flashBtn"), 5));
        Assert.False(Shown(recruit, "recruitBtn"));
        SeeLeft(recruit, "recruitTimeTxt", "{0}", expire - 1);
    }

    [Fact]
    public void RecruitingIsBarredOverTheTroopCapAndWithNoCount()
    {
        // With 4600 troops already available, the button turns off between 0.8 and 0.81 of the
        // slider.
        OpenWorldWar(Troops("available", 1, 4600));
        var recruit = Show<WorldWarRecruitPanel>(ww.showRecruitPanel);
        var slider = recruit.Find("sliderItem").GetComponent<WorldWarArmySlider>().slider;
        // Before any count is chosen, the click only asks for one.
        Click(recruit.Find("recruitBtn"));
        SeeText("请选择招募数量");
        slider.value = 0.8f;
        Assert.True(recruit.Find("recruitBtn").GetComponent<UIButton>().isEnabled);
        slider.value = 0.81f;
        Assert.False(recruit.Find("recruitBtn").GetComponent<UIButton>().isEnabled);
    }

    // ---- dismiss ----

    [Fact]
    public void DismissingFromARowSendsItsLevelAndCountAndTheReplyRedrawsTheList()
    {
        OpenWorldWar(Troops("available", 1, 10, 3, 40));
        var recruit = Show<WorldWarRecruitPanel>(ww.showRecruitPanel);
        // The second row is level 3 with 40 troops, so a quarter of its slider is 10.
        var row = recruit.Find("ScrollView1").GetComponentsInChildren<WorldWarRecruitItem>()[1];
        row.GetComponentInChildren<WorldWarArmySlider>().slider.value = 0.25f;
        Click(row.transform.Find("fireBtn"));
        Assert.Equal("确定将 Lv3枪兵: 10 解雇吗?", Open<Dialog>().descTxt.text);
        Reply("WorldWar_dismiss", "{\"list\":{\"1\":10,\"3\":30}}");
        Confirm();
        Assert.Equal("3:10", (string)Next("WorldWar_dismiss")["data"]);
        // The dismiss reply's list replaces the available counts with 10 and 30, and the panel
        // redraws from them.
        Assert.True(Engine.StepUntil(() => Text(recruit, "costTxt") == "100", 5));
        Assert.Equal(30, Data.worldWar.troopAllInfo.availableList[1].num);
    }

    // ---- leave ----

    [Fact]
    public void SendingTroopsOnLeaveAndCancellingIt()
    {
        // The leave panel opens with an eight-hour length and no leave running.
        OpenWorldWar(Troops("available", 1, 100, 2, 50));
        var rest = Show<WorldWarRestPanel>(ww.showRestPanel);
        Assert.Equal("08:00:00", Text(rest, "timeTxt"));
        Assert.Equal("00:00:00", Text(rest, "restTimeTxt"));
        Click(rest.Find("restBtn"));
        SeeText("请选择休息士兵");
        Assert.Null(Open<Dialog>());

        // A full slider on the second row chooses all 50 of level 2, against the cap of 2000.
        rest.GetComponentsInChildren<WorldWarArmySlider>()[1].slider.value = 1f;
        Assert.Equal("50/2000", Text(rest, "numTxt"));
        Click(rest.Find("restBtn"));
        int expire = Now + 7201;
        // The reply keeps level 1's 100 in troop and puts 50 of level 2 on leave for 7201 seconds.
        Reply("WorldWar_vacation", "{\"type\":1,\"list\":{\"2\":50},\"expire\":" + expire + ",\"troop\":{\"1\":100}}");
        Confirm();
        var sent = Next("WorldWar_vacation");
        Assert.Equal(1, (int)sent["type"]);
        Assert.Equal("2:50", (string)sent["data"]);
        Assert.True(Engine.StepUntil(() => Shown(rest, "cancelBtn"), 5));
        Assert.Equal("50", Text(rest, "restNumTxt"));
        SeeLeft(rest, "restTimeTxt", "{0}", expire - 1);
        // With level 2 on leave, only level 1's slider remains.
        Assert.Single(rest.GetComponentsInChildren<WorldWarArmySlider>());

        Click(rest.Find("cancelBtn"));
        // Cancelling sends type 2 with no counts; the reply puts level 2's 50 back in troop and
        // clears vacationInfo.
        Reply("WorldWar_vacation", "{\"type\":2,\"troop\":{\"1\":100,\"2\":50}}");
        Confirm();
        sent = Next("WorldWar_vacation");
        Assert.Equal(2, (int)sent["type"]);
        Assert.Equal("", (string)sent["data"]);
        Assert.True(Engine.StepUntil(() => Shown(rest, "restBtn"), 5));
        Assert.Null(Data.worldWar.troopAllInfo.vacationInfo);
        Assert.Equal("00:00:00", Text(rest, "restTimeTxt"));
    }

    [Fact]
    public void LeaveOverTheCapIsRefused()
    {
        // A full slider picks a row's whole count, so 0.7 of 3000 is 2100, which is over the cap
        // of 2000.
        OpenWorldWar(Troops("available", 1, 3000));
        var rest = Show<WorldWarRestPanel>(ww.showRestPanel);
        rest.GetComponentInChildren<WorldWarArmySlider>().slider.value = 0.7f;
        Click(rest.Find("restBtn"));
        SeeText("休假士兵超过最大上限");
        Assert.Null(Open<Dialog>());
    }

    // ---- shield ----

    [Fact]
    public void UsingAShieldSendsTheItemAndShowsTheTimeLeft()
    {
        // LoginBag edits the login reply, so it must run before OpenWorldWar logs in.
        LoginBag("{\"shield_8h\":2}");
        OpenWorldWar();
        // The bag's two 8-hour shields fill the item row; with no shield running, unTxt shows and
        // progress is hidden.
        var shield = Show<WorldWarShieldPanel>(ww.showShieldPanel);
        Assert.Equal("8小时保护罩", Text(shield, "item/nameTxt"));
        Assert.Equal("剩余数量:2", Text(shield, "item/numTxt"));
        Assert.True(Shown(shield, "unTxt") && !Shown(shield, "progress"));

        // 14400 seconds left of an eight-hour shield is half of 28800, so the bar sits at 0.5; the
        // reply's bag lowers the count to 1.
        int expire = Now + 14400;
        Reply("WorldWar_shield", "{\"expire\":" + expire + ",\"bag\":{\"shield_8h\":1}}");
        Click(shield.Find("startBtn"));
        Assert.Equal("shield_8h", (string)Next("WorldWar_shield")["itemid"]);
        Assert.True(Engine.StepUntil(() => Shown(shield, "progress"), 5));
        SeeLeft(shield, "progress/Label", "效果结束时间      {0}", expire);
        Assert.Equal(0.5f, shield.Find("progress").GetComponent<UIProgressBar>().value, 3);
        Assert.Equal("剩余数量:1", Text(shield, "item/numTxt"));

        // While the shield is running, pressing start again sends nothing.
        Click(shield.Find("startBtn"));
        Wait();
        Assert.Equal(1, Sends("WorldWar_shield"));
    }

    [Fact]
    public void AShieldThatRunsOutWhileShownCanBeUsedAgain()
    {
        LoginBag("{\"shield_8h\":2}");
        OpenWorldWar();
        var shield = Show<WorldWarShieldPanel>(ww.showShieldPanel);
        // This shield ends two seconds ahead; once it runs out, the panel goes back to unTxt and
        // start sends again.
        Reply("WorldWar_shield", "{\"expire\":" + (Now + 2) + ",\"bag\":{\"shield_8h\":1}}");
        Click(shield.Find("startBtn"));
        Next("WorldWar_shield");
        Assert.True(Engine.StepUntil(() => Shown(shield, "progress"), 5));
        Assert.True(Engine.StepUntil(() => Shown(shield, "unTxt") && !Shown(shield, "progress"), 5));
        Click(shield.Find("startBtn"));
        Next("WorldWar_shield");
    }

    // ---- speed-up items ----

    [Fact]
    public void TheSpeedUpListShowsPage2ItemsWithTheirCounts()
    {
        LoginBag("{\"speed_5m\":3}");
        OpenWorldWar();
        // flashBtn on the cure panel opens the speed-up list.
        Click(Show<WorldWarCurePanel>(ww.showCurePanel).Find("flashBtn"));
        Engine.Step();
        var rows = Open<WorldWarStatePanel>().GetComponentsInChildren<WorldWarMarchItem>();
        // There are three rows. The 5-minute speed-up, with 3 in the bag, offers use; the 8-hour
        // one, with none in the bag, offers buy.
        Assert.Equal(3, rows.Length);
        var row = rows.Single(r => Text(r.transform, "descTxt").Contains("5分钟")).transform;
        Assert.Equal("[00FF00]5分钟加速[-]", Text(row, "ItemBox/nameTxt"));
        Assert.Equal("3", Text(row, "sliderItem/numTxt2"));
        Assert.True(Shown(row, "useBtn") && !Shown(row, "buyBtn"));
        var buy = rows.Single(r => Text(r.transform, "descTxt").Contains("8小时")).transform;
        Assert.True(Shown(buy, "buyBtn") && !Shown(buy, "useBtn"));
    }

    // ---- items window and top bar ----

    [Fact]
    public void TheItemsWindowShowsOneTabAndTheTopBarShowsWithTheScreen()
    {
        OpenWorldWar();
        // The top resource bar is on as soon as the screen opens.
        Assert.True(ww.resPanel.gameObject.activeInHierarchy);
        // Page 3 shows only the shop, and switching to page 1 hides it.
        var march = Show<WorldWarMarchPanel>(() => ww.showMarchPanel(3));
        Assert.True(Shown(march, "shopPanel"));
        Assert.False(Shown(march, "packPanel") || Shown(march, "resourcesPanel"));
        ww.showMarchPanel(1);
        Assert.False(Shown(march, "shopPanel"));
        Click(march.Find("closeBtn"));
        Assert.False(march.gameObject.activeSelf);
    }
}
