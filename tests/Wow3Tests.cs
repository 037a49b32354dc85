// The world-war city (Wow3): science, army and conscription, fortress, profile, chat links,
// rankings, reports, targets, alliance and workshop, each reached as the game reaches it.
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the world-war city screens through the same calls the game makes: it queues the
/// server's reply for a request ahead of the click that sends it, then asserts on the text, sprites
/// and active flags NGUI shows. It also checks the requests sent and the shared Data.worldWar
/// state.
/// </summary>
public class Wow3Tests : GameTest
{
    /// <summary>
    /// Troop 1 is led by hero 11 and holds 300 of 1000 soldiers across three unlocked places. Hero
    /// 11 holds 250 and hero 12 holds 50, which add up to the 300. Hero 13 is in no troop, so it
    /// lands in the reserve list. Troop 2 has posmax but no soldiers, and troops 3 and 4 carry only
    /// an id.
    /// </summary>
    const string Troops = "{'bonus':20,'troop':[{'id':1,'leader':11,'power':5000,'num':300,'max':1000,'posmax':3},{'id':2,'posmax':3},{'id':3},{'id':4}],"
        + "'hero':[{'heroid':11,'troopid':1,'pos':1,'num':250,'max':500},{'heroid':12,'troopid':1,'pos':2,'num':50,'max':500},{'heroid':13,'max':400}]}";

    /// <summary>
    /// Queues a reply written in the same single-quoted form the tests use for expected JSON,
    /// passing it through J first.
    /// </summary>
    void R(string cmd, string json) { Reply(cmd, J(json)); }

    /// <summary>
    /// Counts every request with this key that the fake server received, so a test can prove that a
    /// click sent nothing by comparing counts taken before and after.
    /// </summary>
    int Count(string cmd) { return server.Received.Count(r => r.Key == cmd); }

    /// <summary>
    /// The comparison is between JSON strings, so the sent request must have the same keys in the
    /// same order as the expected text, not just the same values.
    /// </summary>
    void SentIs(string cmd, string json) { Assert.Equal(J(json), Sent(cmd).ToJson()); }

    /// <summary>
    /// Fails the test if the engine's stepping gives up before the condition holds, so each wait
    /// doubles as an assertion.
    /// </summary>
    static void Until(System.Func<bool> condition) { Assert.True(Engine.StepUntil(condition)); }

    /// <summary>
    /// Resolves a slash-separated child path under the parent and clicks it; the path must match
    /// the scene hierarchy exactly, trailing spaces included.
    /// </summary>
    static void Click(Component parent, string path) { Click(parent.transform.Find(path)); }

    /// <summary>
    /// Unity's FindObjectOfType skips inactive objects, so this gives null while a panel is hidden;
    /// several waits below rely on that to detect when a panel opens.
    /// </summary>
    static T Get<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    /// <summary>
    /// activeInHierarchy is true only when the child and all its parents are active, so a shown
    /// element inside a hidden panel still reads false.
    /// </summary>
    static bool On(Component parent, string path) { return parent.transform.Find(path).gameObject.activeInHierarchy; }

    // The heroes, as the world-war screen fetches them, and its state.
    void Heroes()
    {
        // Three heroes of quality 3 whose pid values (11, 12, 13) are the heroid values the troop
        // JSON refers to.
        R("RoleHero_getHeros", "{'heros':[{'pid':11,'id':101,'name':'关羽','quality':3},{'pid':12,'id':102,'name':'赵云','quality':3},{'pid':13,'id':103,'name':'黄忠','quality':3}]}");
        // The world-war state reply is shared with WorldWarMapTests, so fort level, resources and
        // lists come from there unless a test rewrites the string.
        Reply("WorldWar_getinfo", WorldWarMapTests.State());
    }

    // The world-war screen, then the city's science screen with its troops; hero 11's conscription
    // of conscript11 ended 10 s ago.
    Wow3MainPanel OpenCity(int conscript12 = 0, int conscript11 = 0)
    {
        LoginToIndex();
        Heroes();
        // Tech 1 is at level 3. Tech 2 has only an expire 100 s ahead, which the science screen
        // shows as the research in progress.
        R("WorldWar_tech", "{'list':[{'id':1,'level':3},{'id':2,'expire':" + (Data.role.local_time + 100) + "}]}");
        // Both Replace calls insert fields just after each hero's "pos" key. For hero 12 the
        // expire lies conscript12 seconds ahead, so the seconds left equal the soldiers being
        // conscripted: with 300, it is 300 s left. Hero 11's expire is always 10 s in the past, so
        // its conscription counts as finished whatever conscript11 is.
        R("WorldWar_troop", Troops.Replace("'pos':2,", "'pos':2,'conscript':" + conscript12 + ",'expire':" + (Data.role.local_time + conscript12) + ",")
            .Replace("'pos':1,", "'pos':1,'conscript':" + conscript11 + ",'expire':" + (Data.role.local_time - 10) + ","));
        // The world-war screen must be shown first; the city screen is opened from it.
        main.showWorldWarPanel();
        main.showWow3MainPanel();
        // Waiting for a science tile name and a hero name proves that both the tech list and the
        // troop list were drawn before the panel is returned.
        SeeText("步兵强化");
        SeeText("关羽");
        return Get<Wow3MainPanel>();
    }

    Wow3ArmyPanel OpenArmy(Wow3MainPanel city)
    {
        // The army screen's conscription info reports 100 reserve soldiers for troop 1; tests read
        // it back as the reserve text.
        R("WorldWar_conscriptinfo", "{'troopid':1,'rnum':100}");
        // Tapping the first troop card is what sends the request, and it must carry that card's
        // troop id.
        Click(city.sciencePanel, "downGrid/mainItem1");
        Assert.Equal(1, (int)Sent("WorldWar_conscriptinfo")["troopid"]);
        // The card's 300 out of the troop's max of 1000 confirms that the army screen was filled
        // from the troop list.
        SeeText("兵力 300/1000");
        return city.armyPanel;
    }

    [Fact]
    public void TheScienceTreeShowsTheTilesAPopupUpgradesAndTheJumpFramesATile()
    {
        Wow3MainPanel city = OpenCity();
        Assert.Null(Sent("WorldWar_tech"));
        Wow3ScienceDetailItem tile1 = city.sciencePanel.Grid1.GetChild(0).GetComponent<Wow3ScienceDetailItem>();
        // The tile shows level 3 of a maximum of 10, taken from the tech reply in OpenCity.
        Assert.Equal("3/10", tile1.levelTxt.text);
        SeeText("正在研究：骑兵强化 Lv.1");
        Click(tile1);
        Assert.Equal("Lv.3/10", city.popupAllPanel.levelTxt.text);
        R("WorldWar_upgradeTech", "{'id':1,'level':4}");
        // The reply for the upgrade is queued before the button click so the upgrade round-trip
        // can complete.
        Click(city.popupAllPanel.upBtn);
        Assert.Equal(1, (int)Sent("WorldWar_upgradeTech")["id"]);
        // The tile only changes to 4/10 after the reply is applied, which is why the test waits
        // instead of asserting at once. The popup closes at the same time.
        Until(() => tile1.levelTxt.text == "4/10");
        Assert.False(city.popupAllPanel.gameObject.activeSelf);

        // Jumps straight to the tile chosen by the two arguments; with these values the frame must
        // land on the first tile of the fifth grid and switch on the third tab.
        main.skip2Wow3SciencePanel(3, 20);
        Wow3ScienceDetailItem workshop = city.sciencePanel.Grid5.GetChild(0).GetComponent<Wow3ScienceDetailItem>();
        // The highlight frame is moved by reparenting it under the chosen tile, so its parent
        // identifies the framed tile.
        Until(() => city.sciencePanel.kuang.transform.parent == workshop.transform);
        Assert.True(city.sciencePanel.tabBtn3.value);
    }

    [Fact]
    public void TroopCardsShowTheLeaderAndLocksAndATapOpensTheArmyScreen()
    {
        Wow3MainPanel city = OpenCity();
        Wow3MainItem first = city.sciencePanel.downGrid.Find("mainItem1").GetComponent<Wow3MainItem>();
        Wow3MainItem fifth = city.sciencePanel.downGrid.Find("mainItem5").GetComponent<Wow3MainItem>();
        // Troop 1 has no state in the reply, so its card reads as idle and shows its 300 soldiers.
        Assert.Equal("空闲", Text(first, "stateTxt"));
        Assert.Equal("兵力 300", Text(first, "troopTxt"));
        // Troop 2 has no leader, so its card shows the set-up hint instead of a troop count.
        Assert.True(On(city.sciencePanel.downGrid, "mainItem2/setTxt"));
        // Only four troops are in the reply, so the fifth card is locked.
        Assert.True(fifth.isLock);
        Click(fifth);
        Wait();
        // Tapping a locked card must not open the army screen or request conscription info.
        Assert.DoesNotContain(server.Received, r => r.Key == "WorldWar_conscriptinfo");

        Wow3ArmyPanel army = OpenArmy(city);
        Assert.Equal("预备兵：100", army.prepareTxt.text);
        // posmax 3 leaves three unlocked places in the top grid; the fourth is locked.
        Assert.Equal(3, army.transform.Find("upGrid").GetComponentsInChildren<Wow3ArmyItem>().Count(i => !i.isLock));
        // Hero 13 belongs to no troop, so it is the one hero in the reserve scroll list.
        Assert.Contains("黄忠", army.scrollView.grid.GetComponentInChildren<Wow3ArmyItem>().heroNameTxt.text);
        // With at least one reserve hero listed, the list's empty-state object stays hidden.
        Assert.False(On(army, "scrollView/itemObject"));
        // Troop 1 has two heroes in three places: the army badge of the world-war screen lights.
        Click(city, "ReturnBtn");
        Assert.True(main._worldWarPanel.armyTip.gameObject.activeSelf);
    }

    /// <summary>
    /// The army screen's places are named item1 to item4, numbered the same way as a hero's pos.
    /// </summary>
    static Wow3ArmyItem Slot(Wow3ArmyPanel army, int pos) { return army.transform.Find("upGrid/item" + pos).GetComponent<Wow3ArmyItem>(); }

    /// <summary>
    /// Drops are aimed at the DragContainer child, because that child is what the drag logic treats
    /// as a place's surface.
    /// </summary>
    static GameObject Surface(Wow3ArmyItem item) { return item.transform.Find("DragContainer").gameObject; }

    [Fact]
    public void DraggingAHeroIntoASlotSetsItAndMovingOutMoreThan200SoldiersAsksFirst()
    {
        Wow3ArmyPanel army = OpenArmy(OpenCity());
        Wow3ArmyItem reserve = army.scrollView.grid.GetComponentInChildren<Wow3ArmyItem>();
        R("WorldWar_sethero", "{'troopid':1,'pos':3,'heroid':13}");
        // Dropping the reserve hero on place 3 sends one sethero request with the troop, place and
        // hero.
        reserve.dragItem.Drop(Surface(Slot(army, 3)));
        SentIs("WorldWar_sethero", "{'troopid':1,'pos':3,'heroid':13}");
        Until(() => Slot(army, 3).heroNameTxt.text.Contains("黄忠"));
        // Once hero 13 is placed, no reserve heroes remain, so the reserve list becomes empty.
        Assert.Empty(army.downInfoList);

        // Baseline for proving that neither of the next two drops sends anything until confirmed.
        int sets = Count("WorldWar_sethero");
        // Place 4 is beyond posmax 3, so the drop is refused with a message and no request.
        Slot(army, 2).dragItem.Drop(Surface(Slot(army, 4)));
        SeeText("该位置尚未解锁");

        // Guan Yu leads 250 soldiers: taking him out asks before anything is sent.
        R("WorldWar_sethero", "{'troopid':1,'pos':1,'heroid':0}");
        // Dropping a placed hero on the list container means taking the hero out of the troop.
        Slot(army, 1).dragItem.Drop(army.transform.Find("listContainer").gameObject);
        Wait();
        // Still the baseline count: neither the locked drop nor the prompt sent a request.
        Assert.Equal(sets, Count("WorldWar_sethero"));
        Assert.Matches("关羽.*的士兵超过200名", Text(army.tipPanel, "descTxt"));
        Click(army.tipPanel, "okBtn");
        SentIs("WorldWar_sethero", "{'troopid':1,'pos':1,'heroid':0}");
        // After confirming, hero 11 goes back to the reserve list (one entry) and place 1 is left
        // with an empty name.
        Until(() => army.downInfoList.Count == 1 && Slot(army, 1).heroNameTxt.text == "");
    }

    [Fact]
    public void ConscriptingSendsTheChosenCountsAndCostsAndRefusesNoneOrAFullTroop()
    {
        Wow3MainPanel city = OpenCity();
        Wow3ArmyPanel army = OpenArmy(city);
        Click(army.recruitBtn);
        Wow3RecruitPanel recruit = city.recruitPanel;
        // The recruit screen carries over the reserve count of 100 from the army screen's
        // conscription info.
        Assert.Equal("预备兵：100", recruit.prepareTxt.text);
        // 返回 goes back to the army screen
        Assert.Equal("返回", Text(recruit, "ReturnBtn/ReturnTxt"));
        Click(recruit, "ReturnBtn");
        Assert.False(recruit.gameObject.activeSelf);
        Assert.True(army.gameObject.activeSelf);
        Click(army.recruitBtn);
        int before = Count("WorldWar_conscript");
        // With every slider at zero, pressing recruit only shows a message; the count check below
        // proves that nothing was sent.
        Click(recruit, "recruitbtn");
        SeeText("请选择征召的士兵数量");
        Assert.Equal(before, Count("WorldWar_conscript"));

        // itemList[1] is hero 12, which has room for 500 − 50 = 450 soldiers. Half the slider
        // gives 225, so the cost is 675 wood (3 per soldier) and 225 iron (1 per soldier), each
        // shown against the stock.
        recruit.itemList[1].slider.value = 0.5f;
        Assert.Equal("675/41000", recruit.woodTxt.text);
        Assert.Equal("225/23000", recruit.ironTxt.text);
        R("WorldWar_conscript", "{'reserve':0,'rnum':100,'list':[{'heroid':12,'num':50,'conscript':225,'expire':" + (Data.role.local_time + 300) + "}]}");
        Click(recruit, "recruitbtn");
        // The list field is a "heroid:count" string. The reserve field is 0 here because this is
        // plain recruiting, not spending reserve soldiers.
        SentIs("WorldWar_conscript", "{'troopid':1,'list':'12:225','reserve':0}");
        Until(() => !recruit.gameObject.activeSelf);
        // The reply's hero 12 entry is merged into the army screen's row 1, and the troop's state
        // becomes 1, which is how a conscripting troop is marked.
        Assert.Equal(225, army.upInfoList[1].conscript);
        Assert.Equal(1, army._info.state);

        // Back in the city the troop comes full: its army screen refuses more.
        main.hideWow3MainPanel();
        R("WorldWar_troop", Troops.Replace("'num':300,", "'num':1000,"));
        main.showWow3MainPanel();
        SeeText("兵力 1000");
        Click(city.sciencePanel, "downGrid/mainItem1");
        SeeText("兵力 1000/1000");
        Click(army.recruitBtn);
        // Even the largest choice is refused once the troop is full, before anything is sent.
        recruit.itemList[0].slider.value = 1;
        Click(recruit, "recruitbtn");
        SeeText("部队兵力已满");
    }

    [Fact]
    public void ReserveSoldiersGoToConscriptingHeroesAndShortenTheirConscription()
    {
        Wow3MainPanel city = OpenCity(300, 50);
        Wow3ArmyPanel army = OpenArmy(city);
        Click(army.accBtn);
        Wow3RecruitAccPanel acc = city.recruitAccPanel;
        // 300 s left at 2 s × 80% a soldier needs 188 soldiers: the 100 in reserve all go; hero 11,
        // whose time is up, needs none.
        Assert.Equal(100, acc.itemList[1].num);
        // Hero 11's expire is already past, so no reserve soldiers are assigned to it.
        Assert.Equal(0, acc.itemList[0].num);
        Assert.Equal("已分配预备兵：100/100", acc.prepareTxt.text);
        // with the troop's 20 % the 100 take 160 s off the time left
        System.TimeSpan Time(string label) => System.TimeSpan.Parse(Text(acc.itemList[1], "infobg/" + label));
        // time1Txt is the time left now and time2Txt the time left after the reserve is applied.
        // Both parse as TimeSpan, and their gap must be exactly 160 s.
        Assert.Equal(160, (Time("time1Txt") - Time("time2Txt")).TotalSeconds);
        R("WorldWar_conscript", "{'reserve':1,'rnum':0,'list':[{'heroid':12,'num':150,'conscript':200,'expire':" + (Data.role.local_time + 140) + "}]}");
        Click(acc.okBtn);
        // The 100 reserve soldiers are sent as "12:100" with reserve 1, which marks that they come
        // from the reserve rather than being recruited.
        SentIs("WorldWar_conscript", "{'troopid':1,'list':'12:100','reserve':1}");
        SeeText("预备兵：0");
        Assert.False(acc.gameObject.activeSelf);
        Assert.Equal(150, army.upInfoList[1].num);
        // The troop total is rebuilt from its heroes: 250 for hero 11 plus 150 for hero 12 gives
        // 400.
        Assert.Equal("兵力 400/1000", army.troopTxt.text);
    }

    [Fact]
    public void TheFortressUpgradeShowsNextLevelAndCostsAndIsSentOnlyWhenAffordable()
    {
        LoginToIndex();
        Reply("WorldWar_getinfo", WorldWarMapTests.State());
        main.showWorldWarPanel();
        // The fort level comes from the shared state; waiting for it makes sure the state was
        // applied before the upgrade panel opens.
        Until(() => Data.worldWar.fort.level == 2);
        main.showWow3FortressUpPanel();
        Wow3FortressUpPanel panel = Get<Wow3FortressUpPanel>();
        Assert.Equal("3000", Text(panel, "troopTxt/troopNextTxt"));
        // The cost is shown over the wood in stock, and the stock is wrapped in an NGUI red colour
        // tag because 41000 is less than the 50000 needed. The button stays disabled.
        Assert.Equal("50000/[FF0000]41000[-]", Text(panel, "bg/wood/woodMsgTxt"));
        Assert.False(panel.transform.Find("upBtn").GetComponent<UIButton>().isEnabled);

        // The state's reply brings the wood and stone gathered since.
        Reply("WorldWar_getinfo", WorldWarMapTests.State("", ",'role':{'wood':60000,'rock':40000}"));
        main.showWorldWarPanel();
        // Waiting on the stone value makes sure the new role resources were applied before the
        // panel checks whether the upgrade is affordable.
        Until(() => Data.role.rock == 40000);
        main.showWow3FortressUpPanel();
        Assert.True(panel.transform.Find("upBtn").GetComponent<UIButton>().isEnabled);
        Click(panel, "upBtn");
        // The request names the fort by its map coordinates, taken from the shared state.
        SentIs("WorldWar_upfortress", "{'x':7,'y':7}");

        // Rewriting the fort's level to 4 in the state makes the panel treat it as the last level:
        // "MAX" is shown and the button is disabled.
        Reply("WorldWar_getinfo", WorldWarMapTests.State().Replace("\"level\":2}", "\"level\":4}"));
        main.showWorldWarPanel();
        Until(() => Data.worldWar.fort.level == 4);
        main.showWow3FortressUpPanel();
        Assert.Equal("MAX", Text(panel, "troopTxt/troopNextTxt"));
        Assert.False(panel.transform.Find("upBtn").GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void AProfileShowsThePlayerAndAddsBlocksOrWritesToThem()
    {
        LoginToIndex();
        R("WorldWar_role", "{'role_name':'张三','alliance':'龙骑','power':8000,'text':'你好','mod':'m1','quality':4,'city':2}");
        // The second argument decides which buttons the profile shows; with 1, the add and block
        // buttons are visible.
        main.showWow3InformationPanel("20002", 1);
        Assert.Equal("20002", (string)Sent("WorldWar_role")["uid"]);
        // City 2 in the reply appears as "长安"; the chat tests below show the same city-to-name
        // mapping.
        SeeText("所属国家：长安");
        Wow3InformationPanel panel = Get<Wow3InformationPanel>();
        R("WorldWar_setContact", "{}");
        Click(panel, "addBtn");
        // Both contact calls send the uid given to the panel plus type 1.
        SentIs("WorldWar_setContact", "{'uid':'20002','type':1}");
        SeeText("已添加为联系人");
        R("WorldWar_setBlack", "{}");
        Click(panel, "blackBtn");
        SentIs("WorldWar_setBlack", "{'uid':'20002','type':1}");
        SeeText("已加入黑名单");
        // The write button closes the profile and opens the mail composer in its place.
        Click(panel, "mailBtn");
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(Get<Wow3EmailWritePanel>().gameObject.activeSelf);

        // Reopening with 2 hides the add and block buttons.
        main.showWow3InformationPanel("20003", 2);
        Assert.False(On(panel, "addBtn"));
        Assert.False(On(panel, "blackBtn"));
    }

    [Fact]
    public void AChatCoordinateLinkOpensTheWorldWarScreenWithEveryMarchAndFriendRow()
    {
        LoginToIndex();
        R("RoleHero_getHeros", "{'heros':[{'pid':11,'id':101,'name':'关羽','quality':3}]}");
        // Two marches led by hero 11 and one contact are spliced into the state JSON by replacing
        // the empty arrays; their rows are what the link must make appear.
        Reply("WorldWar_getinfo", WorldWarMapTests.State().Replace("\"war\":[]", J("'war':[{'leader':11,'state':1},{'leader':11,'state':2}]"))
            .Replace("\"contact\":[]", J("'contact':[{'uid':'20002','role_name':'小红'}]")));
        main.showWow3ChatPanel(null, "");
        Transform lines = Get<Wow3ChatPanel>().scrollView.table.transform;
        // A chat push whose text holds an NGUI url tag with coordinates turns into one row in the
        // chat table.
        server.Push("WorldWar_chat", J("{'type':1,'city':1,'role_name':'张三','text':'[url=10,10]来这里[/url]'}"));
        Until(() => lines.childCount == 1);
        // The chat row handles NGUI's OnClick message, so sending it directly acts like a tap on
        // the link.
        lines.GetChild(0).gameObject.SendMessage("OnClick");
        WorldWarPanel ww = main._worldWarPanel;
        // Following the link opens the world-war screen, which draws one friend row per contact
        // and one troop row per march.
        Until(() => ww.friendScrollView.grid.GetComponentsInChildren<Wow3firendItem>().Length == 1);
        Assert.Equal(2, ww.troopScrollView.grid.GetComponentsInChildren<WorldWarTroopItem>().Length);
    }

    [Fact]
    public void ChatLinksJumpToTheMapOrAskForTheReport()
    {
        LoginToIndex();
        main.showWow3ChatPanel(null, "");
        Transform lines = Get<Wow3ChatPanel>().scrollView.table.transform;
        server.Push("WorldWar_chat", J("{'type':1,'server':'s1','city':1,'role_name':'张三','text':'[url=120,80]来这里[/url]'}"));
        Until(() => lines.childCount == 1);
        GameObject row = lines.GetChild(0).gameObject;
        // The name line joins the server prefix, the city name and the alliance slot, which reads
        // "[在野]" when there is no alliance. These are coloured with NGUI tags and followed by the
        // sender's name in a second colour.
        Assert.Equal("[57FF72]s1.[洛阳][在野][-][EEC855]张三[-]", row.GetComponent<Wow3MainChatItem>().nameTxt.text);
        row.SendMessage("OnClick");
        Assert.True(main._worldWarPanel.gameObject.activeSelf);
        // A coordinate link centres the map on those coordinates.
        Assert.Equal(new[] { 120, 80 }, new[] { main._worldWarPanel.map.center.x, main._worldWarPanel.map.center.y });

        server.Push("WorldWar_chat", J("{'type':2,'city':2,'alliance':'龙骑','role_name':'李四','text':'[url=report:5]战报[/url]'}"));
        Until(() => lines.childCount == 2);
        row = lines.GetChild(1).gameObject;
        // Without a server field there is no prefix, and the alliance name fills the slot.
        Assert.Equal("[57FF72][长安][龙骑][-][EEC855]李四[-]", row.GetComponent<Wow3MainChatItem>().nameTxt.text);
        R("WorldWar_getReportList", Reports);
        // The report list reply is queued too, as it is shown together with the detail fetched for
        // the link.
        R("WorldWar_viewReport", "{'id':5,'win':0,'attack':{'id':'10001','total':100},'defend':{'id':'20002','total':60}}");
        row.SendMessage("OnClick");
        Assert.Equal(5, (int)Sent("WorldWar_viewReport")["id"]);
        Wow3ReportResultPanel result = null;
        // The result panel appears only after the detail reply; it shows "winmark" for this report
        // with win 0, and the detail is stored in Data.worldWar.reDetail.
        Until(() => (result = Get<Wow3ReportResultPanel>()) != null && result.resultSp.spriteName == "winmark");
        Assert.Equal(5, Data.worldWar.reDetail.id);
    }

    [Fact]
    public void RankingsShowPlayersAndAlliancesWithTheOwnRowOrTheWayToJoinOne()
    {
        LoginToIndex();
        R("WorldWar_playerRank", "{'rank':0,'city':1,'fortress_num':2,'field_num':5,'power':8000,'list':["
            + "{'uid':'2','role_name':'张三','city':2,'rank':1},{'uid':'3','role_name':'李四','city':1,'rank':4}]}");
        main.showWow3RankingPanel();
        SeeText("李四");
        Wow3RankingPanel panel = Get<Wow3RankingPanel>();
        // A rank of 0 in the reply is shown as "未上榜" on the player's own row.
        Assert.Equal("未上榜", Text(panel, "Scroll View/myWow3RankItem/rankTxt"));
        Transform first = panel.list.grid.transform.GetChild(0), fourth = panel.list.grid.transform.GetChild(1);
        // The row with rank 1 shows a medal sprite named after its rank instead of a number.
        Assert.Equal("rank1", first.Find("guanSign").GetComponent<UISprite>().spriteName);
        Assert.Equal("4", Text(fourth, "rankTxt"));
        // Tapping a row's icon opens that player's profile, which requests it by uid.
        Click(fourth.Find("icon"));
        Assert.Equal("3", (string)Sent("WorldWar_role")["uid"]);

        // Each reply shows one of the two own rows: no alliance, then one, then none again.
        string alliances = ",'list':[{'id':'a2','name':'虎豹','rank':1,'city':1},{'id':'a1','name':'龙骑','rank':2,'city':2}]}";
        // A rank of 0 with an empty name means the player has no alliance, so the apply row is
        // shown instead of an own-alliance row.
        R("WorldWar_allianceRank", "{'rank':0,'name':''" + alliances);
        Click(panel, "btnGrid/tabBtn2");
        Sent("WorldWar_allianceRank");
        Until(() => On(panel, "Scroll View1/myWow3ApplyItem"));
        // With a name and rank, the own-alliance row is filled instead and the apply row is
        // hidden.
        R("WorldWar_allianceRank", "{'rank':2,'name':'龙骑','num':20,'level':3,'city':2,'power':90000,'id':'a1'" + alliances);
        Click(panel, "btnGrid/tabBtn2");
        Sent("WorldWar_allianceRank");
        Until(() => On(panel, "Scroll View1/myWow3UnRankItem") && Text(panel, "Scroll View1/myWow3UnRankItem/heroNameTxt") == "龙骑");
        SeeText("虎豹");
        Assert.False(On(panel, "Scroll View/myWow3RankItem") || On(panel, "Scroll View1/myWow3ApplyItem"));
        // Only the row whose alliance is the player's own (a1, listed second) gets the yellow
        // highlight box.
        Assert.False(On(panel.list1.grid.transform.GetChild(0), "yellowBox"));
        Assert.True(On(panel.list1.grid.transform.GetChild(1), "yellowBox"));

        // The same tab click on the same panel must switch back to the apply row and hide the own
        // row, so nothing from the earlier reply may remain.
        R("WorldWar_allianceRank", "{'rank':0,'name':''" + alliances);
        Click(panel, "btnGrid/tabBtn2");
        Sent("WorldWar_allianceRank");
        Until(() => On(panel, "Scroll View1/myWow3ApplyItem"));
        Assert.False(On(panel, "Scroll View1/myWow3UnRankItem"));
        // The apply button closes the rankings and requests the list of alliances to join.
        Click(panel, "Scroll View1/myWow3ApplyItem/applyBtn");
        Sent("WorldWar_getAllianceList");
        Assert.False(panel.gameObject.activeSelf);
    }

    /// <summary>
    /// In Me the player with id 10001 is the attacker of report 7 and the defender of report 8.
    /// </summary>
    const string Me = "{'id':'10001','leader':'关羽','total':300}", Zhang = "{'id':'20002','name':'张三','alliance':'虎豹','total':200}";
    /// <summary>
    /// Report 7 is on tile 1 with coordinates. Report 8 is on tile 101 and has no x or y.
    /// </summary>
    const string Reports = "{'list':[{'id':7,'type':1,'tileid':1,'x':10,'y':20,'attack':" + Me + ",'defend':" + Zhang + "},"
        + "{'id':8,'type':2,'tileid':101,'attack':" + Zhang + ",'defend':" + Me + "}]}";

    Wow3ReportPanel OpenReports()
    {
        LoginToIndex();
        Reply("WorldWar_getinfo", WorldWarMapTests.State());
        main.showWorldWarPanel();
        R("WorldWar_getReportList", Reports);
        main.showWow3ReportPanel();
        // Tile 101 is named as an alliance fort at Lv.1 in its row; the wait makes sure the list
        // is drawn.
        SeeText("联盟要塞[FFFF00]Lv.1");
        return Get<Wow3ReportPanel>();
    }

    static Transform[] Rows(DynamicScrollView view)
    {
        // A Transform enumerates its direct children, so this gives the scroll view's rows in grid
        // order.
        return view.grid.transform.Cast<Transform>().ToArray();
    }

    [Fact]
    public void TheReportListSplitsAttacksAndDefencesAndADetailShowsBothSides()
    {
        Wow3ReportPanel panel = OpenReports();
        Wow3ReportScrollView view = panel.transform.Find("scrollView").GetComponent<Wow3ReportScrollView>();
        Transform attack = Rows(view)[0], defence = Rows(view)[1];
        // Tile 1 is shown as "农田" with its level in an NGUI yellow tag.
        Assert.Equal("农田[FFFF00]Lv.1", Text(attack, "posTxt"));
        Assert.Equal("winmark", attack.Find("resultSp").GetComponent<UISprite>().spriteName);
        Assert.Equal("防守", Text(defence, "typeTxt"));
        // The third tab keeps only the report where the player defends (8); the second keeps only
        // the one where the player attacks (7).
        Click(panel, "tabBtn3");
        Assert.Equal(8, Rows(view).Single().GetComponent<Wow3ReportItem>()._info.id);
        Click(panel, "tabBtn2");
        Assert.Equal(7, Rows(view).Single().GetComponent<Wow3ReportItem>()._info.id);

        R("WorldWar_getReportInfo", "{'id':7,'attack':{'id':'10001','alive':80,'total':100,'heroList':[{'wounded':15,'alive':80,'num':100}]},"
            + "'defend':{'id':'20002','name':'张三','alive':0,'total':60}}");
        // The look button fetches the detail by report id.
        Click(Rows(view)[0].Find("lookBtn"));
        Assert.Equal(7, (int)Sent("WorldWar_getReportInfo")["id"]);
        // The attacker's 80 alive out of 100 is shown as "80/100".
        SeeText("80/100");
        Wow3ReportResultPanel result = panel.transform.Find("Wow3ReportResultPanel").GetComponent<Wow3ReportResultPanel>();
        Assert.Equal("winmark", result.resultSp.spriteName);
        // Each hero row's wounded count fills its hurtTxt.
        Assert.Equal("15", Text(result.attackHero.transform.Find("scrollView/Grid").GetChild(0), "hurtTxt"));
    }

    // Looks at the report on the row, whose detail (a loss for the player) comes back, and shares
    // it to the alliance chat; gives what was sent to the chat.
    JsonData ShareToAlliance(Wow3ReportPanel panel, int row, string detail)
    {
        // The reply is queued before the tap; the wait below uses "losemark" to know that this
        // detail, not an earlier one, has been drawn.
        R("WorldWar_getReportInfo", detail);
        Click(Rows(panel.transform.Find("scrollView").GetComponent<Wow3ReportScrollView>())[row].Find("lookBtn"));
        Wow3ReportResultPanel result = null;
        Until(() => (result = Get<Wow3ReportResultPanel>()) != null && result.resultSp.spriteName == "losemark");
        R("WorldWar_shareReport", "{}");
        // shareBtn2 shares to the alliance channel; it sends the share request and then a chat
        // message with the link.
        Click(result.shareBtn2);
        return Sent("WorldWar_chat");
    }

    [Fact]
    public void SharingAReportSendsItsLinkToTheChosenChannel()
    {
        Wow3ReportPanel panel = OpenReports();
        JsonData chat = ShareToAlliance(panel, 0, "{'id':7,'win':1,'attack':{'id':'10001','total':100},'defend':{'id':'20002','total':60}}");
        Assert.Equal(7, (int)Sent("WorldWar_shareReport")["id"]);
        // Chat type 2 is the alliance channel, the same type the alliance chat push uses above.
        Assert.Equal(2, (int)chat["type"]);
        // The text is a report link wrapped around the sharer's name, the city, the tile name and
        // the report's coordinates.
        Assert.Equal("[url=report:7]【玩家一号】分享了洛阳农田(10,20)的战报[/url]", (string)chat["text"]);
        SeeText("战报已分享");
    }

    [Fact]
    public void SharingAnAllianceBuildingsReportNamesTheBuildingAsItsRowDoes()
    {
        Wow3ReportPanel panel = OpenReports();
        JsonData chat = ShareToAlliance(panel, 1, "{'id':8,'win':0,'attack':{'id':'20002','total':100},'defend':{'id':'10001','total':60}}");
        // Report 8 has no coordinates, so they appear as (0,0), and the tile is named as its row
        // names it.
        Assert.Equal("[url=report:8]【玩家一号】分享了洛阳联盟要塞(0,0)的战报[/url]", (string)chat["text"]);
    }

    /// <summary>
    /// Path prefix of the target hub's tab buttons inside its scrolling menu.
    /// </summary>
    const string Menu = "menuBg/Scroll View/btnGrid/";

    // The seven days of login rewards, the first two in the given states.
    static string Days(int first, int second)
    {
        // Builds a JSON array for days 1 to 7 with the same reward. Day 1 gets state first, day 2
        // gets state second, and the rest get 0. For example, Days(2, 1) gives day 1 state 2, day
        // 2 state 1, and days 3 to 7 state 0.
        return "[" + string.Join(",", Enumerable.Range(1, 7).Select(d => "{'id':" + d + ",'reward':'mizunotama:5','state':" + (d == 1 ? first : d == 2 ? second : 0) + "}")) + "]";
    }

    Wow3TargetPanel OpenTargets()
    {
        LoginToIndex();
        // The state gets the login reward days with day 1 in state 1, and target_open is set to 1
        // so the target hub can be used.
        Reply("WorldWar_getinfo", WorldWarMapTests.State("", ",'login_reward':" + Days(1, 0)).Replace("\"target_open\":0", "\"target_open\":1"));
        main.showWorldWarPanel();
        // Waits until the tip id 5 that the day-1 state raises is in place before the hub opens.
        Until(() => Data.worldWar.loginTip == 5);
        R("WorldWar_getTargetList", "{'type':1,'rank':3,'list':[{'rank':1,'name':'张三','score':900},{'rank':2,'name':'李四','score':800}]}");
        R("WorldWar_cityRankEvent", "{'end_time':'12-20 22:00','close_time':'12-21 22:00','list':[{'rank':1,'name':'龙骑','score':500},{'rank':4,'name':'虎豹','score':120}]}");
        R("WorldWar_getFInfo", "{'score':120,'list':[{'rank':1,'name':'龙骑','score':3000},{'rank':2,'name':'虎豹','score':2000}]}");
        // Opening the hub asks only for target list type 1; the other replies are queued for tabs
        // the tests open later.
        main.showWow3TargetPanel();
        Assert.Equal(1, (int)Sent("WorldWar_getTargetList")["type"]);
        SeeText("我的排名：3");
        return Get<Wow3TargetPanel>();
    }

    [Fact]
    public void TheTargetsHubShowsEachListWithItsBadgesAndTheRules()
    {
        Wow3TargetPanel panel = OpenTargets();
        // The other lists ask for their data only when their tab opens them.
        Assert.Equal(0, Count("WorldWar_cityRankEvent") + Count("WorldWar_getFInfo"));
        Assert.False(panel.loginRewardPanel.gameObject.activeSelf);
        // Badges show on tab 1 and on tab 4, the login reward tab, while tab 14 is shown without
        // one.
        Assert.True(On(panel, Menu + "tabBtn1/Animation/tipNum"));
        Assert.True(On(panel, Menu + "tabBtn4/Animation/tipNum"));
        Assert.True(On(panel, Menu + "tabBtn4") && On(panel, Menu + "tabBtn14"));
        Assert.False(On(panel, Menu + "tabBtn14/Animation/tipNum"));
        SeeText("战力排行");
        Assert.Equal("张三", Text(Rows(panel.wonderPanel.scrollView)[0], "nameTxt"));
        R("WorldWar_getTargetList", "{'type':2,'rank':0,'list':[]}");
        Click(panel, Menu + "tabBtn10");
        Assert.Equal(2, (int)Sent("WorldWar_getTargetList")["type"]);
        // Opening tab 10 asks for target list type 2, and its badge is cleared.
        Assert.False(On(panel, Menu + "tabBtn10/Animation/tipNum"));
        Until(() => panel.wonderPanel.titleTxt.text == "杀敌排行");
        // An empty list with rank 0 shows "未上榜" as the player's rank.
        Assert.Equal("未上榜", panel.wonderPanel.myRankTxt.text);
        Click(panel, Menu + "tabBtn3");
        Assert.True(panel.ruleMsgPanel.gameObject.activeSelf);
        Assert.False(panel.wonderPanel.gameObject.activeSelf);
        // Leaving the hub shows the world-war screen with the badge on the targets button.
        Click(panel, "returnBtn");
        Assert.True(main._worldWarPanel.gameObject.activeSelf);
        Assert.True(main._worldWarPanel.transform.Find("targetBtn/tipSign").gameObject.activeSelf);
    }

    [Fact]
    public void TheCitySiegeRankingShowsRanksScoresAndRewards()
    {
        Wow3TargetPanel panel = OpenTargets();
        Click(panel, Menu + "tabBtn5");
        Sent("WorldWar_cityRankEvent");
        WowCityRankPanel rank = panel.cityRankPanel;
        // The child name really ends with a space, so the path needs it too.
        Assert.Equal("50积分", Text(rank, "excal1/Lv3GradeTxt "));
        SeeText("结算时间：12-20 22:00");
        Transform first = rank.transform.Find("Scroll View/Sprite/rank1Obj"), second = rank.transform.Find("Scroll View/Sprite (1)/rank2Obj");
        // Rank 1 is drawn with an image; rank 4 is drawn as a number label with its reward icon.
        Assert.True(On(first, "rankImg"));
        Assert.Equal("x900", Text(first, "rewardNum"));
        Assert.False(On(second, "rankImg"));
        Assert.Equal("4", Text(second, "rankLabel"));
        Assert.Equal("icon4", second.Find("rewardImg").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void ClaimingTheDailyLoginRewardRedrawsTheDaysAndClearsTheBadge()
    {
        Wow3TargetPanel panel = OpenTargets();
        Click(panel, Menu + "tabBtn4");
        // Opening the login tab clears its badge straight away, before any reward is claimed.
        Assert.False(On(panel, Menu + "tabBtn4/Animation/tipNum"));
        Wow3WonderItem day1 = panel.loginRewardPanel.grid.transform.Find("day1").GetComponent<Wow3WonderItem>();
        Wow3WonderItem day2 = panel.loginRewardPanel.grid.transform.Find("day2").GetComponent<Wow3WonderItem>();
        // The end date shown comes from the shared state, not from the login reward list.
        SeeText("活动结束时间：2026-12-31");
        Assert.Equal("第1天", day1.dayTxt.text);
        R("WorldWar_loginReward", "{'list':" + Days(2, 1) + "}");
        // Claiming sends the day's id, and the reply's list redraws every day.
        Click(day1.getBtn);
        Assert.Equal(1, (int)Sent("WorldWar_loginReward")["id"]);
        Until(() => day1.gotSign.activeSelf);
        // In the reply, day 1 has state 2 and shows as claimed, while day 2 has state 1 and shows
        // its claim button.
        Assert.True(day2.getBtn.activeSelf);
        // Once nothing is left to claim, tip id 5 is removed from the world-war tips.
        Assert.DoesNotContain(5, Data.worldWar.tipsList);
    }

    [Fact]
    public void TheSeasonShowsTheTopAlliancesTheirRewardsAndTheRules()
    {
        Wow3TargetPanel panel = OpenTargets();
        Click(panel, Menu + "tabBtn6");
        Sent("WorldWar_getFInfo");
        WowSeasonPanel season = panel.SeasonPanel;
        Transform first = season.transform.Find("bg/from/Sprite1/rank1Obj");
        // The first row's score comes from the season reply, so the test waits for it.
        Until(() => Text(first, "grade") == "3000");
        Assert.Equal("wow_rune_accelerate", first.Find("Grid/ItemBox1").GetComponent<ItemBox>().info.sysid);
        // The player's own alliance score of 120 fills the sixth row.
        Assert.Equal("120", Text(season, "bg/from/Sprite6/rank6Obj/grade"));
        Click(season, "bg/detBtn");
        // The details button swaps the ranking view (bg) for the rules view (bg2); the return
        // button swaps them back.
        Assert.False(On(season, "bg"));
        Assert.StartsWith("赛季中联盟占领城市", Text(season, "bg2/Scroll View/MsgTxt"));
        Click(season, "bg2/returnBtn");
        Assert.True(On(season, "bg"));
    }

    static string Member(string uid, string name, int pos)
    {
        // One alliance member in JSON; pos is the member's rank in the alliance, and 1 is held by
        // the leader.
        return "{'uid':'" + uid + "','role_name':'" + name + "','pos':" + pos + ",'city':1}";
    }

    Wow3UnionPanel OpenUnion()
    {
        LoginToIndex();
        main.showWorldWarPanel();
        // The player (10001) is at pos 1 in this alliance, which is what lets the leader-only
        // tests manage members and requests.
        R("WorldWar_allianceInfo", "{'info':{'id':'a1','name':'龙骑','level':3,'num':3,'max':50,'pos':1},'member':["
            + Member("10001", "玩家一号", 1) + "," + Member("20002", "张三", 2) + "," + Member("30003", "李四", 3) + "],"
            + "'apply':[{'uid':'40004','role_name':'王五'},{'uid':'50005','role_name':'赵六'}]}");
        main.showWow3UnionPanel("");
        // An empty id asks for the player's own alliance.
        Assert.Equal("", (string)Sent("WorldWar_allianceInfo")["id"]);
        SeeText("3/50");
        return Get<Wow3UnionPanel>();
    }

    [Fact]
    public void TheAlliancesCitiesAreListedFilteredByTypeAndLeadToTheMap()
    {
        Wow3UnionPanel union = OpenUnion();
        // One city of type 4 and one pass of type 1; the filter below is expected to keep only the
        // pass.
        R("WorldWar_getAllianceCity", "{'list':[{'name':'洛阳','type':4},{'name':'虎牢关','x':50,'y':60,'type':1}]}");
        Click(union.cityBtn);
        Sent("WorldWar_getAllianceCity");
        SeeText("总数:2");
        Wow3Union0ccupyPanel cities = union.transform.Find("occupyPanel").GetComponent<Wow3Union0ccupyPanel>();
        // Choosing the filter entry for passes narrows the total to 1.
        Click(cities.popupList.transform, "qualityType/Grid/selectListBtn103");
        SeeText("总数:1");
        Transform pass = Rows(cities.scrollView).Single();
        Assert.Equal("虎牢关", Text(pass, "nameTxt"));
        Assert.Equal("关隘", Text(pass, "armyTxt"));
        // The world-war screen is hidden first so the assertion below shows that the position
        // button reopened it.
        main._worldWarPanel.gameObject.SetActive(false);
        Click(pass.Find("posBtn"));
        Assert.True(main._worldWarPanel.gameObject.activeSelf);
        Assert.False(union.gameObject.activeSelf);
        main.showWow3UnionPanel("");
        Wait();
        // Reopening the alliance panel must not fetch the cities again; the list is fetched only
        // by the city button.
        Assert.Equal(1, Count("WorldWar_getAllianceCity"));
        Click(union.cityBtn);
        Click(cities, "returnBtn");
        // Returning from the city list shows the main alliance view again with its title restored.
        Assert.True(union.unionmain.activeSelf);
        Assert.Equal("联盟", union.modulartitleTxt.text);
    }

    [Fact]
    public void AlliancesAreBrowsedAppliedToWithdrawnAndSearched()
    {
        LoginToIndex();
        // expire is 2 s ahead on the role's clock, so the rejoin countdown shows first and then
        // hides.
        R("WorldWar_getAllianceList", "{'expire':" + (Data.role.local_time + 2) + ",'list':[{'id':'a1','name':'龙骑','num':20,'max':50,'city':1},{'id':'a2','name':'虎豹','apply':1}]}");
        main.showWow3UnionApplyPanel();
        SeeText("[u]龙骑");
        SeeText("后可再次加入联盟");
        // The rejoin cooldown ends on the role's clock.
        Until(() => !Get<Wow3UnionApplyPanel>().transform.Find("cdTxt").gameObject.activeSelf);
        Wow3UnionApplyPanel panel = Get<Wow3UnionApplyPanel>();
        Wow3UnionApplyItem dragons = Rows(panel.scrollView)[0].GetComponent<Wow3UnionApplyItem>(), tigers = Rows(panel.scrollView)[1].GetComponent<Wow3UnionApplyItem>();
        Assert.Equal("20/50", dragons.memberTxt.text);
        Assert.Equal("洛阳", dragons.cityTxt.text);
        R("WorldWar_apply", "{}");
        Click(dragons.applyBtn);
        // Type 1 applies and type 2 withdraws, each naming the alliance id.
        SentIs("WorldWar_apply", "{'type':1,'id':'a1'}");
        Until(() => dragons.cancelBtn.activeSelf && !dragons.applyBtn.activeSelf);
        Click(tigers.cancelBtn);
        Until(() => tigers.applyBtn.activeSelf);
        Assert.Equal(2, (int)Sent("WorldWar_apply")["type"]);
        // Tapping an alliance's name opens its info by id.
        Click(dragons.nameTxt);
        Assert.Equal("a1", (string)Sent("WorldWar_allianceInfo")["id"]);
        panel.inputTxt.text = "虎";
        R("WorldWar_apply2", "{'list':[{'id':'a2','name':'虎豹','num':8,'max':50,'city':2}]}");
        Click(panel.applyBtn);
        // The search sends the typed text as name; the reply replaces the whole list.
        Assert.Equal("虎", (string)Sent("WorldWar_apply2")["name"]);
        Until(() => Rows(panel.scrollView).Length == 1 && Rows(panel.scrollView)[0].GetComponent<Wow3UnionApplyItem>().memberTxt.text == "8/50");
    }

    [Fact]
    public void CreatingAnAllianceCutsTheNameAndOpensTheNewAlliance()
    {
        LoginToIndex();
        main.showWow3UnionApplyPanel();
        Wow3UnionApplyPanel panel = Get<Wow3UnionApplyPanel>();
        Click(panel.createBtn);
        Wow3UnionBuildPanel build = panel.buildPanel;
        // The seven-character name is submitted through the input, which cuts it to six characters
        // before the create button is pressed.
        build.inputTxt.value = "龙骑天下第一盟";
        build.inputTxt.Submit();
        R("WorldWar_createAlliance", "{}");
        Click(build.orangeBtn);
        // The created alliance is then opened as the player's own, with an empty id.
        Assert.Equal("龙骑天下第一", (string)Sent("WorldWar_createAlliance")["name"]);
        Assert.Equal("", (string)Sent("WorldWar_allianceInfo")["id"]);
        Assert.Equal("龙骑天下第一", Data.worldWar.alliance_id);
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(Get<Wow3UnionPanel>().gameObject.activeSelf);
    }

    [Fact]
    public void LeadersAcceptOrRejectJoinRequestsThatOthersDoNotSee()
    {
        Wow3UnionPanel union = OpenUnion();
        Click(union.applyBtn);
        Wow3UnionApplyDetailPanel requests = union.transform.Find("applyPanel").GetComponent<Wow3UnionApplyDetailPanel>();
        // Request rows show the applicant's name in a line built from "申请加入联盟".
        SeeText("王五申请加入联盟");
        R("WorldWar_agree", "{'uid':'40004'}");
        // Accepting sends the applicant's uid; the row is removed only after the reply.
        Click(Rows(requests.scrollView)[0].GetComponent<Wow3UnionApplyDetailItem>().okBtn);
        Assert.Equal("40004", (string)Sent("WorldWar_agree")["uid"]);
        Until(() => Rows(requests.scrollView).Length == 1);
        Wow3UnionApplyDetailItem last = Rows(requests.scrollView)[0].GetComponent<Wow3UnionApplyDetailItem>();
        Assert.Equal("赵六申请加入联盟", last.nameTxt.text);
        R("WorldWar_reject", "{'uid':'50005'}");
        Click(last.cancelBtn);
        Assert.Equal("50005", (string)Sent("WorldWar_reject")["uid"]);
        Until(() => Rows(requests.scrollView).Length == 0);
        Click(requests.returnBtn);
        Assert.True(union.unionmain.activeSelf);

        // In this alliance the player is at pos 3, so the join-requests button is hidden.
        R("WorldWar_allianceInfo", "{'info':{'id':'a2','name':'虎豹','level':1,'num':1,'max':50,'pos':3},'member':[],'apply':[]}");
        main.showWow3UnionPanel("a2");
        SeeText("1/50");
        Assert.False(union.applyBtn.activeSelf);
    }

    static Wow3UnionMemberItem MemberRow(Wow3UnionPanel union, string name)
    {
        // Member rows are matched by the name in their info; rows without info are skipped, so
        // this finds only filled rows.
        return union.GetComponentsInChildren<Wow3UnionMemberItem>().First(m => m._info != null && m._info.role_name == name);
    }

    [Fact]
    public void TheLeaderChangesRanksExpelsAfterConfirmingHandsOverWithTheCodeAndFindsAMember()
    {
        Wow3UnionPanel union = OpenUnion();
        Click(union.memberBtn);
        SeeText("李四");
        // The player's own row never offers an operate button.
        Assert.False(MemberRow(union, "玩家一号").opreateBtn.activeSelf);
        // Each pos maps to a title and a sprite: pos 2 uses "2icon" and its title, and pos 1 uses
        // "1icon".
        Assert.Equal("将军", Text(MemberRow(union, "张三"), "icon1/iconTxt"));
        Assert.Equal("2icon", MemberRow(union, "张三").transform.Find("icon1").GetComponent<UISprite>().spriteName);
        Click(MemberRow(union, "李四").opreateBtn);
        Wow3UnionEditPanel edit = union.GetComponentInChildren<Wow3UnionEditPanel>();
        Assert.Equal("管理成员：李四", edit.descTxt.text);
        // The edit panel counts used and total places for a rank and hides box6 for this member.
        Assert.Equal("(1/1)", edit.num1.text);
        Assert.False(edit.box6.gameObject.activeSelf);
        // box3 changes the rank: type 1 with the new pos 4 and the member's uid.
        edit.box3.value = true;
        R("WorldWar_op", "{'type':1,'pos':4,'uid':'30003'}");
        Click(edit.okBtn);
        SentIs("WorldWar_op", "{'type':1,'pos':4,'uid':'30003'}");
        Until(() => Text(MemberRow(union, "李四"), "icon1/iconTxt") == "精英");
        // After the change, Data.worldWar.position3 holds 1.
        Assert.Equal(1, Data.worldWar.position3);

        Click(MemberRow(union, "李四").opreateBtn);
        edit.box3.value = false;
        edit.box4.value = true;
        R("WorldWar_op", "{'type':3,'uid':'30003'}");
        Click(edit.okBtn);
        // Expelling (box4, type 3) asks through a dialog first; only its ok button sends the
        // request.
        Click(Get<Dialog>().okBtn);
        SentIs("WorldWar_op", "{'type':3,'uid':'30003'}");
        // The member list shrinks from 3 to 2, and the row for the expelled member is gone.
        Until(() => Data.worldWar.memberList.Count == 2);
        Assert.DoesNotContain(union.GetComponentsInChildren<Wow3UnionMemberItem>(), m => m._info != null && m._info.role_name == "李四");

        Click(MemberRow(union, "张三").opreateBtn);
        edit.box4.value = false;
        edit.box5.value = true;
        Click(edit.okBtn);
        Assert.True(edit.Wow3UnionTransferPanel.activeSelf);
        // Handing over leadership (box5) needs a code typed into the transfer panel; 7 is refused
        // with a message naming 8.
        edit.inputTxt.value = "7";
        Click(edit, "Wow3UnionTransferPanel/bg/OrangeBtn");
        SeeText("输入错误，请输入8确认转让");
        // The no button closes the transfer panel, so okBtn is pressed again to reopen it.
        Click(edit, "Wow3UnionTransferPanel/bg/noBtn");
        Assert.False(edit.Wow3UnionTransferPanel.activeSelf);
        Click(edit.okBtn);
        edit.inputTxt.value = "8";
        R("WorldWar_op", "{'type':2,'uid':'20002'}");
        Click(edit, "Wow3UnionTransferPanel/bg/OrangeBtn");
        SentIs("WorldWar_op", "{'type':2,'uid':'20002'}");
        Until(() => Text(MemberRow(union, "张三"), "icon1/iconTxt") == "盟主");
        Assert.Equal("1icon", MemberRow(union, "张三").transform.Find("icon1").GetComponent<UISprite>().spriteName);
        // After the handover, the new leader shows the pos 1 title and sprite, and the player's
        // own pos becomes 3, so the leader row loses its operate button.
        Assert.Equal(3, Data.worldWar.allianceInfo.pos);
        Assert.False(MemberRow(union, "张三").opreateBtn.activeSelf);

        main._worldWarPanel.gameObject.SetActive(false);
        // The go button on a member row closes the alliance panel and returns to the world-war
        // screen.
        Click(MemberRow(union, "张三").goBtn);
        Assert.False(union.gameObject.activeSelf);
        Assert.True(main._worldWarPanel.gameObject.activeSelf);
    }

    [Fact]
    public void TheWorkshopShowsItsSlotsCraftsSpeedsUpCollectsAndLeadsToTheScience()
    {
        LoginToIndex();
        main.showWorldWarPanel();
        // Tech 20 at level 1 matches a workshop max of 2, so the third slot is locked.
        R("WorldWar_tech", "{'list':[{'id':20,'level':1}]}");
        // Slot 1 is crafting with 600 s left, and slot 2 is empty.
        R("WorldWar_workshop", "{'max':2,'list':[{'slot':1,'type':1,'expire':" + (Data.role.local_time + 600) + "}]}");
        main.showWorkShopPanel();
        // The workshop does not ask for the tech list; only the jump at the end does.
        Assert.Null(Sent("WorldWar_tech"));
        Sent("WorldWar_workshop");
        Wow3WorkshopPanel shop = Get<Wow3WorkshopPanel>();
        Wow3WorkshopItem[] items = shop.items.ToArray();
        Until(() => items[0].accelerteTxt.text == "加速60分钟");
        Assert.Equal("点击打造符文", items[1].timeTxt.text);
        Assert.Equal("研究符文工坊解锁第3个打造位", Text(items[2].lockGo.transform, "lockTxt"));
        Assert.False(items[2].making.activeSelf || items[2].makeEnd.activeSelf || items[2].completeGo.activeSelf);
        // Pressing the material icon sets NGUI's tooltip text to the material's name and
        // description.
        UIEventListener.Get(shop.mizunotama).onPress(shop.mizunotama, true);
        Assert.Equal("水之魂\n打造水之符文的材料", UITooltip.current);

        R("WorldWar_makeRune", "{'slot':2,'type':2,'expire':" + (Data.role.local_time + 900) + "}");
        Click(items[1].addBtn);
        // The add button opens the formula picker, and its second type button sends the craft for
        // slot 2.
        Click(items[1].wow3WorkshopFormula.transform.Find("typeBtn2"));
        SentIs("WorldWar_makeRune", "{'slot':2,'type':2}");
        Until(() => items[1].making.activeSelf && !items[1].addBtn.gameObject.activeSelf);

        R("WorldWar_speedRune", "{'slot':1,'done':1,'expire':0}");
        Click(items[0].accelerateBtn);
        // The speed-up asks for diamonds in a dialog before sending; the request carries gold 1.
        DiamondsDialog dialog = Get<DiamondsDialog>();
        Assert.Equal("花费50钻石加速打造？", dialog.descTxt.text);
        Click(dialog.okBtn);
        SentIs("WorldWar_speedRune", "{'slot':1,'gold':1}");
        SeeText("加速成功");
        // done 1 in the reply ends crafting, so slot 1 shows its collect state.
        Until(() => items[0].makeEnd.activeSelf);
        R("WorldWar_pickRune", "{'slot':1}");
        Click(items[0].makeEnd);
        Assert.Equal(1, (int)Sent("WorldWar_pickRune")["slot"]);
        // Collecting sends the slot number and returns the slot to its empty state with the add
        // button.
        Until(() => items[0].addBtn.gameObject.activeSelf && !items[0].makeEnd.activeSelf);

        // The locked slot offers to go to the science screen; accepting requests the tech list,
        // closes the workshop and opens the science tab that holds the workshop tech.
        Click(items[2].lockGo);
        Click(Get<Dialog>().okBtn);
        Sent("WorldWar_tech");
        Assert.False(shop.gameObject.activeSelf);
        Assert.True(Get<Wow3MainPanel>().sciencePanel.tabBtn3.value);
    }

    [Fact]
    public void PushesFinishAConscriptionOrAMarchOnTheTroopCards()
    {
        Wow3MainPanel city = OpenCity();
        Wow3MainItem first = city.sciencePanel.downGrid.Find("mainItem1").GetComponent<Wow3MainItem>();
        // A finish push with state 1 for troop 1 changes its card to "就绪".
        server.Push("WorldWar_finish", "{\"troop\":1,\"state\":1}");
        Until(() => Text(first, "stateTxt") == "就绪");
        // Troop 1 conscripting with hero 12: the last conscription done frees it.
        PushConscripting(Troops);
        Until(() => Text(first, "stateTxt") != "就绪");
        // The hero object is taken before the push; the asserts below show the push updates this
        // same object in place.
        WorldWarData.NewTroopHeroInfo hero = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[12];
        // The push maps hero ids to new soldier counts; hero 12 gets 150 and its conscription is
        // cleared.
        server.Push("WorldWar_conscriptdone", "{\"list\":{\"12\":150}}");
        Until(() => Text(first, "stateTxt") == "空闲");
        Assert.Equal(150, hero.num);
        Assert.Equal(0, hero.conscript);
    }

    // Pushes the troops with troop 1 conscripting and hero 12 in it conscripting.
    void PushConscripting(string troops)
    {
        // Marks troop 1 as state 1 and gives hero 12 a conscript of 100 by inserting fields after
        // their keys; both must be there for the card to show the troop as busy.
        server.Push("WorldWar_troop", J(troops.Replace("'id':1,", "'id':1,'state':1,").Replace("'pos':2,", "'pos':2,'conscript':100,")));
    }

    [Fact]
    public void AConscriptionFinishingWithThreeTroopsFreesTheTroopAndLeavesTheFourthSlotLocked()
    {
        Wow3MainPanel city = OpenCity();
        Wow3MainItem first = city.sciencePanel.downGrid.Find("mainItem1").GetComponent<Wow3MainItem>();
        // Dropping troop 4 leaves three troops, so the fourth card is drawn locked with its black
        // cover.
        PushConscripting(Troops.Replace(",{'id':4}", ""));
        Until(() => On(city.sciencePanel, "downGrid/mainItem4/black") && Text(first, "stateTxt") != "空闲");
        server.Push("WorldWar_conscriptdone", "{\"list\":{\"12\":150}}");
        Until(() => Text(first, "stateTxt") == "空闲");
        // Freeing troop 1 redraws the cards, and the fourth card must still be covered.
        Assert.True(On(city.sciencePanel, "downGrid/mainItem4/black"));
    }
}
