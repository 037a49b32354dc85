// The guild (tournament, settings, members), the king war, the land war rewards, the adventure
// world map and the guide, reached from the Index stage as the game reaches them.
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class GuildWorldTests : GameTest
{
    /// <summary>
    /// Unity's FindObjectOfType returns only an active object, so a closed panel reads as null
    /// here. The tests use this both to reach an open panel and, as with the lineup editor, to
    /// prove that a panel never opened.
    /// </summary>
    static T Panel<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    // ---- guild tournament ----

    static string Match(string left, string right, int win, string combatid, int self = 0)
    {
        // One finished bracket match. In the first test, win 0 carries the left side forward and
        // win 1 the right: 青龙 (win 0) lights line1 and 玄武 (win 1) lights line4. self 1 marks the
        // guild's own side, which is drawn in [00ff00]. combatid is the replay id, and an empty
        // one makes a match with no replay.
        return J("{'left':'" + left + "','right':'" + right + "','done':1,'win':" + win + ",'combatid':'" + combatid + "','self':" + self + "}");
    }

    static string Tournament(string members, string race5 = "", int agree = 1)
    {
        // Builds the tournament reply: race1 holds the two first-round matches, race2 and race4
        // one later match each, race5 the champion's name and members the lineup. agree 1 lets the
        // player like the champion, and reward 1 lights the glow on the reward box.
        return J("{'state':0,'last':'烈焰军团','next_time':1765703600,'reward':1,'agree':" + agree + ",'race5':'" + race5 + "',")
            + "\"race1\":[" + Match("青龙", "白虎", 0, "c1", 1) + "," + Match("朱雀", "玄武", 1, "") + "],"
            + "\"race2\":[" + Match("青龙", "玄武", 1, "c2") + "],"
            + "\"race4\":[" + Match("玄武", "麒麟", 1, "c4") + "],"
            + "\"members\":" + members + "}";
    }

    /// <summary>
    /// Two members: 关羽 at place 1 with quality 4 ([C800FF]) and weapon type 2 (sprite type2), and
    /// 张飞 at place 3 with quality 2 ([00FF00]). Place 2 is empty and reads 未上阵. The tests move
    /// members by replacing a pos value in this text.
    /// </summary>
    const string Lineup = "[{\"uid\":\"10001\",\"pos\":1,\"name\":\"关羽\",\"quality\":4,\"weapon_type\":2},{\"uid\":\"10002\",\"pos\":3,\"name\":\"张飞\",\"quality\":2,\"weapon_type\":1}]";

    KnightDuelPanel OpenTournament(string reply)
    {
        LoginToIndex();
        // The reply is held before the panel is shown, because showing it sends UnionRace_getinfo
        // at once.
        Reply("UnionRace_getinfo", reply);
        main.showKnightDuelPanel();
        Sent("UnionRace_getinfo");
        KnightDuelPanel duel = Panel<KnightDuelPanel>();
        // KnightBtn1 reads 待定 until the reply is drawn, so waiting for it to change waits for the
        // bracket.
        Assert.True(Engine.StepUntil(() => Text(duel, "bg/KnightBtn1/nameTxt") != "待定"));
        return duel;
    }

    [Fact]
    public void TheTournamentShowsTheBracketAndLineupAndTheOfficerSetsTheLineupAndWatchesReplays()
    {
        KnightDuelPanel duel = OpenTournament(Tournament(Lineup));
        Assert.Equal("[00ff00]青龙", Text(duel, "bg/KnightBtn1/nameTxt"));
        Assert.Equal("[ffffff]玄武", Text(duel, "bg/KnightBtn4/nameTxt"));
        Assert.Equal("待定", Text(duel, "bg/KnightBtn5/nameTxt"));
        // The first-round buttons carry no win mark here, even though 青龙 and 玄武 won their matches.
        Assert.False(Shown(duel, "bg/KnightBtn1/winSp") || Shown(duel, "bg/KnightBtn2/winSp"));
        Assert.True(Shown(duel, "bg/upLine/line1") && Shown(duel, "bg/upLine/line4") && !Shown(duel, "bg/upLine/line2"));
        Assert.Equal("青龙[ffff00] vs [-]玄武", Text(duel, "bg/vs1Txt"));
        Assert.Equal("上届冠军：烈焰军团", duel.stateTxt.text);
        Assert.True(Engine.StepUntil(() => duel.cdTxt.text.StartsWith("距离开赛：00:59:")), duel.cdTxt.text);
        Assert.Equal("报名时间：每周一 00:00-20:00", duel.timeTxt.text);
        Assert.Equal("[C800FF]关羽[-]", Text(duel, "bg/Sprite/Grid/MemberBtn1/nameTxt"));
        Assert.Equal("未上阵", Text(duel, "bg/Sprite/Grid/MemberBtn2/nameTxt"));
        Assert.Equal("type2", duel.transform.Find("bg/Sprite/Grid/MemberBtn1/majorSp").GetComponent<UISprite>().spriteName);
        // the places stand in their own order, 1 to 15, not in their names' order
        float[] places = Enumerable.Range(1, 15).Select(i => duel.transform.Find("bg/Sprite/Grid/MemberBtn" + i).localPosition.x).ToArray();
        // The positions are compared with their own sorted, distinct copy, so every x differs and
        // x rises with the index; for example, MemberBtn9 stands to the right of MemberBtn2.
        Assert.Equal(places.Distinct().OrderBy(x => x), places);
        Assert.True(duel.roundLight.activeSelf);

        // a replay of a first-round match; the one without a record stays grey and sends nothing
        Click(duel.transform.Find("bg/upLine/"));
        Click(duel.transform.Find("bg/upLine/c1"));
        Assert.Equal("c1", (string)Sent("Arena_combatlog")["id"]);
        // Exactly one combatlog request was received: the first click sent none, and the replay of
        // c1 went out once.
        Assert.Single(server.Received, r => r.Key == "Arena_combatlog");

        // the automatic lineup redraws the places from the reply
        Reply("UnionRace_auto", Tournament(Lineup.Replace("\"pos\":3", "\"pos\":2")));
        Click(duel.transform.Find("bg/onceBtn"));
        SeeText("已自动布阵");
        Assert.Equal("[00FF00]张飞[-]", Text(duel, "bg/Sprite/Grid/MemberBtn2/nameTxt"));

        // the manual lineup: swap places 1 and 2, then save
        Reply("UnionRace_save", Tournament(Lineup.Replace("\"pos\":1", "\"pos\":9")));
        Click(duel.transform.Find("bg/changeBtn"));
        KnightDuelMemberPanel member = Panel<KnightDuelMemberPanel>();
        Click(member.transform.Find("Grid/MemberBtn1"));
        Click(member.transform.Find("Grid/MemberBtn2"));
        Click(member.saveBtn);
        JsonData list = Sent("UnionRace_save")["list"];
        // Worked example: after the auto lineup, 关羽 is at place 1 and 张飞 at place 2. Tapping place
        // 1 and then place 2 swaps them. The saved list holds one uid per place, with "" for an
        // empty place, so it starts 10002, 10001, "".
        Assert.Equal(new[] { "10002", "10001", "" }, new[] { (string)list[0], (string)list[1], (string)list[2] });
        // The panel is drawn from the save reply, not from the swap: the reply puts 关羽 at place 9,
        // and MemberBtn9 shows him.
        Assert.True(Engine.StepUntil(() => Text(duel, "bg/Sprite/Grid/MemberBtn9/nameTxt") == "[C800FF]关羽[-]"));

        // the rewards: the glow goes, the tiers list with the guild's own marked, and it is taken
        Reply("UnionRace_getrewardlist", J("{'rank':3,'fetch':1,'list':[{'start_rank':1,'end_rank':1,'res':'gold:500'},{'start_rank':2,'end_rank':4,'res':'gold:100;coin:2000'}]}"));
        Reply("UnionRace_reward", "{}");
        Click(duel.transform.Find("bg/box"));
        Assert.False(duel.roundLight.activeSelf);
        Assert.Equal(0, Data.knightDuel.reward);
        KnightDuelAwardPanel award = Panel<KnightDuelAwardPanel>();
        Assert.True(Engine.StepUntil(() => award.scrollView.grid.transform.childCount == 2));
        LandWarAwardItem second = award.scrollView.grid.transform.GetChild(1).GetComponent<LandWarAwardItem>();
        Assert.Equal("第2-4名", second.rankTxt.text);
        Assert.True(second.yellowSign.activeSelf);
        Click(award.getBtn);
        Sent("UnionRace_reward");
        // After the reward is taken, the button hides and the taken label shows.
        Assert.True(Engine.StepUntil(() => award.getTxt.gameObject.activeSelf && !award.getBtn.activeSelf));
    }

    [Fact]
    public void TheChampionIsLikedOnceAndOnlyOfficersChangeTheLineup()
    {
        // a member (rank 4) of the guild, as the login's role says
        Reply("Role_logins", RoleLogins.Replace("\"union_pos\":2", "\"union_pos\":4"));
        // With an empty lineup and race5 set to 麒麟, the champion's place KnightBtn101 shows 麒麟
        // with the win mark, and only the first like button is shown.
        KnightDuelPanel duel = OpenTournament(Tournament("[]", "麒麟"));
        Assert.Equal("[ffffff]麒麟", Text(duel, "bg/KnightBtn101/nameTxt"));
        Assert.True(Shown(duel, "bg/KnightBtn101/winSp") && !Shown(duel, "bg/KnightBtn102/winSp"));
        Assert.True(duel.good1Btn.activeSelf && !duel.good2Btn.activeSelf);
        Reply("UnionRace_agree", "{}");
        Click(duel.good1Btn);
        Sent("UnionRace_agree");
        // Once the champion is liked, the button turns grey. The second tap sends nothing, as the
        // single UnionRace_agree shows.
        Assert.True(Engine.StepUntil(() => duel.good1Btn.GetComponent<UISprite>().isGray));
        Click(duel.good1Btn);
        Wait();
        Assert.Single(server.Received, r => r.Key == "UnionRace_agree");

        Click(duel.transform.Find("bg/changeBtn"));
        SeeText("只有团长、副团长和军团骑士可以调整阵容");
        // The refusal opens no lineup editor.
        Assert.Null(Panel<KnightDuelMemberPanel>());

        // closing goes back to the guild screen
        Click(duel.closeBtn);
        Assert.False(duel.gameObject.activeSelf);
        // Closing the tournament asks for the guild info again and shows the guild screen.
        Sent("Union_getinfo");
        Assert.True(Panel<KnightPanel>().gameObject.activeSelf);
    }

    // ---- guild screen ----

    static string Member(string uid, int pos, string name, int online, int ago)
    {
        // One guild member. time is a fixed base minus ago seconds, so ago values of 1800, 18000
        // and 259200 read 30分钟前, 5小时前 and 3天前, while online 1 reads 在线. mod is "m" + uid and
        // becomes the icon's sprite name.
        return J("{'uid':'" + uid + "','mod':'m" + uid + "','pos':" + pos + ",'role_name':'" + name + "','quality':5,'level':58,'cpi':1234567,'online':"
            + online + ",'time':" + (1765700000 - ago) + "}");
    }

    /// <summary>
    /// check 2 ticks the editor's second approval toggle. The members are 赵云 at pos 1 (online), 马超
    /// at 4, 黄忠 at 2 and 魏延 at 3, each last seen at a different time.
    /// </summary>
    static readonly string Guild = J("{'notice':'今晚八点集合','group':'QQ群：10086','check':2,'members':[")
        + Member("20001", 1, "赵云", 1, 0) + "," + Member("20002", 4, "马超", 0, 30 * 60) + ","
        + Member("20003", 2, "黄忠", 0, 5 * 3600) + "," + Member("20004", 3, "魏延", 0, 3 * 86400) + "]}";

    KnightPanel OpenGuild()
    {
        LoginToIndex();
        Reply("Union_getinfo", Guild);
        main.showKnightPanel();
        // Waiting for the notice text waits until the info reply is drawn.
        SeeText("今晚八点集合");
        return Panel<KnightPanel>();
    }

    [Fact]
    public void TheGuildNoticeGroupAndApprovalAreEditedAndSaved()
    {
        KnightPanel guild = OpenGuild();
        Click(guild.editBtn);
        KnightEditPanel edit = Panel<KnightEditPanel>();
        Assert.Equal("今晚八点集合", edit.descTxt.value);
        Assert.Equal("QQ群：10086", edit.qqTxt.value);
        Assert.True(Engine.StepUntil(() => edit.toggle2.value));

        // Seventy characters are typed, but the request carries only the first 60.
        edit.descTxt.value = new string('战', 70);
        // Ticking toggle3 sends check 3.
        edit.toggle3.value = true;
        Reply("Union_modify", "{}");
        // The save is followed by a new Union_getinfo, so its reply, with the new notice, is held
        // before the tap.
        Reply("Union_getinfo", Guild.Replace("今晚八点集合", "新的公告"));
        Click(edit.transform.Find("bg/OrangeBtn"));
        JsonData sent = Sent("Union_modify");
        Assert.Equal(new string('战', 60), (string)sent["notice"]);
        Assert.Equal(3, (int)sent["check"]);
        // The group field is left untouched and goes back as it was.
        Assert.Equal("QQ群：10086", (string)sent["group"]);
        SeeText("新的公告");
        Assert.False(edit.gameObject.activeSelf);
    }

    [Fact]
    public void AFailedSaveKeepsTheEditorOpenAndAsksForNothingMoreAndCancelClosesIt()
    {
        KnightPanel guild = OpenGuild();
        Click(guild.editBtn);
        KnightEditPanel edit = Panel<KnightEditPanel>();
        // Error code 2 on the save shows 参数错误.
        server.SetError("Union_modify", 2);
        Click(edit.transform.Find("bg/OrangeBtn"));
        SeeText("参数错误");
        Assert.True(edit.gameObject.activeSelf);
        // Only the opening Union_getinfo was received, so a failed save asks for no refresh, and
        // the editor stays open.
        Assert.Single(server.Received, r => r.Key == "Union_getinfo");
        // 取消 closes it
        Click(edit.transform.Find("bg/SkyBtn"));
        Assert.False(edit.gameObject.activeSelf);
    }

    [Fact]
    public void AMemberRowShowsRankLevelPowerAndHowLongAgoAndOpensTheProfile()
    {
        KnightPanel guild = OpenGuild();
        KnightFormationItem[] rows = Enumerable.Range(0, 4).Select(i => guild.grid.transform.GetChild(i).GetComponent<KnightFormationItem>()).ToArray();
        Assert.Equal("[FF9600]赵云[-]", rows[0].nameTxt.text);
        Assert.Equal("58", rows[0].levelTxt.text);
        // Power 1234567 is shown in units of ten thousand with the remainder dropped: 1234567 /
        // 10000 = 123.4567, which reads 123万.
        Assert.Equal("123万", rows[0].numTxt.text);
        Assert.Equal("m20001", rows[0].icon.spriteName);
        Assert.Equal(new[] { "在线", "30分钟前", "5小时前", "3天前" }, rows.Select(r => r.stateTxt.text));
        // The rank signs follow pos: pos 1 shows dtz, pos 2 ftz and pos 3 gjqs, while pos 4 (马超)
        // shows no sign.
        Assert.Equal(new[] { "dtz", "ftz", "gjqs" }, new[] { rows[0], rows[2], rows[3] }.Select(r => r.leaderSign.GetComponent<UISprite>().spriteName));
        Assert.False(rows[1].leaderSign.activeSelf);

        Click(rows[1].lookBtn);
        // The look button opens the profile for that row's uid.
        Assert.Equal("20002", Panel<PlayerInfoPanel>().uid);
    }

    // ---- king war ----

    // sixteen contestants: the player first (unless watching), a vacant seat at 6, "选手9" at 10
    static string KingRace(string cards, bool inWar = true, string extra = "")
    {
        // Index 5 has an empty uid and becomes the vacant seat at DuelPlayer6. Index 1 has died 1
        // and shows the lose sign at DuelPlayer2. Seats 1 to 8 fill leftGrid and seats 9 to 16
        // fill rightGrid, so index 9, 选手9, is rightGrid/DuelPlayer2.
        var members = Enumerable.Range(0, 16).Select(i => i == 5 ? "{\"uid\":\"\"}" : J("{'uid':'" + (i == 0 && inWar ? "10001" : "u" + i)
            + "','role_name':'" + (i == 0 && inWar ? "玩家一号" : "选手" + i) + "','quality':3,'mod':'10" + i + "','server':'S1','union_short':'龙','good':0,'bad':0,'died':" + (i == 1 ? 1 : 0) + "}"));
        // When watching, seat 1 is u0 and no contestant has the player's uid 10001, so the panel
        // reports that the player is not in the war.
        string first = inWar ? "10001" : "u0";
        // cards is the hand; the first card's sprite and the remaining count come from it. Events
        // appear in the grid named id:cid, here 7:3 and 8:1. race3 holds the player's r30 and
        // 选手9's winning r31, which seat the finalists at DuelPlayer101 and DuelPlayer102. extra is
        // inserted before the closing brace.
        return J("{'step':4,'areaid':2,'star':3,'name':'铁矿山','agree':1,'round':5,'cards':" + cards + ",'events':[{'id':7,'cid':3},{'id':8,'cid':1}],")
            + "\"members\":[" + string.Join(",", members) + "],"
            + J("'race1':[{'uid':'" + first + "','winner':0,'combatid':'r10'},{'uid':'','winner':0,'combatid':''}],")
            + J("'race3':[{'uid':'" + first + "','winner':0,'combatid':'r30'},{'uid':'u9','winner':1,'combatid':'r31'}],")
            + J("'race4':[{'uid':'u9','winner':1,'combatid':'r40'}]" + extra + "}");
    }

    /// <summary>Opens the king war, whose sign-up state (two areas, closing in `left` seconds) comes
    /// with the opening.</summary>
    KnightWarPanel OpenKingWar(int check = 0, int left = 90)
    {
        LoginToIndex();
        // The close time is set from the game's own clock, so the countdown starts at left
        // seconds; a negative left gives a close time already past.
        int end = Data.role.local_time + left;
        Reply("KingWar_getinfo", J("{'areas':[{'areaid':1,'name':'东部赛区'},{'areaid':2,'name':'西部赛区'}],'apply_end_time':" + end + ",'check':" + check + "}"));
        main.showKnightWarPanel();
        Sent("KingWar_getinfo");
        // The panel is returned only after the reply has set the close time.
        Assert.True(Engine.StepUntil(() => Data.kingwar.apply_end_time == end));
        return Panel<KnightWarPanel>();
    }

    KnightWarDuelPanel OpenLandBracket(string race)
    {
        // check 1 means the player has already signed up, so the land button goes straight to the
        // land panel rather than the sign-up.
        KnightWarPanel war = OpenKingWar(1);
        Reply("KingWar_getRaceInfo", race);
        Click(war.transform.Find("firstPanel/landBtn"));
        Click(war.transform.Find("landPanel/duelBtn"));
        Sent("KingWar_getRaceInfo");
        KnightWarDuelPanel duel = Panel<KnightWarDuelPanel>();
        // The land name in blue shows that the race reply has been drawn.
        Assert.True(Engine.StepUntil(() => duel.nameTxt.text == "[00A2FF]铁矿山"));
        return duel;
    }

    static KnightWarDuelPlayer Player(KnightWarDuelPanel duel, string path) { return duel.transform.Find(path).GetComponent<KnightWarDuelPlayer>(); }

    static string Name(KnightWarDuelPlayer p) { return Text(p, "heroNameTxt"); }

    [Fact]
    public void TheLandBracketShowsContestantsResultsTheChampionReplaysAndRankingRewards()
    {
        KnightWarDuelPanel duel = OpenLandBracket(KingRace("[1,2]"));
        Assert.Equal("[00A2FF]玩家一号[-]", Name(Player(duel, "leftGrid/DuelPlayer1")));
        Assert.Equal("★龙★", Text(duel, "leftGrid/DuelPlayer1/knightTxt"));
        Assert.True(Shown(duel, "leftGrid/DuelPlayer2/loseSign"));
        Assert.Equal("[FFFF00]空位", Name(Player(duel, "leftGrid/DuelPlayer6")));
        Assert.Equal("[00A2FF]选手9[-]", Name(Player(duel, "rightGrid/DuelPlayer2")));
        Assert.True(Shown(duel, "winLineL/line1") && !Shown(duel, "winLineL/line2") && !Shown(duel, "winLineL/line3"));
        Assert.Equal("[00A2FF]玩家一号[-]", Name(Player(duel, "DuelPlayer101")));
        Assert.Equal("[00A2FF]选手9[-]", Name(Player(duel, "DuelPlayer102")));
        Assert.True(duel.winSign1.activeSelf);
        Assert.Equal(-103, duel.winSign1.transform.localPosition.y);
        // areaid 2 gives the sprite Division2, and star 3 gives the star count.
        Assert.Equal("Division2", duel.landSp.spriteName);
        Assert.Equal("3", duel.starTxt.text);
        // For a land bracket the like button stays hidden; in the emperor bracket it is shown.
        Assert.False(duel.likeBtn.activeSelf);
        Assert.True(duel.IsInWar);
        // Two cards are in hand, so the count is drawn in green.
        Assert.Equal("剩余卡牌：[00FF00]2[-]", duel.restTxt.text);

        Click(duel.transform.Find("winLineL/r10"));
        Assert.Equal("r10", (string)Sent("Arena_combatlog")["id"]);

        // the ranking rewards are fetched once, then shown from what was kept
        Reply("KingWar_getLandRes", J("{'1':[{'start_rank':1,'end_rank':1,'res':'gold:300'},{'start_rank':2,'end_rank':8,'res':'gold:100'}],'2':[{'start_rank':1,'end_rank':1,'res':'gold:900'}]}"));
        Click(duel.rankRewardBtn);
        Sent("KingWar_getLandRes");
        Transform tiers = duel.rewardPanel.scrollView.grid.transform;
        Assert.True(Engine.StepUntil(() => tiers.childCount == 2));
        Click(duel.rewardPanel.closeBtn);
        Click(duel.rankRewardBtn);
        Assert.True(duel.rewardPanel.gameObject.activeSelf);
        Wait();
        // Reopening shows the panel again from the data kept earlier, and the single request
        // proves nothing more was asked for.
        Assert.Single(server.Received, r => r.Key == "KingWar_getLandRes");

        // a finalist's menu is open when the bracket comes back with that semifinal undecided:
        // the place is pending again and takes no taps
        KnightWarDuelPlayer finalist = Player(duel, "DuelPlayer102");
        // The finalist's menu is opened before closing, so it is still open when the bracket is
        // reloaded.
        Click(finalist);
        Wait();
        Click(duel.closeBtn);
        Assert.False(duel.gameObject.activeSelf);
        KnightWarPanel war = Panel<KnightWarPanel>();
        Assert.True(Shown(war, "landPanel"));
        // The reply replaces 选手9's won semifinal entry with an empty one, so the second final
        // place has no one in it.
        Reply("KingWar_getRaceInfo", KingRace("[1,2]").Replace("\"uid\":\"u9\",\"winner\":1,\"combatid\":\"r31\"", "\"uid\":\"\",\"winner\":0,\"combatid\":\"\""));
        Click(war.transform.Find("landPanel/duelBtn"));
        Assert.True(Engine.StepUntil(() => Name(finalist) == "[FFFF00]待定"));
        Wait();
        // The pending place's collider is off, so it takes no taps.
        Assert.False(finalist.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void ACardIsPlayedOnARivalAndAnEventsRewardIsTakenAndTheServerCanDropAnEvent()
    {
        KnightWarDuelPanel duel = OpenLandBracket(KingRace("[1,2]"));
        // Pressing the card shows its tooltip, and releasing it clears the tooltip.
        UIEventListener.Get(duel.card.gameObject).onPress(duel.card.gameObject, true);
        Assert.Equal("诅咒：目标战力降低10%", UITooltip.current);
        UIEventListener.Get(duel.card.gameObject).onPress(duel.card.gameObject, false);
        Assert.Null(UITooltip.current);

        KnightWarDuelPlayer rival = Player(duel, "rightGrid/DuelPlayer2");
        Click(rival);
        Click(rival.transform.Find("menu/atkBtn"));
        // Attacking from a rival's menu opens a confirmation that names the rival and the card.
        Assert.Equal("对选手9使用卡牌：诅咒：目标战力降低10%", duel.cardOKPanel.descTxt.text);
        // The reply carries the new hand [2], the rival's new good and bad counts, and evid 7, the
        // event that this play removes.
        Reply("KingWar_card", J("{'cards':[2],'uid':'u9','good':0,'bad':1,'evid':7,'cardid':1}"));
        Click(duel.cardOKPanel.okBtn);
        JsonData played = Sent("KingWar_card");
        // The request carries type 1, the target uid and the cardid of the card played.
        Assert.Equal(new object[] { 1, "u9", 1 }, new object[] { (int)played["type"], (string)played["uid"], (int)played["cardid"] });
        SeeText("[FF0000]-10");
        // bad 1 shows on badTxt, while goodTxt stays hidden at 0.
        Assert.Equal("1", Text(rival, "badTxt"));
        Assert.True(Shown(rival, "badTxt") && !Shown(rival, "goodTxt"));
        // Card 2 is now on top, and one card is left.
        Assert.Equal("card2", duel.card.spriteName);
        Assert.Equal("剩余卡牌：[00FF00]1[-]", duel.restTxt.text);
        Wait(2);
        // After the wait only 8:1 remains, because evid 7 removed event 7.
        Assert.Equal(new[] { "8:1" }, Events(duel));
        // the remaining icon takes the first place, not one after the icons it replaced
        Assert.Equal(0, duel.grid.transform.Find("8:1").localPosition.x);

        // an event: its reward is taken
        Reply("KingWar_event", J("{'id':8,'cid':1,'res':'coin:100;food:50','fetch':0}"));
        Reply("KingWar_fetchEventRes", "{}");
        Click(duel.grid.transform.Find("8:1"));
        JsonData asked = Sent("KingWar_event");
        // The event request carries type 1 and the event id 8.
        Assert.Equal(new[] { 1, 8 }, new[] { (int)asked["type"], (int)asked["id"] });
        KnightWarEventPanel ev = duel.eventPanel;
        // Two reward boxes are drawn, one for each part of coin:100;food:50. fetch 0 leaves the
        // reward to be taken, and the icon event1 follows cid 1.
        Assert.True(Engine.StepUntil(() => ev.grid.transform.childCount == 2));
        Assert.Equal("event1", ev.icon.spriteName);
        Click(ev.getBtn);
        Assert.Equal(8, (int)Sent("KingWar_fetchEventRes")["id"]);
        Assert.True(Engine.StepUntil(() => !ev.getBtn.activeSelf && ev.getTxt.gameObject.activeSelf));

        // A deletion pushed by the server, without any request, removes event 8 from the grid.
        server.Push("KingWar_delEvent", "{\"id\":8}");
        Assert.True(Engine.StepUntil(() => Events(duel).Length == 0));
    }

    static string[] Events(KnightWarDuelPanel duel)
    {
        // Event icons are the grid's active children whose names hold a colon (id:cid); inactive
        // children are skipped.
        return duel.grid.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name.Contains(":")).Select(t => t.name).ToArray();
    }

    [Fact]
    public void WithNoCardsInHandAnAttackOnlyTellsSoAndSendsNothing()
    {
        KnightWarDuelPanel duel = OpenLandBracket(KingRace("[]"));
        // With no cards, the sprite is card0, the count is red, and pressing the card shows no
        // tooltip.
        Assert.Equal("card0", duel.card.spriteName);
        Assert.Equal("剩余卡牌：[FF0000]0[-]", duel.restTxt.text);
        UIEventListener.Get(duel.card.gameObject).onPress(duel.card.gameObject, true);
        Assert.Null(UITooltip.current);
        KnightWarDuelPlayer rival = Player(duel, "rightGrid/DuelPlayer2");
        Click(rival);
        Click(rival.transform.Find("menu/atkBtn"));
        SeeText("没有可用的卡牌");
        // The confirmation is never filled in, and no card request goes out.
        Assert.Equal("", duel.cardOKPanel.descTxt.text);
        Assert.DoesNotContain(server.Received, r => r.Key == "KingWar_card");
    }

    [Fact]
    public void TheEmperorBracketShowsItsRoundIsLikedOnceAndAWatcherCannotAttack()
    {
        KnightWarPanel war = OpenKingWar();
        // This is a watcher (inWar false) holding one card; the emperor bracket has type 2.
        Reply("KingWar_getEmperorRaceInfo", KingRace("[1]", false));
        Click(war.transform.Find("firstPanel/emperorBtn"));
        Sent("KingWar_getEmperorRaceInfo");
        KnightWarDuelPanel duel = Panel<KnightWarDuelPanel>();
        // The round comes from the reply's round value, 5.
        Assert.True(Engine.StepUntil(() => duel.roundTxt.text == "5"));
        Assert.Equal(2, duel.type);
        Assert.True(duel.empTexture.activeSelf && duel.top2.activeSelf && !duel.top1.activeSelf);
        Assert.True(duel.winSign2.activeSelf);
        Assert.False(duel.IsInWar);
        Assert.False(duel.card.gameObject.activeSelf);
        // For a watcher the card is hidden and the attack button in the menu is disabled.
        Assert.False(duel.transform.Find("leftGrid/DuelPlayer1/menu/atkBtn").GetComponent<UIButton>().isEnabled);

        Assert.True(duel.likeBtn.activeSelf && duel.likeBtn.GetComponent<UIButton>().isEnabled);
        Reply("KingWar_agree", "{}");
        Click(duel.likeBtn);
        Sent("KingWar_agree");
        Assert.True(Engine.StepUntil(() => !duel.likeBtn.GetComponent<UIButton>().isEnabled));
        // agree goes from 1 to 2 once the champion is liked, and the button is disabled.
        Assert.Equal(2, Data.kingwar.race.agree);

        Click(duel.closeBtn);
        // Closing the emperor bracket also closes the king war and returns to the Index stage.
        Assert.False(war.gameObject.activeSelf);
        Assert.True(main.indexPanel.gameObject.activeSelf);
    }

    [Fact]
    public void TheSignUpListsTheAreasCountsDownAndSigningUpOpensTheLand()
    {
        KnightWarPanel war = OpenKingWar();
        Click(war.transform.Find("firstPanel/landBtn"));
        KnightWarSignPanel sign = Panel<KnightWarSignPanel>();
        // Areas are drawn as item1, item2 and so on, in order; the second is 西部赛区, with areaid 2
        // and sprite Division2.
        KnightWarSignItem second = sign.items.Find("item2").GetComponent<KnightWarSignItem>();
        Assert.Equal("西部赛区", second.nameTxt.text);
        Assert.Equal("Division2", second.icon.spriteName);
        // 90 s were left when the reply was held; the game clock may have ticked while it came
        int left = Data.kingwar.apply_end_time - Data.role.local_time;
        Assert.InRange(left, 85, 90);
        Assert.Equal("00:01:" + (left - 60), sign.timeTxt.text);
        Assert.True(Engine.StepUntil(() => sign.timeTxt.text == "00:01:" + (left - 61)));

        Reply("KingWar_apply", "{}");
        Click(second.signBtn);
        // Signing up sends the item's areaid. The reply sets check 1, closes the sign-up and opens
        // the land panel.
        Assert.Equal(2, (int)Sent("KingWar_apply")["areaid"]);
        Assert.True(Engine.StepUntil(() => !sign.gameObject.activeSelf));
        Assert.Equal(1, Data.kingwar.check);
        Assert.True(Shown(war, "landPanel"));
    }

    [Fact]
    public void AfterTheCloseTheSignUpSaysSoAndItsCloseButtonGoesBack()
    {
        KnightWarPanel war = OpenKingWar(0, -1);
        Click(war.transform.Find("firstPanel/landBtn"));
        KnightWarSignPanel sign = Panel<KnightWarSignPanel>();
        // With the close one second past, the text reads 报名已截止.
        Assert.Equal("报名已截止", sign.timeTxt.text);
        Click(sign.closeBtn);
        Assert.False(sign.gameObject.activeSelf);
        Assert.True(Shown(war, "firstPanel"));
    }

    // ---- land war rewards ----

    static string[] Labels(Transform rows, string label)
    {
        // Reads one label per row, in row order.
        return rows.Cast<Transform>().Select(r => Text(r, label)).ToArray();
    }

    [Fact]
    public void TheLandWarRankingRewardsListTodaysTiersWithOnesOwnMarked()
    {
        LoginToIndex();
        // The reply carries only the rank; the tiers themselves are not in it.
        Reply("UnionWar_roleranks", "{\"rank\":5}");
        main.showLandWarAwardPanel();
        Sent("UnionWar_roleranks");
        LandWarAwardPanel panel = Panel<LandWarAwardPanel>();
        Transform rows = panel.scrollView.grid.transform;
        Assert.True(Engine.StepUntil(() => rows.childCount == 4));
        // rank 5 falls in 第4-10名, the third row, which is the only row with the yellow mark.
        Assert.Equal(new[] { "第1名", "第2-3名", "第4-10名", "第11-50名" }, Labels(rows, "rankTxt"));
        Assert.Equal(new[] { "1icon", "2icon", "4icon", "6icon" }, rows.Cast<Transform>().Select(r => r.GetComponent<LandWarAwardItem>().icon.spriteName));
        Assert.Equal(new[] { false, false, true, false }, rows.Cast<Transform>().Select(r => r.GetComponent<LandWarAwardItem>().yellowSign.activeSelf));
        Assert.Equal(new[] { "500", "50000" }, new[] { Text(rows.GetChild(0), "itemBox1/countTxt"), Text(rows.GetChild(0), "itemBox2/countTxt") });
        // The first tier has two rewards, so the third box is hidden.
        Assert.False(Shown(rows.GetChild(0), "itemBox3"));
        SeeText("奖励按每日结算时的排名发放");
        Click(panel.closeBtn);
        Assert.False(panel.gameObject.activeSelf);

        // a cross-server zone gets the cross-server rewards
        Reply("UnionWar_roleranks", "{\"rank\":5,\"zone\":1}");
        main.showLandWarAwardPanel();
        Assert.True(Engine.StepUntil(() => rows.childCount == 4 && Text(rows.GetChild(0), "itemBox1/countTxt") == "800"));
    }

    /// <summary>The stars shown on a land's card.</summary>
    static int Stars(LandWarAwardItem2 card) { return card.transform.Find("star/stars").Cast<Transform>().Count(s => s.gameObject.activeSelf); }

    [Fact]
    public void ALandsRewardCardShowsItsNameStarsAndTodaysRewards()
    {
        LoginToIndex();
        // The land entries come from Cache: entry 1 is 铁矿山 with three rewards, and entry 2 has one
        // reward.
        main.showLandWarAwardItem2(Cache.UnionWarLandList[1]);
        LandWarAwardItem2 card = Panel<LandWarAwardItem2>();
        Assert.Equal("铁矿山", Text(card, "nameTxt"));
        Assert.Equal("mine1", card.transform.Find("icon").GetComponent<UISprite>().spriteName);
        Assert.Equal(3, Stars(card));
        Assert.Equal(new[] { "coin", "iron", "gold" }, Enumerable.Range(1, 3).Select(i => card.Grid.Find("ItemBox" + i).GetComponent<ItemBox>().info.sysid));
        Assert.Equal("10000", Text(card.Grid, "ItemBox1/countTxt"));
        Assert.False(Shown(card.Grid, "ItemBox4"));

        // The same card is reused, so the stars and boxes left over from the first land are turned
        // off.
        main.showLandWarAwardItem2(Cache.UnionWarLandList[2]);
        Assert.Equal(1, Stars(card));
        Assert.Equal("food", card.Grid.Find("ItemBox1").GetComponent<ItemBox>().info.sysid);
        Assert.False(Shown(card.Grid, "ItemBox2"));
    }

    [Fact]
    public void EachLandsCardShowsItsOwnStars()
    {
        LoginToIndex();
        // The lands are drawn in the other order, one star and then three, so stars must be turned
        // on as well as off.
        main.showLandWarAwardItem2(Cache.UnionWarLandList[2]);
        LandWarAwardItem2 card = Panel<LandWarAwardItem2>();
        Assert.Equal(1, Stars(card));
        main.showLandWarAwardItem2(Cache.UnionWarLandList[1]);
        Assert.Equal(3, Stars(card));
    }

    [Fact]
    public void TheRankingsSwitchTabAndClose()
    {
        LoginToIndex();
        main.showWorldWarRankPanel(1);
        WorldWarRankPanel ranks = Panel<WorldWarRankPanel>();
        Click(ranks.transform.Find("ScrollView2/bottomGrid/bottomItem2"));
        // The select sign moves to the tapped tab and leaves the first one.
        Assert.True(Shown(ranks, "ScrollView2/bottomGrid/bottomItem2/selectSign") && !Shown(ranks, "ScrollView2/bottomGrid/bottomItem1/selectSign"));
        Click(ranks.transform.Find("closeBtn"));
        Assert.False(ranks.gameObject.activeSelf);
    }

    // ---- adventure world map ----

    [Fact]
    public void TheWorldMapShowsTheOpenedAreasAMapsStarsAndEntersAMap()
    {
        LoginToIndex();
        // id is the map being explored and openid the furthest opened map. The map shows areas 1
        // and 2 open and area 3 shut, with the fight mark on area 2.
        Reply("RoleExplore_getinfo", "{\"id\":2001,\"openid\":2002}");
        main.showWorldPanel();
        Sent("RoleExplore_getinfo");
        Assert.True(Engine.StepUntil(() => Panel<WorldPanel>() != null, 5));
        WorldPanel world = Panel<WorldPanel>();
        // maps is read from index 1, one entry per area.
        GameObject[] areas = Enumerable.Range(1, 3).Select(i => (GameObject)world.maps[i]).ToArray();
        Assert.Equal(new[] { true, true, false }, areas.Select(a => a.activeSelf));
        Assert.Equal(new[] { false, true }, areas.Take(2).Select(a => a.transform.Find("fight").gameObject.activeSelf));
        Assert.Equal(new[] { "(Lv.1 ~ Lv.10)", "(Lv.20 ~ Lv.30)" }, areas.Take(2).Select(a => Text(a.transform, "levelTxt")));

        Assert.False(world.selectPanel.gameObject.activeSelf);
        Reply("RoleExplore_getlist", "{\"list\":{\"2001\":3,\"2002\":1}}");
        Click(areas[1]);
        // Tapping area 2 asks for its map stars with areaid 2.
        Assert.Equal(2, (int)Sent("RoleExplore_getlist")["areaid"]);
        WorldSelectPanel select = world.selectPanel;
        // Four item places are kept; area 2 fills three of them and hides the fourth.
        WorldItem[] items = Enumerable.Range(0, 4).Select(i => select.grid.transform.Find("worldItem" + i).GetComponent<WorldItem>()).ToArray();
        Assert.Equal(new[] { "寒冰峡谷", "熔岩洞窟", "火山之巅" }, items.Take(3).Select(i => i.nameTxt.text));
        Assert.False(items[3].gameObject.activeSelf);
        Assert.True(Engine.StepUntil(() => Shown(items[0], "stars/star3")));
        // 寒冰峡谷 has 3 stars and 熔岩洞窟 has 1, while 火山之巅 has no entry in the list and shows none.
        Assert.True(Shown(items[1], "stars/star1") && !Shown(items[1], "stars/star2") && !Shown(items[2], "stars/star1"));

        // a map not opened yet is not entered; the pages stop at the furthest area and at the first
        Click(items[2]);
        SeeText("该地图尚未开启");
        // In area 2, the furthest opened area, the left button stops; the right button goes to
        // area 1 and asks for its stars.
        Click(select.leftBtn);
        SeeText("已是最远开启的区域");
        Reply("RoleExplore_getlist", "{\"list\":{\"1001\":2}}");
        Click(select.rightBtn);
        Assert.Equal(1, (int)Sent("RoleExplore_getlist")["areaid"]);
        // The same item places are redrawn with area 1's maps.
        Assert.Equal("迷雾森林", items[0].nameTxt.text);
        Click(select.rightBtn);
        SeeText("已是第一个区域");
        // None of these taps started a map.
        Assert.DoesNotContain(server.Received, r => r.Key == "RoleExplore_start");

        Reply("RoleExplore_start", "{\"id\":1002,\"openid\":2002}");
        Click(items[1]);
        // In area 1, items[1] is map 1002, and the start request carries that id.
        Assert.Equal(1002, (int)Sent("RoleExplore_start")["id"]);
        Assert.True(Engine.StepUntil(() => Data.adventure.id == 1002));
        Assert.Equal("幽暗沼泽", main.adventrue.nameTxt.text);
        Assert.True(main.adventrue.gameObject.activeSelf);
        Assert.False(world.gameObject.activeSelf);

        // the map being explored only closes the page; the state is known now, so none is asked for
        main.showWorldPanel();
        Click(areas[0]);
        Click(items[1]);
        Assert.False(select.gameObject.activeSelf);
        Assert.Single(server.Received, r => r.Key == "RoleExplore_start");
        Assert.Single(server.Received, r => r.Key == "RoleExplore_getinfo");
    }
}
