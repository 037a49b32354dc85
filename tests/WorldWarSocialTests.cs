/*
 * Drives the world-war social screens through the game's main object and a scripted server: the
 * marriage board, the diplomacy window, the mail panels, contacts, ranking tabs, troop rows and a
 * set of dialogs. Each test logs in, opens a panel with a main.show call, then clicks objects
 * found by hierarchy path and checks labels, sprites, active flags and the requests recorded by
 * server. Replies are queued with Reply before the action that sends the matching request.
 * Engine.StepUntil steps frames until its condition holds, and its false result fails the test.
 * Most marriage tests alter the shared Board JSON, whose three posts have ids 7, 8 and 9, by plain
 * string replacement.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldWarSocialTests : GameTest
{
    // The player (10001) has posted and been proposed to by 20002; 30003 posts alone; 40004 and 50005 are married.
    const string Board = "{\"state\":1,\"spouse\":\"\",\"max\":5,\"num\":2,\"list\":["
        + "{\"id\":7,\"state\":1,\"uid\":\"10001\",\"target\":\"20002\",\"role_name1\":\"玩家一号\",\"role_name2\":\"小红\",\"mod1\":\"1001\",\"mod2\":\"1002\",\"quality1\":3,\"quality2\":4,\"level1\":30,\"level2\":28,\"pos1\":1,\"pos2\":4,\"online1\":1,\"online2\":0},"
        + "{\"id\":8,\"state\":1,\"uid\":\"30003\",\"target\":\"\",\"role_name1\":\"阿明\",\"role_name2\":\"\",\"mod1\":\"1003\",\"quality1\":2,\"level1\":25,\"pos1\":3,\"online1\":0},"
        + "{\"id\":9,\"state\":2,\"uid\":\"40004\",\"target\":\"50005\",\"role_name1\":\"大壮\",\"role_name2\":\"小美\",\"mod1\":\"1004\",\"mod2\":\"1005\",\"quality1\":1,\"quality2\":1,\"level1\":40,\"level2\":41,\"pos1\":2,\"pos2\":4,\"online1\":1,\"online2\":1}]}";

    T Panel<T>(string name) where T : Component
    {
        // Transform.Find returns null for a missing child, so a wrong panel name ends in a
        // NullReferenceException here rather than a failed assertion.
        return main.transform.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Paths are relative to the marriage panel under main, so callers pass only the part below it,
    /// such as "Sprite/nameTxt".
    /// </summary>
    Transform OnBoard(string path) { return main.transform.Find("WorldWarMarriagePanel/" + path); }

    static UILabel Label(Transform t) { return t.GetComponent<UILabel>(); }

    List<WorldWarMarriageItem> Rows()
    {
        // GetComponentsInChildren also collects rows on inactive children, and it returns them in
        // hierarchy order.
        return OnBoard("ScrollView/grid").GetComponentsInChildren<WorldWarMarriageItem>().ToList();
    }

    /// <summary>
    /// Single throws if no row has the id, or if more than one does, so a reload that duplicated
    /// rows would fail any test that looks up a row.
    /// </summary>
    WorldWarMarriageItem Row(int id) { return Rows().Single(r => r._info.id == id); }

    /// <summary>The row's state button: its sprite picks the action, its label names it.</summary>
    static void StateButton(WorldWarMarriageItem row, string sprite, string label)
    {
        Assert.Equal(sprite, row.transform.Find("divorceBtn").GetComponent<UISprite>().spriteName);
        Assert.Equal(label, Label(row.transform.Find("divorceBtn/txt")).text);
    }

    /// <summary>
    /// Returns the GameObject so that callers can both click it and read activeSelf.
    /// </summary>
    static GameObject Child(Component c, string path) { return c.transform.Find(path).gameObject; }

    /// <summary>
    /// The optional bag JSON is spliced into the login reply just before its "role" key, so the
    /// player starts with those items. The board reply is queued before the panel opens, because
    /// opening the panel sends Union_marriage.
    /// </summary>
    void OpenBoard(string board = Board, string bag = "{}")
    {
        // For example, bag "{\"ring_forever\":2}" turns "\"role\":" into
        // "\"bag\":{\"ring_forever\":2},\"role\":".
        server.SetReply("Role_logins", RoleLogins.Replace("\"role\":", "\"bag\":" + bag + ",\"role\":"));
        Reply("Union_marriage", board);
        LoginToIndex();
        main.showWorldWarMarriagePanel();
        Sent("Union_marriage");
        // Board has three posts, so three rows means the reply has been turned into items.
        Assert.True(Engine.StepUntil(() => Rows().Count == 3, 5), "the board never showed");
    }

    /// <summary>Presses the button of the panel that the Index stage loaded, and checks whether the panel is still open.</summary>
    void Press(string panel, string button, bool open)
    {
        // The panel must already be open. A panel that failed to load, or that is inactive, fails
        // the first assert before any click happens.
        GameObject go = main.transform.Find(panel).gameObject;
        Assert.True(go.activeSelf, panel + " is not open");
        Click(go.transform.Find(button).gameObject);
        // When open is false, the button must have closed the panel. When open is true, the panel
        // must still be showing after the click.
        Assert.True(go.activeSelf == open, panel + "/" + button);
    }

    /// <summary>
    /// Counts every recorded request with this command name, so repeated sends can be told apart
    /// from a single one.
    /// </summary>
    int SentCount(string cmd) { return server.Received.Count(r => r.Key == cmd); }

    [Fact]
    public void MarriageBoardShowsSlotsSpouseAndPostsAndReloadsOnNotify()
    {
        OpenBoard();
        // The numbers line up with the board reply: three posts in the list, max 5 and num 2. The
        // hex codes in brackets are NGUI colour tags.
        Assert.Equal("3/(5[00FF00]+2[FFFFFF])", Label(OnBoard("Sprite/numberTxt")).text);
        Assert.Equal("暂无伴侣", Label(OnBoard("Sprite/nameTxt")).text);
        Assert.Equal("已额外增加2个征婚名额，最多可增加5个", Label(OnBoard("descriptionTxt")).text);
        // The board reply's top-level state is copied into the player's marriage data.
        Assert.Equal(1, Data.knight.marryData.state);
        Assert.False(OnBoard("marryPanel").gameObject.activeSelf);
        Assert.False(OnBoard("buyringPanel").gameObject.activeSelf);

        WorldWarMarriageItem mine = Row(7);
        // The reply gives quality 3 and quality 4 for the two people in this post, and their names
        // carry different colour tags.
        Assert.Equal("[00A2FF]玩家一号[-]", Label(mine.transform.Find("nameTxt1")).text);
        Assert.Equal("[C800FF]小红[-]", Label(mine.transform.Find("nameTxt2")).text);
        // The partner's level is taken from level2 (28), not from level1 (30).
        Assert.Equal("28", Label(mine.transform.Find("nameTxt2/heroLv2")).text);
        Assert.Equal("dtz", mine.transform.Find("Avatar1/posSp").GetComponent<UISprite>().spriteName);
        Assert.False(Child(mine, "nameTxt2/Avatar2/posSp").activeSelf);
        Assert.Equal("在线", Label(mine.transform.Find("statusTxt1")).text);
        Assert.Equal("离线", Label(mine.transform.Find("nameTxt2/statusTxt2")).text);
        // The partner's avatar sprite is the post's mod2 value.
        Assert.Equal("1002", mine.transform.Find("nameTxt2/Avatar2").GetComponent<UISprite>().spriteName);
        // A post with no partner hides the partner block.
        Assert.False(Child(Row(8), "nameTxt2").activeSelf);
        Assert.Equal("gjqs", Row(8).transform.Find("Avatar1/posSp").GetComponent<UISprite>().spriteName);

        // The second reply names a spouse, so the spouse label can only change if the board is
        // fetched again.
        Reply("Union_marriage", Board.Replace("\"spouse\":\"\"", "\"spouse\":\"小红\""));
        server.Push("Union_marrynotify", "{}");
        // The push carries no data, so the client must answer it by sending Union_marriage again;
        // this is its second send, after the one made on opening.
        Assert.True(Engine.StepUntil(() => SentCount("Union_marriage") == 2, 5));
        Assert.True(Engine.StepUntil(() => Label(OnBoard("Sprite/nameTxt")).text == "小红", 5));
        // After the reload there are still three rows, so the list was rebuilt rather than
        // appended to.
        Assert.Equal(3, Rows().Count);
    }

    [Fact]
    public void PostButtonsFollowStateAndOwnerAndSendTheirActions()
    {
        OpenBoard();
        // My post with a proposal: the ring marries, the small button is the owner's marry request.
        WorldWarMarriageItem mine = Row(7);
        StateButton(mine, "ring", "结婚");
        Assert.False(Child(mine, "ApplicationBtn").activeSelf);
        Click(Child(mine, "divorceBtn"));
        // Clicking the big button on the player's own proposed post sends Union_marry with type 1.
        Assert.Equal(1, (int)Sent("Union_marry")["type"]);
        Click(Child(mine, "smallBtn"));
        // The small button's send is waited for by count, so the type read next belongs to the
        // second request.
        Assert.True(Engine.StepUntil(() => SentCount("Union_marry") == 2, 5));
        Assert.Equal(2, (int)Sent("Union_marry")["type"]);

        // Someone else's open post: propose with its id; no small button.
        WorldWarMarriageItem open = Row(8);
        // Post 8 is open, with no partner, and was posted by 30003, not by the player.
        StateButton(open, "marriage", "征婚中");
        Assert.False(Child(open, "smallBtn").activeSelf);
        Click(Child(open, "ApplicationBtn"));
        // The proposal carries the id of the post's entry, 8, rather than a uid.
        Assert.Equal(8, (int)Sent("Union_propose")["id"]);

        // Someone else's marriage shows "lover", and tapping it sends nothing.
        WorldWarMarriageItem married = Row(9);
        StateButton(married, "lover", "恩爱中");
        // The request count is taken before the tap and compared after waiting, which shows the
        // tap sends nothing at all.
        int before = server.Received.Count;
        Click(Child(married, "divorceBtn"));
        Wait(5);
        Assert.Equal(before, server.Received.Count);

        // Either partner's profile opens.
        Click(Child(married, "nameTxt2/lookIcon2"));
        // Each look icon opens the profile of its own side of the post: uid for the first, target
        // for the second.
        Assert.Equal("50005", Panel<PlayerInfoPanel>("PlayerInfoPanel").uid);
        Click(Child(married, "lookIcon1"));
        Assert.Equal("40004", Panel<PlayerInfoPanel>("PlayerInfoPanel").uid);
    }

    [Fact]
    public void MarriedPartnerDivorcesAfterConfirmingAndAnOwnLonePostIsWithdrawn()
    {
        // Post 9's target becomes the player (10001), and post 7 loses its target, so it becomes a
        // lone post by the player.
        OpenBoard(Board.Replace("\"target\":\"50005\"", "\"target\":\"10001\"").Replace("\"target\":\"20002\"", "\"target\":\"\""));
        // I am the target of a state-2 post: divorce after the dialog.
        WorldWarMarriageItem married = Row(9);
        // A married post where the player is the target shows the divorce sprite instead of the
        // lover one.
        StateButton(married, "divorce", "离婚");
        Assert.False(Child(married, "smallBtn").activeSelf);
        Click(Child(married, "divorceBtn"));
        Dialog dialog = Object.FindObjectOfType<Dialog>();
        Assert.Equal("确定要离婚吗？", dialog.descTxt.text);
        Click(dialog.cancelBtn);
        Wait(5);
        // Cancelling the confirmation sends nothing, so Union_cancel is only sent after okBtn.
        Assert.Equal(0, SentCount("Union_cancel"));
        Click(Child(married, "divorceBtn"));
        Click(Object.FindObjectOfType<Dialog>().okBtn);
        Sent("Union_cancel");

        // My own post with nobody yet: only withdraw shows.
        WorldWarMarriageItem mine = Row(7);
        // A lone post of the player's own shows a waiting text and only the withdraw button.
        Assert.Equal("等待有缘人", Label(mine.transform.Find("NotimeTxt")).text);
        Assert.False(Child(mine, "ApplicationBtn").activeSelf);
        Assert.False(Child(mine, "smallBtn").activeSelf);
        Click(Child(mine, "cancelBtn"));
        // The withdraw click is the second Union_cancel, after the divorce above.
        Assert.True(Engine.StepUntil(() => SentCount("Union_cancel") == 2, 5));
    }

    [Fact]
    public void MatchmakingNeedsSingleStateAndARingThenBuysRingsAndSendsTheMatch()
    {
        // The top-level state 0 is the only state in these tests where matchmaking is allowed; the
        // player also starts with two rings.
        OpenBoard(Board.Replace("\"state\":1,\"spouse\"", "\"state\":0,\"spouse\""), "{\"ring_forever\":2}");
        WorldWarMarryPanel marry = Panel<WorldWarMarryPanel>("WorldWarMarriagePanel/marryPanel");
        Click(OnBoard("AppBtn").gameObject);
        Assert.True(marry.gameObject.activeSelf);
        // The ring count on the panel comes from the bag given at login (2).
        Assert.Equal("拥有永恒之戒：2", Label(marry.transform.Find("consumeTxt")).text);

        // The buy reply returns a bag with three rings, and the label is expected to show the
        // count from that reply.
        Reply("Union_buyring", "{\"bag\":{\"ring_forever\":3}}");
        Click(Child(marry, "addBtn"));
        Dialog dialog = Object.FindObjectOfType<Dialog>();
        Assert.Equal("是否花费500钻石购买一枚永恒之戒？", dialog.descTxt.text);
        Click(dialog.okBtn);
        Sent("Union_buyring");
        // The label changes from 2 to 3 only after the buy reply arrives, so the test waits for
        // it.
        Assert.True(Engine.StepUntil(() => Label(marry.transform.Find("consumeTxt")).text == "拥有永恒之戒：3", 5));

        Click(Child(marry, "okBtn"));
        Sent("Union_match");
        // Sending the match closes the marry panel.
        Assert.False(marry.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(1, "{\"ring_forever\":1}", "你已有伴侣或正在征婚")]
    [InlineData(0, "{}", "征婚需要一枚永恒之戒")]
    public void MatchmakingIsRefusedWhenNotSingleOrWithoutARing(int state, string bag, string tip)
    {
        OpenBoard(Board.Replace("\"state\":1,\"spouse\"", "\"state\":" + state + ",\"spouse\""), bag);
        WorldWarMarryPanel marry = Panel<WorldWarMarryPanel>("WorldWarMarriagePanel/marryPanel");
        Click(OnBoard("AppBtn").gameObject);
        SeeText(tip);
        Assert.False(marry.gameObject.activeSelf);
    }

    [Fact]
    public void DiplomacyWindowShowsTheMemberListOrTheDiplomacyViewByType()
    {
        LoginToIndex();
        // Type 1 shows the member list only.
        main.showWorldWarDiplomacyPanel(1);
        WorldWarDiplomacyPanel window = Panel<WorldWarDiplomacyPanel>("WorldWarDiplomacyPanel");
        Assert.True(Child(window, "memberlistPanel").activeSelf);
        Assert.False(Child(window, "dipPanel").activeSelf);
        Assert.False(Child(window, "marriagePanel").activeSelf);
        Wait();
        // The member list view does not fetch the marriage board.
        Assert.DoesNotContain(server.Received, r => r.Key == "Union_marriage");

        main.showWorldWarDiplomacyPanel(2);
        Assert.False(Child(window, "memberlistPanel").activeSelf);
        Assert.True(Child(window, "dipPanel").activeSelf);

        // Type 3 opens the marriage board, which asks for its list.
        Reply("Union_marriage", Board);
        main.showWorldWarDiplomacyPanel(3);
        Assert.False(Child(window, "dipPanel").activeSelf);
        Assert.True(Child(window, "marriagePanel").activeSelf);
        Sent("Union_marriage");
        // The marriage rows are counted inside the diplomacy window's own marriagePanel, not
        // inside the standalone board.
        Assert.True(Engine.StepUntil(() => window.transform.Find("marriagePanel/ScrollView/grid").GetComponentsInChildren<WorldWarMarriageItem>().Length == 3, 5));
        Press("WorldWarDiplomacyPanel", "returnBtn", false);
    }

    [Fact]
    public void MailMenuAndEachDetailViewShowAndClose()
    {
        LoginToIndex();
        main.showWorldWarGenPanel();
        // The mail menu button keeps the general panel open, and the return button closes it.
        Press("WorldWarGenPanel", "ScrollView/btnGrid1/mailBtn1", true);
        Press("WorldWarGenPanel", "returnBtn", false);

        // All seven detail views are opened first, and each one is then closed by its own
        // closeBtn.
        main.showWorldWarDetailsPanel();
        main.showWorldWarDetdefendPanel();
        main.showWorldWarDetdselfPanel();
        main.showWorldWarDetenemyPanel();
        main.showWorldWarDetprivatePanel();
        main.showWorldWarWritePanel();
        main.showWorldWarDetresourcesPanel();
        foreach (string name in new[] { "WorldWarDetailsPanel", "WorldWarDetdefendPanel", "WorldWarDetdselfPanel", "WorldWarDetenemyPanel", "WorldWarDetprivatePanel", "WorldWarWritePanel", "WorldWarDetresourcesPanel" })
        {
            Press(name, "closeBtn", false);
        }
    }

    [Fact]
    public void ContactsAddedFromProfilesShowAsFriendsAndInTheMailPickerWhichAddressesTheMail()
    {
        LoginToIndex();
        foreach (string[] contact in new[] { new[] { "20002", "小红" }, new[] { "30003", "阿明" } })
        {
            // The profile reply's role_name becomes the label that the loop waits for, which shows
            // the profile loaded before addBtn is pressed.
            Reply("WorldWar_role", "{\"role_name\":\"" + contact[1] + "\",\"alliance\":\"\",\"power\":1,\"text\":\"\",\"mod\":\"m1\",\"quality\":1,\"city\":1}");
            main.showWow3InformationPanel(contact[0], 1);
            Assert.True(Engine.StepUntil(() => Label(main.transform.Find("Wow3InformationPanel/gpnameTxt")).text == contact[1], 5));
            Reply("WorldWar_setContact", "{}");
            // Adding a contact keeps the profile panel open. The contact appears in
            // Data.worldWar.contactList only after the setContact reply.
            Press("Wow3InformationPanel", "addBtn", true);
            Assert.True(Engine.StepUntil(() => Data.worldWar.contactList.Any(c => c.uid == contact[0]), 5));
        }
        main.showWorldWarPanel();
        Wow3UnFirenScrollView friends = main._worldWarPanel.friendScrollView;
        // One frame is stepped so the friend list can build its rows before they are read.
        Engine.Step();
        // Friends are listed in the order they were added.
        Assert.Equal(new[] { "小红", "阿明" }, friends.grid.GetComponentsInChildren<Wow3firendItem>().Select(r => r.nameTxt.text));
        // The template item stays hidden, so only the real rows are counted.
        Assert.False(friends.itemObject.activeSelf);

        main.showWow3EmailContactsPanel();
        SeeText("小红");
        ContactsScrollItem[] rows = main.transform.Find("Wow3EmailContactsPanel/ScrollView/grid").GetComponentsInChildren<ContactsScrollItem>();
        Assert.Equal(new[] { "小红", "阿明" }, rows.Select(r => r.nameTxt.text));

        // Picking the second contact closes the picker and fills the write panel with that
        // contact's name.
        Click(rows[1]);
        Assert.False(main.transform.Find("Wow3EmailContactsPanel").gameObject.activeSelf);
        Assert.Equal("阿明", Label(main.transform.Find("Wow3EmailWritePanel/nameTxt")).text);
        Assert.True(main.transform.Find("Wow3EmailWritePanel").gameObject.activeSelf);
    }

    [Fact]
    public void RankingTabsMarkTheChosenCategory()
    {
        LoginToIndex();
        main.showWorldWarRankPanel(3);
        Transform grid = main.transform.Find("WorldWarRankPanel/ScrollView2/bottomGrid");
        // Tabs are numbered from 1, so opening rank category 3 should mark only the third sign.
        bool[] marks = Enumerable.Range(1, 4).Select(i => grid.Find("bottomItem" + i + "/selectSign").gameObject.activeSelf).ToArray();
        Assert.Equal(new[] { false, false, true, false }, marks);
        main.showWorldWarRankPanel(1);
        marks = Enumerable.Range(1, 4).Select(i => grid.Find("bottomItem" + i + "/selectSign").gameObject.activeSelf).ToArray();
        Assert.Equal(new[] { true, false, false, false }, marks);
    }

    [Fact]
    public void TroopRowsShowTheLeaderAndTheMarchState()
    {
        Reply("RoleHero_getHeros", "{\"heros\":[{\"pid\":11,\"id\":101,\"name\":\"赵云\",\"quality\":3},{\"pid\":12,\"id\":102,\"name\":\"关羽\",\"quality\":3}]}");
        string[] icons = { "Garrison", "rapid march", "attack a city", "rapid march", "hoarding1x", "Garrison" };
        // The index in Select becomes each march's state, which gives six marches with states 0 to
        // 5 led by hero pid 11. States 1 and 3 share an icon, and so do 0 and 5.
        string marches = string.Concat(icons.Select((_, state) => "{\"leader\":11,\"state\":" + state + ",\"place\":1},"));
        // A seventh march, led by pid 12, is appended with state 2 and no place.
        Reply("WorldWar_getinfo", WorldWarMapTests.State().Replace("\"war\":[]", "\"war\":[" + marches + "{\"leader\":12,\"state\":2}]"));
        LoginToIndex();
        main.showWorldWarPanel();
        WorldWarTroopScrollView list = main._worldWarPanel.troopScrollView;
        Assert.False(list.itemObject.activeSelf);

        WorldWarTroopItem[] rows = null;
        // Seven rows are expected: six for the marches of hero 11 and one for hero 12.
        Assert.True(Engine.StepUntil(() => (rows = list.grid.GetComponentsInChildren<WorldWarTroopItem>()).Length == 7, 5));
        for (int state = 0; state < icons.Length; state++)
        {
            Assert.Equal("赵云", Label(rows[state].transform.Find("nameTxt")).text);
            // Row order matches reply order, so row i shows the icon for state i.
            Assert.Equal(icons[state], rows[state].transform.Find("iconSp").GetComponent<UISprite>().spriteName);
        }
        Assert.Equal("关羽", Label(rows[6].transform.Find("nameTxt")).text);

        main.showWorldWarTroopPanel();
        Press("WorldWarTroopPanel", "closeBtn", false);
    }

    [Fact]
    public void DialogsShowAndOnlyThoseWithACloseButtonClose()
    {
        LoginToIndex();
        main.showWorldWarDeclarationPanel();
        main.showWorldWarRecallPanel();
        main.showWorldWarCollectresPanel();
        main.showWorldWarMilitaryPanel();
        main.showWorldWarSpyPanel();
        Press("WorldWarDeclarationPanel", "OrangeBtn", true);
        // The orange button keeps the declaration dialog open, while cancel closes it; the dialog
        // is then reopened to test closeBtn.
        Press("WorldWarDeclarationPanel", "cancelBtn", false);
        main.showWorldWarDeclarationPanel();
        Press("WorldWarDeclarationPanel", "closeBtn", false);
        // The recall dialog stays open after okBtn and closes only with closeBtn.
        Press("WorldWarRecallPanel", "okBtn", true);
        Press("WorldWarRecallPanel", "closeBtn", false);
        // The choice menus and the spy dialog only log their buttons.
        Press("WorldWarCollectresPanel", "SelectBtn1", true);
        Press("WorldWarMilitaryPanel", "btnGrid2/SelectBtn4", true);
        Press("WorldWarSpyPanel", "closeBtn", true);
    }
}
