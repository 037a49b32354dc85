// The activity screens, reached from the Index stage as a person reaches them; the slots that their
// code looks up by name come from the prefabs' layouts in data/prefabs/.
using System;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ActivityTests : GameTest
{
    /// <summary>
    /// Base for every start, end, close and expire value sent below; the tests add or take whole
    /// days (86400) or hours (3600, 7200), and the countdown checks measure against
    /// Data.role.local_time.
    /// </summary>
    const int T = 1765700000;

    /// <summary>Logs in with more role fields and a bag.</summary>
    void Login(string role = null, string bag = null)
    {
        string login = RoleLogins;
        // The role fields go in right after the union_pos entry of RoleLogins; Replace returns the
        // string unchanged when that exact text is absent, so the fields would then be dropped
        // without an error.
        if (role != null) login = login.Replace("\"union_pos\":2", "\"union_pos\":2," + J(role));
        // Cuts the last character, taken to be the closing brace, and appends the bag as the last
        // field: a login ending in ...} becomes ...,"bag":<bag>}.
        if (bag != null) login = login.Substring(0, login.Length - 1) + ",\"bag\":" + J(bag) + "}";
        // The reply has to be in place before LoginToIndex sends the login request.
        server.SetReply("Role_logins", login);
        LoginToIndex();
    }

    /// <summary>
    /// Hides the base Reply, so every reply set through this class passes through J first; a call
    /// made through a GameTest reference would skip it.
    /// </summary>
    new void Reply(string cmd, string json) { base.Reply(cmd, J(json)); }

    /// <summary>
    /// Uses this Transform's Find: a path part that matches no live child is made as a new blank
    /// child, so a mistyped path gives an empty object instead of null or an exception.
    /// </summary>
    static GameObject Go(Component c, string path) { return c.transform.Find(path).gameObject; }

    /// <summary>
    /// Gives an object of the type, or null when there is none, which is why Until(() =&gt;
    /// Open&lt;X&gt;() != null) works as a wait for a screen.
    /// </summary>
    static T Open<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    /// <summary>Opens a screen and waits for its text.</summary>
    static T Show<T>(Action show, string text) where T : Object
    {
        show();
        // Waiting for the screen's text first means the reply has been shown before the panel is
        // looked up and returned.
        SeeText(text);
        return Open<T>();
    }

    /// <summary>
    /// Rows come back in the grid's child order, so an index picks a row by its place in the grid.
    /// </summary>
    static T[] Rows<T>(DynamicScrollView list) { return list.grid.GetComponentsInChildren<T>(); }

    /// <summary>
    /// Steps the engine until done holds, with 5 as StepUntil's limit; a false result fails the
    /// test with the given message.
    /// </summary>
    static void Until(Func<bool> done, string what) { Assert.True(Engine.StepUntil(done, 5), what); }

    /// <summary>The data of the nth request of the command.</summary>
    JsonData Sent(string cmd, int n)
    {
        // n is 1-based and counts every request so far: Sent(cmd, 2) waits for a second request
        // and returns that one's data, not the latest.
        Until(() => server.Received.Count(r => r.Key == cmd) >= n, cmd + " was not sent " + n + " times");
        string data = server.Received.Where(r => r.Key == cmd).ElementAt(n - 1).Value;
        // A request sent with no data arrives as the text null and gives a null JsonData instead
        // of being parsed.
        return data == "null" ? null : JsonMapper.ToObject(data);
    }

    /// <summary>
    /// Unlike Sent this does not wait, so it can show that a request has not gone out by the time
    /// of the call.
    /// </summary>
    int Count(string cmd) { return server.Received.Count(r => r.Key == cmd); }

    /// <summary>Answers the open gem dialog with yes.</summary>
    static void Confirm(string text)
    {
        // The prompt text is awaited first so the dialog is open when its ok button is looked up.
        SeeText(text);
        Click(Open<DiamondsDialog>().okBtn);
    }

    // ---- festival ----

    const string Calendar = "{'title':'十二月','today':'2025-12-03','space':2,'total':4,"
        + "'calendarList':['2025-12-01','2025-12-02','2025-12-03','2025-12-04'],"
        + "'dailyList':{'2025-12-01':'coin:100','2025-12-02':'coin:200','2025-12-03':'diamond:30;coin:300','2025-12-04':'coin:400'},"
        + "'dailyDoneList':['2025-12-01'],'prayList':{'2025-12-01':1,'2025-12-03':1},"
        + "'counterList':{'10':'diamond:100','3':'coin:1000','5':'diamond:50','7':'diamond:70','15':'diamond:150'},'counterDoneList':[]}";
    /// <summary>
    /// The doneList is empty, so no tier starts claimed.
    /// </summary>
    const string Gift = "{'giftList':['diamond:10','coin:500;diamond:20','coin:1000','diamond:100'],'doneList':[],'cardList':[1]}";

    ActFestivalPanel OpenFestival(string role = "'act_festival':1")
    {
        // The bag gives 3 prayer tickets and 12 clovers, the counts the hub shows; act_festival 1
        // is the flag that lights the gift badge.
        Login(role, "{'pray_ticket':3,'clover':12}");
        Reply("ActFestival_getinfo", "{'title':'冬至祈福','desc':'祈福得好礼','start_time':'12-20','end_time':'12-31'}");
        return Show<ActFestivalPanel>(main.showActFestivalPanel, "冬至祈福");
    }

    /// <summary>Opens the festival and one of its sections through the section's button.</summary>
    ActFestivalPanel OpenSection(string button, string cmd, string json)
    {
        ActFestivalPanel hub = OpenFestival();
        // The section's reply is queued before the click, because the click sends the section's
        // request.
        Reply(cmd, json);
        Click(Go(hub, "mainPanel/" + button));
        // Every section hides the hub's main panel, so waiting on that works the same for any
        // button.
        Until(() => !hub.mainPanel.activeSelf, button + " opened nothing");
        return hub;
    }

    [Fact]
    public void FestivalHubShowsTheEventWithItsBadgesAndOpensItsSections()
    {
        ActFestivalPanel hub = OpenFestival();
        // The festival covers the index screen while open; the end of the test checks that closing
        // brings it back.
        Assert.False(main.indexPanel.gameObject.activeSelf);
        SeeText("活动时间：12-20 ~ 12-31");
        Assert.Equal("3", Text(hub, "mainPanel/prayTxt"));
        Assert.Equal("12", Text(hub, "mainPanel/exchangeTxt"));
        Assert.True(Go(hub, "mainPanel/gifBtn/tipNum").activeSelf);
        // act_festival 1 lights only the gift badge, not the calendar's.
        Assert.False(Go(hub, "mainPanel/calendarBtn/tipNum").activeSelf);

        Reply("ActFestival_gift", Gift);
        Click(Go(hub, "mainPanel/gifBtn"));
        Until(() => hub.giftPanel.gameObject.activeSelf, "the gifts never opened");
        Assert.False(hub.mainPanel.activeSelf);
        // Opening the gifts clears act_festival from 1 to 0, which is why the badge is gone back
        // on the hub.
        Assert.Equal(0, Data.role.act_festival);
        Click(Go(hub.giftPanel, "closeBtn"));
        Assert.True(hub.mainPanel.activeSelf);
        Assert.False(Go(hub, "mainPanel/gifBtn/tipNum").activeSelf);

        // The prayer info is fetched only when its section opens, not with the hub.
        Assert.Equal(0, Count("ActFestival_prayinfo"));
        Click(Go(hub, "mainPanel/prayBtn"));
        Assert.True(hub.prayPanel.gameObject.activeSelf);
        Sent("ActFestival_prayinfo", 1);
        Click(Go(hub.prayPanel, "closeBtn"));
        Click(Go(hub, "mainPanel/closeBtn"));
        Assert.False(hub.gameObject.activeSelf);
        Assert.True(main.indexPanel.gameObject.activeSelf);
    }

    [Fact]
    public void FestivalCalendarClaimsADayMakesUpAMissedOneAndOpensAPrayerChest()
    {
        ActFestivalPanel hub = OpenSection("calendarBtn", "ActFestival_calendar", Calendar);
        ActFestivalCalendarPanel cal = hub.calendarPanel;
        SeeText("累计祈福：4次");
        Assert.Equal(0, Data.role.act_festival & 2);
        // space 2 leaves the first two cells empty, so 12-01 sits in item (3) and today, 12-03, in
        // item (5).
        Assert.False(Go(cal, "Grid/item (2)").activeSelf);
        Assert.Equal("1", Text(cal, "Grid/item (3)/dayTxt"));
        // The counter keys arrive as 10, 3, 5, 7, 15 and show in ascending order on the five
        // labels.
        Assert.Equal(new[] { "3", "5", "7", "10", "15" }, Enumerable.Range(1, 5).Select(i => Text(cal, "progress/progressTxt" + i)));
        ActFestivalCalendarItem today = Go(cal, "Grid/item (5)").GetComponent<ActFestivalCalendarItem>();
        // Today is in prayList and not in dailyDoneList; the test expects state 1 for it and 3
        // once claimed.
        Assert.Equal(1, today.state);

        // today, prayed: claim it; a plain claim adds no prayer
        Click(today);
        // Today's reward, diamond:30;coin:300, has two items, so ItemBox2 shows and ItemBox3 stays
        // hidden.
        Assert.True(Go(cal, "awardPanel/awGrid/ItemBox2").activeSelf);
        Assert.False(Go(cal, "awardPanel/awGrid/ItemBox3").activeSelf);
        Reply("ActFestival_dailyRes", "{'date':'2025-12-03','force':0}");
        Click(Go(cal, "awardPanel/awDailyBtn"));
        Assert.Equal("2025-12-03", (string)Sent("ActFestival_dailyRes", 1)["date"]);
        Until(() => today.state == 3, "today was not claimed");
        // force 0 leaves the total at 4.
        Assert.Equal(4, Data.activity.actFestival.canlendar.total);

        // a missed day: made up for gems, it counts as a prayer and lights the 5-prayer chest
        Click(Go(cal, "Grid/item (4)"));
        // force 1 marks a made-up day; as the following checks show, it raises the total from 4 to
        // 5.
        Reply("ActFestival_dailyRes", "{'date':'2025-12-02','force':1}");
        Click(Go(cal, "awardPanel/awSignBtn"));
        Confirm("确定花费50钻石补签吗？");
        Assert.Equal(1, (int)Sent("ActFestival_dailyRes", 2)["force"]);
        SeeText("累计祈福：5次");
        // Progress is prayers over the largest counter key: 5/15, about 0.333.
        Assert.Equal(5f / 15f, cal.transform.Find("progress").GetComponent<UIProgressBar>().value, 3);
        // With 5 prayers the 5-prayer chest is lit and the 7-prayer one is not; boxBtn1 is the
        // 3-prayer chest claimed next.
        Assert.True(Go(cal, "boxBtn2/roundLight").activeSelf);
        Assert.False(Go(cal, "boxBtn3/roundLight").activeSelf);

        Click(Go(cal, "boxBtn1"));
        Reply("ActFestival_counterRes", "{'num':3}");
        Click(Go(cal, "awardPanel/awCountBtn"));
        // The chest is claimed by its prayer count, 3, not by its place.
        Assert.Equal(3, (int)Sent("ActFestival_counterRes", 1)["num"]);
        Until(() => Go(cal, "boxBtn1/getedTxt").activeSelf, "the chest was not marked claimed");
        Assert.False(Go(cal, "boxBtn1/roundLight").activeSelf);
    }

    [Fact]
    public void FestivalGiftTiersAreClaimedOrLeadToRecharge()
    {
        ActFestivalPanel hub = OpenSection("gifBtn", "ActFestival_gift", Gift);
        ActFestivalGiftPanel gift = hub.giftPanel;
        Assert.True(gift.gameObject.activeSelf);
        // Tier 2 holds coin and diamond, so its second box shows; tier 1 holds one reward, so its
        // second box stays hidden.
        Assert.True(Go(gift, "item2/Grid2/ItemBox2").activeSelf);
        Assert.False(Go(gift, "item1/Grid1/ItemBox2").activeSelf);
        Assert.True(Go(gift, "item2/getBtn2").activeSelf);
        Assert.False(Go(gift, "item3/getBtn3").activeSelf);
        // The third tier shows a recharge button in place of a claim.
        Assert.True(Go(gift, "item3/rechargeBtn3").activeSelf);

        Reply("ActFestival_giftres", "{'type':0}");
        Click(Go(gift, "item1/getBtn1"));
        // Tiers are sent 0-based: the first tier goes out as type 0.
        Assert.Equal(0, (int)Sent("ActFestival_giftres", 1)["type"]);
        Until(() => Go(gift, "item1/getedTxt1").activeSelf, "the claimed tier shows no mark");
        Assert.False(Go(gift, "item1/getBtn1").activeSelf);

        Click(Go(gift, "item3/rechargeBtn3"));
        // Recharge leaves the hub hidden and a recharge screen open.
        Assert.False(hub.gameObject.activeSelf);
        Assert.NotNull(Open<RechargePanel>());
    }

    [Fact]
    public void FestivalShopExchangesARowUpToItsLimit()
    {
        ActFestivalPanel hub = OpenSection("exchangeBtn", "ActFestival_shop", "{'shopList':[{'id':1,'desc':'四叶草换钻石','total':7,'discount':8,'req':'clover:5','res':'diamond:50','num':1,'max':2},"
            + "{'id':2,'desc':'祈福券换金币','total':0,'discount':0,'req':'pray_ticket:1','res':'coin:1000','num':0,'max':5}]}");
        Assert.True(hub.shopPanel.gameObject.activeSelf);
        ActFestivalShopItem row = Rows<ActFestivalShopItem>(hub.shopPanel.scrollView)[0];
        // Both entries make rows; row 0 is the entry with id 1.
        Assert.Equal(2, Rows<ActFestivalShopItem>(hub.shopPanel.scrollView).Length);
        Assert.Equal("四叶草换钻石", row.titleTxt.text);
        // discount 8 picks the sprite named 8z.
        Assert.Equal("8z", row.discountSign.spriteName);
        // num 1 of max 2 shows in green; after one exchange it shows 0 in red.
        Assert.Equal("可兑换：[00FF00]1[-]/2", row.countTxt.text);

        Reply("ActFestival_exchange", "{'id':1}");
        Click(row.exchangeBtn);
        // The prompt quotes the entry's req, clover:5.
        Confirm("确定花费5个四叶草兑换钻石吗？");
        Assert.Equal(1, (int)Sent("ActFestival_exchange", 1)["id"]);
        Until(() => row.countTxt.text == "可兑换：[FF0000]0[-]/2", "the row did not count the exchange");
        // total 7 plus this exchange makes 8.
        Assert.Equal("已兑换：8", row.exchangeTxt.text);
        // With none left the button is disabled.
        Assert.False(row.exchangeBtn.isEnabled);
    }

    [Fact]
    public void FestivalPrayerSendsEitherWishAndRollsTheFeed()
    {
        ActFestivalPanel hub = OpenFestival("'act_festival':2");
        ActFestivalPrayinfoPanel pray = hub.prayPanel;
        Reply("ActFestival_prayinfo", "{'logs':['甲','乙','丙','丁','戊','己']}");
        Click(Go(hub, "mainPanel/prayBtn"));
        // tipTxt1 first shows 乙, the second log, then moves on to 丙.
        Until(() => Text(pray, "tipsGrid/tipTxt1") == "乙", "the feed did not show");
        Until(() => Text(pray, "tipsGrid/tipTxt1") == "丙", "the feed did not roll");

        Reply("ActFestival_pray", "{'text':'我祈得四叶草x5','daily':0}");
        Click(Go(pray, "wish1/buttonBtn1"));
        // wish1 sends type 1 and wish2 type 2.
        Assert.Equal(1, (int)Sent("ActFestival_pray", 1)["type"]);
        SeeText("我祈得四叶草x5");
        // The login set bit 2; after a prayer answered with daily 0 it reads clear.
        Assert.Equal(0, Data.role.act_festival & 2);

        Reply("ActFestival_pray", "{'daily':1}");
        Click(Go(pray, "wish2/buttonBtn2"));
        Assert.Equal(2, (int)Sent("ActFestival_pray", 2)["type"]);
        // daily 1 sets bit 2 again.
        Until(() => (Data.role.act_festival & 2) == 2, "the free prayer flag was not set");

        // reopened: the new feed rolls once a second, the earlier rotation stopped
        Reply("ActFestival_prayinfo", "{'logs':['子','丑','寅','卯','辰']}");
        Click(Go(pray, "closeBtn"));
        Click(Go(hub, "mainPanel/prayBtn"));
        Until(() => Text(pray, "tipsGrid/tipTxt1") == "丑", "the new feed did not show");
        // 1.5 seconds holds exactly one tick at one a second, so 丑 moves once to 寅; a timer left
        // over from the first feed would move it further.
        Engine.StepSeconds(1.5f);
        Assert.Equal("寅", Text(pray, "tipsGrid/tipTxt1"));
    }

    // ---- gold welfare ----

    ActGoldPanel OpenGold()
    {
        // 12 is 8 | 4: opening the panel clears 4, leaving 8, and the second tab clears 8, leaving
        // 0.
        Login("'act_goldsign':12");
        // Ten wishes with ids 1 to 10, wish i paying diamond i*10, so wish 7 pays 70.
        string wishes = string.Join(",", Enumerable.Range(1, 10).Select(i => "{'id':" + i + ",'done':0,'res':'diamond:" + i * 10 + "'}"));
        // The period runs from a day before T to two days after; the days are in states 4, 1, 2
        // and 3, and day 2 needs 20 diamonds to make up.
        Reply("ActGoldSign_getinfo", "{'kind':1,'start_time':" + (T - 86400) + ",'end_time':" + (T + 2 * 86400) + ",'signList':["
            + "{'day':1,'state':4,'res':'coin:100'},{'day':2,'state':1,'req':'diamond:20','res':'coin:200'},"
            + "{'day':3,'state':2,'res':'coin:300;hero_card_1001:1'},{'day':4,'state':3,'res':'coin:400'}],"
            + "'wishList':[" + wishes + "],'wish_num':0,'wish_req':'diamond:50'}");
        return Show<ActGoldPanel>(main.showActGoldPanel, "黄金福利");
    }

    [Fact]
    public void GoldWelfareHubShowsItsPeriodCountdownAndTabBadges()
    {
        ActGoldPanel gold = OpenGold();
        Assert.Equal("gold-welfare", gold.icon.spriteName);
        // Both ends are formatted M月d日 and joined with ~.
        Assert.Equal(StringUtil.ConvertIntDateTime(T - 86400).ToString("M月d日") + "~" + StringUtil.ConvertIntDateTime(T + 2 * 86400).ToString("M月d日"), gold.timeTxt1.text);
        // The countdown is end_time less the role's local time, formatted by
        // StringUtil.timeFormat.
        Until(() => gold.timeTxt2.text == "剩余时间：" + StringUtil.timeFormat(T + 2 * 86400 - Data.role.local_time, true, true), "no countdown");
        string before = gold.timeTxt2.text;
        // A later read must differ, so the text has to keep updating.
        Until(() => gold.timeTxt2.text != before, "the countdown does not tick");
        Assert.True(gold.signPanel.gameObject.activeSelf);
        Assert.False(gold.luxPanel.gameObject.activeSelf || gold.wishPanel.gameObject.activeSelf || gold.exchangePanel.gameObject.activeSelf);
        Assert.True(gold.tipNum2.gameObject.activeSelf);
        Assert.Equal(8, Data.role.act_goldsign);

        Click(Go(gold, "btnGrid/tabBtn2"));
        Assert.True(gold.luxPanel.gameObject.activeSelf);
        Assert.False(gold.signPanel.gameObject.activeSelf);
        // The second tab hides its badge together with clearing bit 8.
        Assert.False(gold.tipNum2.gameObject.activeSelf);
        Assert.Equal(0, Data.role.act_goldsign);
        gold.tabBtn4.value = true;
        Click(Go(gold, "btnGrid/tabBtn4"));
        Assert.True(gold.aimPanel.gameObject.activeSelf);
        Click(gold.exchangeBtn);
        Assert.True(gold.exchangePanel.gameObject.activeSelf);
        // Return hides the gold panel and shows the index.
        Click(gold.returnBtn);
        Assert.False(gold.gameObject.activeSelf);
        Assert.True(main.indexPanel.gameObject.activeSelf);

        // reopened: the check-in content shows under its own tab
        main.showActGoldPanel();
        Until(() => gold.signPanel.gameObject.activeSelf, "the check-in did not show");
        Assert.True(gold.tabBtn1.value && !gold.tabBtn4.value);
    }

    [Fact]
    public void GoldWelfareCheckInClaimsTodayAndSignsAMissedDayForGems()
    {
        ActGoldPanel gold = OpenGold();
        // Picks a row by its day, since a claim renames rows.
        Func<int, ActGoldSignItem> day = d => Rows<ActGoldSignItem>(gold.signPanel.scrollView).Single(r => r._info.day == d);
        // A row's name is a rank digit and the three-digit day; here state 2 ranks 1, state 1
        // ranks 2, state 3 ranks 3 and state 4 ranks 4, so day 3 is 1003, and a claimed day
        // becomes 4xxx.
        Assert.Equal(new[] { "4001", "2002", "1003", "3004" }, Rows<ActGoldSignItem>(gold.signPanel.scrollView).Select(r => r.name));
        // Counting over the whole panel shows the four rows are its only sign items.
        Assert.Equal(4, gold.signPanel.GetComponentsInChildren<ActGoldSignItem>().Length);
        Assert.True(day(3).getBtn.activeSelf);
        // Day 3's second reward, hero_card_1001, shows the class14 mark; the coin in the first box
        // shows none.
        Assert.Equal("class14", Go(day(3), "Grid/ItemBox2/class").GetComponent<UISprite>().spriteName);
        Assert.True(Go(day(3), "Grid/ItemBox2/class").activeSelf && !Go(day(3), "Grid/ItemBox1/class").activeSelf);
        Assert.True(day(2).signBtn.activeSelf);
        Assert.True(day(4).unTxt.activeSelf);

        Reply("ActGoldSign_sign", "{}");
        Click(day(3).getBtn);
        // A claim sends the day number: 3 here, 2 for the make-up.
        Assert.Equal(3, (int)Sent("ActGoldSign_sign", 1)["day"]);
        Until(() => day(3).name == "4003", "today was not claimed");
        Assert.True(day(3).gouSign.activeSelf);

        Click(day(2).signBtn);
        // The prompt quotes day 2's req of 20 diamonds.
        Confirm("确定花费20钻石补签吗？");
        Assert.Equal(2, (int)Sent("ActGoldSign_sign", 2)["day"]);
        Until(() => day(2).name == "4002", "the missed day was not signed");
        Assert.True(day(3).getedTxt.activeSelf);
    }

    [Fact]
    public void GoldWelfareWishStopsTheLightOnTheChosenSlotAndGivesItsReward()
    {
        ActGoldPanel gold = OpenGold();
        Click(Go(gold, "btnGrid/tabBtn5"));
        ActGoldWishPanel wish = gold.wishPanel;
        // wish_req diamond:50 is the first cost shown.
        Assert.Equal("消耗：50", wish.needTxt.text);
        Click(wish.wishBtn);
        // Queued after the click but before the confirm, since the request goes out only on the
        // confirm.
        Reply("ActGoldSign_wish", "{'id':7,'num':1,'req':'diamond:100'}");
        Confirm("确定花费50钻石许愿一次吗？");
        Sent("ActGoldSign_wish", 1);
        // The button is off while the light runs over the slots and is on again once the reward is
        // given.
        Until(() => !wish.wishBtn.GetComponent<UIButton>().isEnabled, "the wish button stayed on during the draw");
        Until(() => Open<AwardGivePanel>() != null, "no reward was given");
        ItemBox award = Rows<ItemBox>(Open<AwardGivePanel>()).Single();
        // Wish 7 pays 7*10 = 70.
        Assert.Equal(70, award.info.num);
        ActGoldWishItem[] slots = Enumerable.Range(1, 10).Select(i => Go(wish, "items/item" + i).GetComponent<ActGoldWishItem>()).ToArray();
        // Only slot 7 stays lit; slots holds item1..item10, so slot 7 is index 6.
        Assert.Equal(new[] { 7 }, slots.Where(s => s.light.activeSelf).Select(s => s._index));
        Assert.True(slots[6].getSign.activeSelf);
        // wishList is 0-based too: id 7 is wishList[6], now done.
        Assert.Equal(1, Data.activity.goldSign.wishList[6].done);
        Assert.True(wish.wishBtn.GetComponent<UIButton>().isEnabled);
        // The reply's req of diamond:100 becomes the next cost.
        Assert.Equal("消耗：100", wish.needTxt.text);
    }

    // ---- the other events ----

    [Fact]
    public void LimitedHeroEventListsItsFeaturedHeroes()
    {
        LoginToIndex();
        Reply("ActHeroLimit_getinfo", "{'heroList':[1001,1003]}");
        main.showActHeroLimitPanel();
        ActHeroLimitPanel act = Open<ActHeroLimitPanel>();
        // The heroes are checked in Data after the reply, before the screen is read.
        Until(() => Data.activity.actHeroLimit.heroList.Count == 2, "no heroes came");
        Click(act.heroBtn);
        // The hero button hides the front art and brings the top bar up.
        Assert.False(act.bg.activeSelf);
        Assert.True(main.TopPanel.gameObject.activeSelf);
        HeroBox[] heroes = Rows<HeroBox>(act.heroPanel.scrollView);
        Assert.Equal(new[] { "hero1001", "hero1003" }, heroes.Select(h => h.icon.spriteName));
        Assert.Equal("[FF9600]烈焰剑士[-]", Text(heroes[0], "nameTxt"));
        SeeText("限时英雄");

        Click(act.heroPanel.returnBtn);
        Assert.False(act.heroPanel.gameObject.activeSelf);
        Assert.True(act.bg.activeSelf);
        Assert.False(main.TopPanel.gameObject.activeSelf);
        // hidden, the top bar no longer follows the role
        server.Push("ActMeal_reward", J("{'role':{'gold':5}}"));
        Until(() => Data.role.gold == 5, "the gold never came");
        // 880 is the login's gold; the pushed 5 reached Data but not this label.
        Assert.Equal("880", Text(main.TopPanel, "goldTxt"));

        main.showIndexPanel();
        // Going back to the index shows the top bar again.
        Assert.True(main.TopPanel.gameObject.activeSelf);
        // closed with the list open, reopened on the front and the new heroes
        main.showActHeroLimitPanel();
        Click(act.heroBtn);
        main.showIndexPanel();
        Reply("ActHeroLimit_getinfo", "{'heroList':[1002]}");
        main.showActHeroLimitPanel();
        Until(() => Data.activity.actHeroLimit.heroList.Count == 1, "the new heroes never came");
        // Reopened on the front, not on the list it was closed with, and with the single new hero.
        Assert.True(act.bg.activeSelf && !act.heroPanel.gameObject.activeSelf);
        Click(act.heroBtn);
        Assert.Equal(new[] { "hero1002" }, Rows<HeroBox>(act.heroPanel.scrollView).Select(h => h.icon.spriteName));
    }

    [Fact]
    public void RedPacketIsGrabbedFreeOrWithAVoucherAndOtherwiseGoesToAnUnpaidPayment()
    {
        // The bag holds one red_ticket_6, the second packet's req; the third packet's
        // red_ticket_30 is not held.
        Login(null, "{'red_ticket_6':1}");
        Reply("ActRedpacket_getinfo", "{'list':["
            + "{'index':1,'done':0,'pay_id':101,'red_id':1,'red_num':5,'res':'diamond:60','res_ex':'coin:1000','req':''},"
            + "{'index':2,'done':0,'pay_id':102,'red_id':2,'red_num':10,'res':'diamond:300','res_ex':'','req':'red_ticket_6:1'},"
            + "{'index':3,'done':0,'pay_id':103,'red_id':3,'red_num':20,'res':'diamond:980','res_ex':'','req':'red_ticket_30:1'}]}");
        main.showActRedPanel();
        ActRedPanel list = Open<ActRedPanel>();
        Until(() => Rows<ActRedShowItem>(list).Length == 3, "the red packets never showed");
        Func<int, ActRedShowItem> row = i => Rows<ActRedShowItem>(list)[i - 1];
        Assert.Equal("可领取60钻石", Text(row(1), "desc/getTxt1"));
        Assert.Equal("并可发出5个红包，每个10钻石", Text(row(1), "desc/getTxt2"));
        Assert.Equal("￥ [FFFF00]6[-]", Text(row(1), "buyBtn/prizeTxt"));
        Assert.Equal("拥有30元红包券x1", Text(row(2), "buyBtn/voucher/voucherTxt"));
        Assert.Equal("￥ [FFFF00]98[-]", Text(row(3), "buyBtn/prizeTxt"));

        Reply("ActRedpacket_reward", "{'index':1}");
        // The first packet has an empty req, so its button claims at once with index 1.
        Click(Go(row(1), "buyBtn"));
        Assert.Equal(1, (int)Sent("ActRedpacket_reward", 1)["index"]);
        Until(() => Go(row(1), "getTxt").activeSelf && !Go(row(1), "buyBtn").activeSelf, "the grabbed packet is not marked");
        Click(Go(row(2), "buyBtn"));
        // The second is paid with the held voucher and also sends its reward request.
        Assert.Equal(2, (int)Sent("ActRedpacket_reward", 2)["index"]);

        Click(Go(row(3), "buyBtn"));
        // The third has no voucher and goes to payment, which reports it unfinished.
        SeeText("支付未完成");
        Wait();
        // No third reward request follows the unpaid payment.
        Assert.Equal(2, Count("ActRedpacket_reward"));
    }

    FortuneCatPanel OpenCat(string info)
    {
        LoginToIndex();
        Reply("ActNeko_getinfo", info);
        main.showFortuneCatPanel();
        FortuneCatPanel cat = Open<FortuneCatPanel>();
        // levelTxt starts empty, so any text means the info reply has been shown.
        Until(() => cat.levelTxt.text != "", "the cat never showed");
        return cat;
    }

    [Fact]
    public void LuckyCatKnocksFreeThenForGemsWithLevelUpAndCrit()
    {
        FortuneCatPanel cat = OpenCat("{'level':1,'num':1,'exp':4,'crit':1}");
        Assert.Equal("Lv.1", cat.levelTxt.text);
        Assert.Equal("免费次数：2", cat.freeTxt.text);
        Assert.Equal("x1000", cat.nowTxt.text);
        Assert.Equal("x5000", cat.nextTxt.text);
        // exp 4 fills 0.4 of the bar.
        Assert.Equal(0.4f, cat.lineBar.fillAmount, 3);
        // act_neko is 1 while a free knock remains; it reads 0 once knocks cost gems.
        Assert.Equal(1, Data.role.act_neko);
        Assert.False(cat.levelUpPanel.gameObject.activeSelf);

        Reply("ActNeko_knock", "{'level':2,'num':3,'exp':0,'crit':3}");
        Click(cat.dagu);
        Sent("ActNeko_knock", 1);
        Until(() => Open<DiamondMovie>() != null, "no coins rained");
        // level 2 in the reply raises the popup with 2 and a money value of 5000, the next rate
        // shown at level 1.
        Until(() => cat.levelUpPanel.tipTxt.text == "2", "no level-up popup");
        Assert.Equal("5000", cat.levelUpPanel.moneyTxt.text);
        Assert.Equal("x2000", cat.nowTxt.text);
        // crit 3 shows as 3 times, and the text hides again after a while.
        Assert.Equal("暴击3倍", cat.showTxt.text);
        Until(() => !cat.showTxt.gameObject.activeSelf, "the crit text stayed");

        // By num 3 the free knocks are used, so a knock now costs 20 gems.
        Assert.Equal("消耗20钻石", cat.freeTxt.text);
        Assert.True(cat.zuan.activeSelf);
        Assert.Equal(0, Data.role.act_neko);
        // the paid knock's reply carries the gold left, and the top bar follows it
        Reply("ActNeko_knock", "{'level':2,'num':4,'exp':1,'crit':1,'role':{'gold':860}}");
        Click(cat.dagu);
        Confirm("确定花费20钻石敲鼓一次吗？");
        Sent("ActNeko_knock", 2);
        // The top bar is found as the CommonResPanel and must show the 860 from the reply's role.
        Until(() => Text(Open<CommonResPanel>(), "goldTxt") == "860", "the top bar kept its gold");
        Assert.Equal(860, Data.role.gold);
    }

    [Fact]
    public void LuckyCatPastItsTablesReadsTheLastRows()
    {
        FortuneCatPanel cat = OpenCat("{'level':6,'num':8,'exp':4,'crit':1}");
        // Level 6 with num 8 already costs 80 gems and pays x5000.
        Assert.Equal("消耗80钻石", cat.freeTxt.text);
        Assert.Equal("x5000", cat.nowTxt.text);
        Reply("ActNeko_knock", "{'level':7,'num':9,'exp':0,'crit':1}");
        Click(cat.dagu);
        Confirm("确定花费80钻石敲鼓一次吗？");
        Until(() => cat.levelUpPanel.tipTxt.text == "7", "no level-up popup");
        // Level 7 still gives a popup, with 25000.
        Assert.Equal("25000", cat.levelUpPanel.moneyTxt.text);
    }

    [Fact]
    public void TopBarFollowsTheRoleAndTicksTheClock()
    {
        LoginToIndex();
        CommonResPanel top = Open<CommonResPanel>();
        // Large coin counts are shortened with 万, while the pushed 99999 shows in full.
        Assert.Equal("12万", Text(top, "coinTxt"));
        Assert.Equal("880", Text(top, "goldTxt"));
        Assert.Equal("35", Text(top, "ticketTxt"));
        // a message that the server sends on its own carries the role's new counts
        server.Push("ActMeal_reward", J("{'role':{'gold':1000,'coin':99999,'ticket':36}}"));
        Until(() => Text(top, "goldTxt") == "1000", "the top bar kept its gold");
        Assert.Equal("99999", Text(top, "coinTxt"));
        Assert.Equal("36", Text(top, "ticketTxt"));
        // hh:mmt\M is a .NET 12-hour format: hours, minutes, the first letter of the AM/PM
        // designator and a literal M, for example 03:07PM at 15:07 in an English culture.
        Until(() => Text(top, "timeTxt") == DateTime.Now.ToString("hh:mmt\\M"), "no clock");
    }

    /// <summary>Opens the first-pay screen on an unpaid gift that expires in two hours.</summary>
    FirstDayPanel OpenFirstPay()
    {
        LoginToIndex();
        // state 0 is unpaid; expire is two hours after T.
        Reply("ActFirstPay_getinfo", "{'state':0,'expire':" + (T + 7200) + "}");
        main.showFirstDayPanel();
        return Open<FirstDayPanel>();
    }

    [Fact]
    public void FirstPayShowsItsRewardsGoesToRechargeUntilPaidThenClaimsOnce()
    {
        FirstDayPanel first = OpenFirstPay();
        // The button starts disabled and turns on shortly after opening.
        Assert.False(first.getBtn.isEnabled);
        Assert.Equal("hero_card_1001", first.item3.info.sysid);
        Assert.False(first.item4.gameObject.activeSelf);
        Until(() => first.getBtn.isEnabled, "the button never woke");
        // Unpaid, it reads 去充值 and opens recharge without a reward request.
        Assert.Equal("去充值", first.getBtn.GetComponentInChildren<UILabel>().text);
        Click(first.getBtn);
        Assert.NotNull(Open<RechargePanel>());
        Assert.Equal(0, Count("ActFirstPay_reward"));

        // Both replies are queued before the reopen; state 1 means paid.
        Reply("ActFirstPay_getinfo", "{'state':1,'expire':" + (T + 3600) + "}");
        Reply("ActFirstPay_reward", "{}");
        // Going to the index and back reopens the screen, so it asks again.
        main.showIndexPanel();
        main.showFirstDayPanel();
        Until(() => first.getBtn.isEnabled && Data.activity.firstInfo.state == 1, "the paid state never came");
        Assert.Equal("领取", first.getBtn.GetComponentInChildren<UILabel>().text);
        Click(first.getBtn);
        Sent("ActFirstPay_reward", 1);
        Until(() => !first.getBtn.gameObject.activeSelf, "the claim was not shown");
        Assert.True(first.getTxt.gameObject.activeSelf);
        // A claim moves the state from 1 to 2.
        Assert.Equal(2, Data.activity.firstInfo.state);
    }

    [Fact]
    public void FirstPayCountsDownToItsExpire()
    {
        FirstDayPanel first = OpenFirstPay();
        Until(() => first.cdTxt.text == "剩余时间：" + StringUtil.timeFormat(T + 7200 - Data.role.local_time, true, true), "no countdown");
        string before = first.cdTxt.text;
        Until(() => first.cdTxt.text != before, "the countdown does not tick");
        // 01:59: holds only if the role's local time is still under a minute past T after the
        // first tick, as 7200 seconds less one or more reads 01:59:ss.
        Assert.StartsWith("剩余时间：01:59:", first.cdTxt.text);
    }

    /// <summary>Opens a screen as the main menu does, goes back, and opens it again.</summary>
    void BackAndAgain<TPanel>(Action show, string cmd) where TPanel : Component
    {
        show();
        TPanel panel = Open<TPanel>();
        if (cmd != null) Sent(cmd);
        main.showIndexPanel();
        // Going to the index must hide the screen; the message names the panel type that stayed
        // open.
        Assert.False(panel.gameObject.activeSelf, typeof(TPanel).Name + " stayed open");
        show();
        // Reopening shows the same panel object again.
        Assert.True(panel.gameObject.activeSelf);
        if (cmd != null) Sent(cmd);
    }

    [Fact]
    public void GoingBackClosesTheEventScreensAndReopeningAsksAgain()
    {
        LoginToIndex();
        BackAndAgain<FirstDayPanel>(main.showFirstDayPanel, "ActFirstPay_getinfo");
        BackAndAgain<FortuneCatPanel>(main.showFortuneCatPanel, "ActNeko_getinfo");
        BackAndAgain<MealPanel>(main.showMealPanel, "ActMeal_getinfo");
        BackAndAgain<InputKeyPanel>(main.showInputKeyPanel, "ActGift_getinfo");
        BackAndAgain<ActRedPanel>(main.showActRedPanel, "ActRedpacket_getinfo");
        BackAndAgain<ActHeroLimitPanel>(main.showActHeroLimitPanel, "ActHeroLimit_getinfo");
        // The recharge screen sends no request, so only its hide and show are checked.
        BackAndAgain<RechargePanel>(main.showRechargePanel, null);
    }

    InputKeyPanel OpenInvite()
    {
        LoginToIndex();
        Reply("ActGift_getinfo", "{'code':'AB12CD','count':3}");
        main.showInputKeyPanel();
        InputKeyPanel invite = Open<InputKeyPanel>();
        // keyTxt holds the player's own code, so waiting on it waits for the info reply.
        Until(() => invite.keyTxt.value == "AB12CD", "the own code never showed");
        return invite;
    }

    [Fact]
    public void InviteShowsTheOwnCodeAndCountAndAFriendsCodeClaimsTheGift()
    {
        InputKeyPanel invite = OpenInvite();
        // count 3 of a fixed 10 invites.
        Assert.Equal("已邀请：3/10", invite.getTxt.text);
        Assert.Equal("好友达到Lv.20后，双方均可获得以下奖励", invite.descTxt.text);
        Assert.True(invite.item2.gameObject.activeSelf);
        Assert.False(invite.item3.gameObject.activeSelf);
        Click(invite.copyBtn);
        // Copy puts the code on the system clipboard through GUIUtility.
        Assert.Equal("AB12CD", GUIUtility.systemCopyBuffer);
        SeeText("邀请码已复制");

        Reply("ActGift_fetch", "{}");
        invite.cdkeyTxt.value = "XY99ZZ";
        Click(invite.keyBtn);
        // The typed code goes out as id, and the field is emptied after sending.
        Assert.Equal("XY99ZZ", (string)Sent("ActGift_fetch", 1)["id"]);
        Assert.Equal("", invite.cdkeyTxt.value);
        SeeText("领取成功");
    }

    [Fact]
    public void InviteWithAnEmptyCodeShowsTheServersErrorAndNoGift()
    {
        InputKeyPanel invite = OpenInvite();
        // SetError gives the fetch error 2, which the screen shows as 参数错误.
        server.SetError("ActGift_fetch", 2);
        Click(invite.keyBtn);
        // With nothing typed the request still goes out, with an empty id.
        Assert.Equal("", (string)Sent("ActGift_fetch", 1)["id"]);
        SeeText("参数错误");
        Assert.DoesNotContain(Stages.ScreenText(), l => l.Contains("领取成功"));
        // The failed claim leaves the own code as it was.
        Assert.Equal("AB12CD", invite.keyTxt.value);
    }

    // ---- magic girl ----

    const string Girl = "{'type':2,'buyList':{'1':0,'2':3,'3':100},'charsList':{'1':'星','2':'光','3':'魔','4':'女'},"
        + "'itemsList':{'1':2,'2':1,'4':3},'exchange_req':'1:1;2:1;3:1;4:1','exchange_res':'diamond:500',"
        + "'res_1':'coin:1000;diamond:10;magical_girl_book_2:1','res_2':'coin:2000;diamond:20','res_3':'coin:3000;diamond:30',"
        + "'cpi_1':50000,'cpi_2':120000,'cpi_3':300000,'girlsList':[1],'num':0,";

    MagicGirlPanel OpenGirl(int start, int end, int close)
    {
        // mgirl_type 2 matches the info's type 2; the close test expects it reset to 0.
        Login("'mgirl_type':2");
        // Girl ends with a comma and no closing brace, so the three times and the brace must be
        // appended here to finish the JSON.
        Reply("ActMagicalGirl_getinfo", Girl + "'start_time':" + start + ",'end_time':" + end + ",'close_time':" + close + "}");
        return Show<MagicGirlPanel>(main.showMagicGirlPanel, "火之魔女");
    }

    [Fact]
    public void MagicGirlFightsAfterBuyingAnAttemptAndShowsTheResult()
    {
        MagicGirlPanel girl = OpenGirl(T - 100, T + 3600, T + 7200);
        SeeText("每次购买增加5点神力");
        SeeText("神力：0");
        Assert.False(girl.endSign.activeSelf || girl.buyPanel.gameObject.activeSelf || girl.awardPanel.gameObject.activeSelf);
        // cpi_1 of 50000 shows on level 1.
        Assert.Equal("50000", Text(girl, "bg/magicGirlItem1/cpiTxt"));
        Assert.True(girl.magicGirlItem1.pillageBtn1.isEnabled);
        // girlsList [1] opens only level 1's raids; level 2's stay disabled.
        Assert.False(girl.magicGirlItem2.pillageBtn1.isEnabled);
        Assert.False(girl.addNumBtn3.GetComponent<UIButton>().isEnabled);
        Assert.StartsWith("活动结束：", girl.endTimeTxt.text);

        // no divine power: the fight button offers an attempt, and the bought attempt fights
        Click(Go(girl, "bg/magicGirlItem1/challengeBtn1"));
        Assert.True(girl.buyPanel.gameObject.activeSelf);
        // Both replies are queued before ok, because the fight follows the buy without another
        // click.
        Reply("ActMagicalGirl_buy", "{'level':1,'buy':1,'num':5,'from':'1:1'}");
        Reply("ActMagicalGirl_fire", "{'succ':1,'level':1,'num':4,'res':['coin:1000;diamond:10'],'item':{'2':1}}");
        Click(girl.buyPanel.okBtn);
        // The buy sends from as 1:1 for level 1's fight button.
        Assert.Equal("1:1", (string)Sent("ActMagicalGirl_buy", 1)["from"]);
        Assert.Equal(1, (int)Sent("ActMagicalGirl_fire", 1)["level"]);
        // item {'2':1} gives one of fragment 2, shown with charsList's 光.
        Until(() => girl.awardPanel.gameObject.activeSelf && girl.awardPanel.itemTxt.text == "光x1", "no result");
        Assert.Equal("1级魔女战斗结果", girl.awardPanel.titleTxt.text);
        // After the fight the info is asked for a second time.
        Assert.Equal(2, Count("ActMagicalGirl_getinfo"));

        // a ten-raid bought for repeats as a ten-raid
        Click(Go(girl, "bg/magicGirlItem1/pillageBtn2"));
        Reply("ActMagicalGirl_buy", "{'level':1,'buy':2,'num':10,'from':'3:1'}");
        Click(girl.buyPanel.okBtn);
        JsonData raid = Sent("ActMagicalGirl_pillage", 1);
        // batch 1 marks the raid as the bought ten-raid.
        Assert.Equal(1, (int)raid["batch"]);
        // num 10 from the buy reply is the power shown.
        SeeText("神力：10");
    }

    [Fact]
    public void MagicGirlExchangesTheFourFragmentsOnceAllAreHeld()
    {
        MagicGirlPanel girl = OpenGirl(T - 100, T + 3600, T + 7200);
        UIButton exchange = Go(girl, "bg/exchangeBtn").GetComponent<UIButton>();
        // itemsList has no entry 3, so fragment 3 shows a red 0 and the exchange stays off.
        Assert.Equal("[FF0000]0", Text(girl.have, "haveTxt3"));
        Assert.False(exchange.isEnabled);
        Assert.Equal("魔", Text(girl.word, "wordTxt3"));

        // Replace puts '3':1 before the only '4':3 in Girl, the one in itemsList; charsList's '4'
        // maps to a character, so it is not hit.
        Reply("ActMagicalGirl_getinfo", Girl.Replace("'4':3", "'3':1,'4':3") + "'start_time':" + (T - 100) + ",'end_time':" + (T + 3600) + ",'close_time':" + (T + 7200) + "}");
        Click(girl.closeBtn);
        main.showMagicGirlPanel();
        // With all four fragments held, exchange_req 1:1;2:1;3:1;4:1 is met.
        Until(() => exchange.isEnabled, "the four fragments do not open the exchange");
        Assert.True(girl.roundLight.activeSelf);
        Assert.Equal("[00FF00]1", Text(girl.have, "haveTxt3"));

        Reply("ActMagicalGirl_exchange", "{'items':{'1':1,'4':2}}");
        Click(exchange);
        Sent("ActMagicalGirl_exchange", 1);
        Until(() => !exchange.isEnabled, "the exchange stayed open");
        // The reply's items replace the held set: 2 is absent and reads red 0, 4 reads green 2.
        Assert.Equal("[FF0000]0", Text(girl.have, "haveTxt2"));
        Assert.Equal("[00FF00]2", Text(girl.have, "haveTxt4"));
    }

    [Fact]
    public void MagicGirlCountdownMovesFromEndToCloseAndThenHidesTheEntry()
    {
        MagicGirlPanel girl = OpenGirl(T - 7200, T - 3600, T + 600);
        // end_time is an hour past and close_time 600 seconds ahead, so the text counts down to
        // the close, under an hour.
        Assert.StartsWith("活动已结束，关闭倒计时：00:", girl.endTimeTxt.text);
        Assert.True(girl.endSign.activeSelf);
        // The index entry stays until the close.
        Assert.True(main.indexPanel.giftBtn11.activeSelf);

        // close_time one second before T closes the event on reopen.
        Reply("ActMagicalGirl_getinfo", Girl + "'start_time':" + (T - 7200) + ",'end_time':" + (T - 3600) + ",'close_time':" + (T - 1) + "}");
        Click(girl.closeBtn);
        main.showMagicGirlPanel();
        Until(() => girl.endTimeTxt.text == "活动已关闭", "the event never closed");
        // Closing resets mgirl_type to 0 and hides the index entry.
        Assert.Equal(0, Data.role.mgirl_type);
        Assert.False(main.indexPanel.giftBtn11.activeSelf);
    }

    // ---- meals ----

    [Fact]
    public void MealRewardsListTodaysMealsAndTheNextTimedTaskAndClaimOne()
    {
        Login("'act_meal':1");
        Reply("ActMeal_getinfo", "{'online':61,'doneList':[3]}");
        main.showMealPanel();
        MealPanel meal = Open<MealPanel>();
        // Opening clears act_meal from 1 to 0.
        Assert.Equal(0, Data.role.act_meal);
        Assert.Contains("\n", meal.descTxt.text);
        Until(() => Rows<MealItem>(meal.list).Length == 3, "the meals never showed");
        // doneList [3] leaves meals 1, 2 and the timed task 4; the names are sorted as text before
        // comparing.
        Assert.Equal(new[] { "1", "2", "4" }, Rows<MealItem>(meal.list).Select(r => r.name).OrderBy(n => n));
        MealItem task = Rows<MealItem>(meal.list).Single(r => r._info.id == 4);
        Assert.True(task.getBtn.isEnabled);
        // online 61 is kept in Data.activity.mealInfo.
        Assert.Equal(61, Data.activity.mealInfo.online);

        Reply("ActMeal_reward", "{'id':4}");
        Click(task.getBtn);
        Assert.Equal(4, (int)Sent("ActMeal_reward", 1)["id"]);
        // Claiming task 4 brings task 5 in its place, keeping three rows.
        Until(() => Rows<MealItem>(meal.list).Any(r => r._info.id == 5), "the next task did not come");
        MealItem next = Rows<MealItem>(meal.list).Single(r => r._info.id == 5);
        Assert.Equal(3, Rows<MealItem>(meal.list).Length);
        Assert.True(Data.activity.checkMealGet(4));
        Assert.False(next.getBtn.isEnabled);
        Assert.Equal("再在线59分钟可领取", next.timeTxt.text);
        Engine.Step(1200);
        // 1200 engine steps bring the wait text down by one minute, 59 to 58.
        Assert.Equal("再在线58分钟可领取", next.timeTxt.text);
    }
}
