/*
 * Drives the hero, rune and equipment screens through canned server replies and checks what each
 * screen shows and which requests it sends. The constructor registers a role login and a four-hero
 * list for every case; a case that needs other data registers a changed copy before logging in,
 * built by string Replace on those JSON texts. Helpers such as OpenHeroes, OpenRunes and
 * OpenEquipment log in, open a screen and step frames until its data has arrived, then hand back
 * the panel. Small readers (Rows, Slot, Catalogue) pull the built rows out of the scene, so every
 * assertion reads live UI state. The guide cases at the end raise or lower the role level to start
 * the level-gated guides.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

public class HeroTests : GameTest
{
    // 关羽 (master, slot 1) and 赵云 (slot 2) are in the team of three; 黄忠 and 张角 are not.
    const string Heros = "{\"heros\":["
        + "{\"pid\":1,\"id\":3001,\"name\":\"关羽\",\"mod\":\"guanyu\",\"quality\":5,\"level\":10,\"exp\":330,\"cpi\":5000,\"upgrade_level\":1,\"wake_level\":2,\"wake_id\":2,\"pos\":1,\"master\":1,\"gem_cpi\":800,\"gem_wake\":1,\"gem_level\":1},"
        + "{\"pid\":2,\"id\":3002,\"name\":\"赵云\",\"mod\":\"zhaoyun\",\"quality\":5,\"level\":8,\"exp\":100,\"cpi\":4200,\"pos\":2},"
        + "{\"pid\":3,\"id\":3003,\"name\":\"黄忠\",\"mod\":\"huangzhong\",\"quality\":4,\"level\":5,\"cpi\":3000},"
        + "{\"pid\":4,\"id\":3005,\"name\":\"张角\",\"mod\":\"zhangjiao\",\"quality\":3,\"level\":3,\"cpi\":1500}]}";

    /// <summary>
    /// Only the role object carries "level":30, so Role.Replace on that text changes the role level
    /// and nothing else; the bag here decides which buttons and badges turn on further down (20
    /// cards of hero 3002, 8 awakening stones, one exp card, 7 enchant stones).
    /// </summary>
    const string Role = "{\"version\":1,\"client\":0,\"server_id\":\"1\",\"client_url\":\"\",\"role\":{\"uid\":\"10001\",\"role_name\":\"玩家一号\",\"mod\":\"1001\",\"icon\":3,"
        + "\"level\":30,\"fight_max\":3,\"cpi\":12700,\"share2\":1,\"server_name\":\"一区\",\"server_day\":30,\"server_time\":1765700000,\"reg_time\":1760000000,\"coin\":125000},"
        + "\"bag\":{\"hero_card_3002\":20,\"awake_stone\":8,\"exp_hero_card_2\":1,\"sp_awake_stone\":5,\"sp_awake_jade\":1,\"sp_material_1\":1,\"enchant_stone\":7}}";

    /// <summary>
    /// Runs before every case, so every case starts with the same login and hero list unless it
    /// registers a new reply of its own before that request goes out.
    /// </summary>
    public HeroTests()
    {
        // Cases that need another role level call Reply again with a changed copy before
        // LoginToIndex, and their assertions depend on the later reply being the one that answers.
        Reply("Role_logins", Role);
        Reply("RoleHero_getHeros", Heros);
    }

    /// <summary>Logs in and loads the heroes through the heroes screen.</summary>
    HerosShowPanel OpenHeroes()
    {
        // Data.hero.Init is the readiness flag: it only turns true once the hero list reply has
        // been applied.
        LoginToIndex();
        main.showHerosShowPanel();
        Assert.True(Engine.StepUntil(() => Data.hero.Init), "the heroes never came");
        // One more frame after the data lands, so the screen has built its rows from the new list
        // before the caller reads them.
        Engine.Step();
        // FindObjectOfType returns the first active panel of that type, so this relies on the
        // heroes screen being the only HerosShowPanel open.
        return Object.FindObjectOfType<HerosShowPanel>();
    }

    static T[] Rows<T>(DynamicScrollView list) where T : Component
    {
        // Reads the components under the scroll view's grid, so it sees only rows that have been
        // built; a list that has not refreshed yet gives an empty array, not an error.
        return list.grid.GetComponentsInChildren<T>();
    }

    [Fact]
    public void TheHeroesScreenLoadsTheHeroesAndShowsTheOpenList()
    {
        HerosShowPanel panel = OpenHeroes();
        Assert.False(panel.formation.gameObject.activeSelf);
        // All four heroes in the reply are kept, including the two without a pos.
        Assert.Equal(4, Data.hero.heroList.Count);
        // Only pid 1 and pid 2 carry a pos, so the team list holds those two.
        Assert.Equal(2, Data.hero.fightList.Count);
        Assert.Equal("关羽", Data.hero.master.name);
        // pid 1 has the highest cpi (5000 against 4200, 3000 and 1500), which makes it the best
        // hero.
        Assert.Equal(1, Data.hero.bestHero.pid);
        // The name colour follows quality: both quality 5 heroes share one colour tag, while
        // quality 4 and quality 3 each get their own, and rows keep the order of the reply.
        Assert.Equal(new[] { "[FF9600]关羽[-]", "[FF9600]赵云[-]", "[C800FF]黄忠[-]", "[00A2FF]张角[-]" }, Rows<HerolistItem>(panel.awakelist.scroll).Select(r => r.nameTxt.text));

        // back to the menu closes the screen, and going in again asks again
        Sent("RoleHero_getHeros");
        Click(panel.returnBtn);
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(main.indexPanel.gameObject.activeSelf);
        main.showHerosShowPanel();
        Sent("RoleHero_getHeros");
    }

    [Fact]
    public void DevelopmentRowsShowEachHeroAndEnableWhatTheBagAllows()
    {
        HerosShowPanel panel = OpenHeroes();
        HerolistItem[] rows = Rows<HerolistItem>(panel.awakelist.scroll);
        // The fight text is built from the hero's cpi of 5000.
        Assert.Equal("战力 5000", rows[0].fightTxt.text);
        // "+1" comes from upgrade_level 1; the other heroes have no upgrade_level and the text is
        // not checked for them.
        Assert.Equal("+1", rows[0].jinhuaTxt.text);
        // online follows team membership: pid 1 has pos 1, pid 3 has no pos.
        Assert.True(rows[0].online.activeSelf);
        Assert.False(rows[2].online.activeSelf);
        // The master shows the disabled self button in place of upgrade.
        Assert.True(rows[0].selfBtn.gameObject.activeSelf);
        Assert.False(rows[0].upBtn.gameObject.activeSelf);
        // 20 cards of 赵云 cover quality 5's first upgrade (5); 黄忠 has none.
        Assert.True(rows[1].upBtn.isEnabled);
        Assert.False(rows[2].upBtn.isEnabled);
        // The exp button depends on the bag holding an exp card (exp_hero_card_2 is 1), not on the
        // hero, so it is enabled even for a hero with no cards.
        Assert.True(rows[2].expBtn.isEnabled);

        // The exp button leaves the list and opens the heroes hub on its second tab, which is why
        // panel2 is active and panel1 hidden afterwards.
        Click(rows[2].expBtn);
        HerosPanel hub = Object.FindObjectOfType<HerosPanel>();
        Assert.True(hub.panel2.activeSelf);
        Assert.False(hub.panel1.activeSelf);
    }

    static HeroUpItem Slot(Component panel, int pos)
    {
        // Slots are looked up by child name, "grid/HeroUpItem" plus the position; a position with
        // no such child makes Find return null and the GetComponent call throw.
        return panel.transform.Find("grid/HeroUpItem" + pos).GetComponent<HeroUpItem>();
    }

    [Fact]
    public void OldFormationTakesAHeadIntoASlotAndGivesItBackFromALockedSlotOrDismissal()
    {
        // 黄忠 is at the top level of the exp table (12): his head shows a full bar.
        Reply("RoleHero_getHeros", Heros.Replace("\"level\":5,", "\"level\":12,"));
        HerosShowPanel panel = OpenHeroes();
        Click(panel.formationBtn);
        // Switching to the formation view hides the development list.
        Assert.False(panel.awakelist.gameObject.activeSelf);
        FormationPanel formation = panel.formation;
        // The head list holds only heroes outside the team, so two heads (pid 3 and pid 4) are
        // expected; the heads are built over several frames, hence the wait.
        Assert.True(Engine.StepUntil(() => Rows<HeroHeadItem>(formation.list).Length == 2), "the heads never showed");
        Assert.Equal(1f, Rows<HeroHeadItem>(formation.list)[0].expLine.fillAmount);
        // The slot name is the coloured hero name with the upgrade level "+1" appended.
        Assert.Equal("[FF9600]关羽[-]+1", Slot(formation, 1).heroNameTxt.text);
        // Slot 3 is open but has no hero; slot 4 is locked and its label names the level that
        // unlocks it.
        Assert.Equal("空位", Slot(formation, 3).heroNameTxt.text);
        Assert.Equal("10级开启", Slot(formation, 4).heroNameTxt.text);

        // Dropping the first head (pid 3) on slot 3 sends a sethero request with pos 3 and pid 3;
        // the slot fills and that head leaves the list, leaving only pid 4.
        Rows<HeroHeadItem>(formation.list)[0].drag.Drop(Slot(formation, 3).con);
        JsonData sent = Sent("RoleTeam_sethero");
        Assert.Equal(3, (int)sent["pos"]);
        Assert.Equal(3, (int)sent["pid"]);
        Assert.Equal("[C800FF]黄忠[-]", Slot(formation, 3).heroNameTxt.text);
        Assert.Equal(new[] { "[00A2FF]张角[-]" }, Rows<HeroHeadItem>(formation.list).Select(h => h.nameTxt.text));

        // A drop on the locked slot 4 changes nothing: the pid 4 head stays in the list and no
        // request goes out, as the Single check below confirms.
        Rows<HeroHeadItem>(formation.list)[0].drag.Drop(Slot(formation, 4).con);
        Assert.Equal(4, Rows<HeroHeadItem>(formation.list)[0].info.pid);
        Assert.True(Slot(formation, 4).isLock);

        // Dropping on the fireOut area only opens the dismissal confirmation; the head stays in
        // the list until the player confirms.
        Rows<HeroHeadItem>(formation.list)[0].drag.Drop(formation.transform.Find("fireOut").gameObject);
        Assert.True(formation.firePanel.gameObject.activeSelf);
        Assert.Equal("解雇[00A2FF]张角[-]？", formation.firePanel.nameTxt.text);
        Assert.Single(Rows<HeroHeadItem>(formation.list));
        // Exactly one sethero over the whole case proves neither the locked-slot drop nor the
        // dismissal drop sent one.
        Assert.Single(server.Received, r => r.Key == "RoleTeam_sethero");

        // Going back to the awakening tab hides the formation view and rebuilds all four
        // development rows.
        Click(panel.awakeBtn);
        Assert.False(formation.gameObject.activeSelf);
        Assert.Equal(4, Rows<HerolistItem>(panel.awakelist.scroll).Length);
    }

    static hero_info[] Catalogue(HeroShowListPanel panel)
    {
        // Returns the hero data behind each catalogue head in row order, so sorting and filtering
        // can be checked on the data rather than on labels.
        return Rows<HeroListHeadItem>(panel.heroList).Select(h => h.info).ToArray();
    }

    static void SortedBy(hero_info[] heroes, System.Func<hero_info, int> key)
    {
        // Passes when the keys already come out in descending order, meaning the list is sorted
        // highest key first; equal keys in any order still pass.
        Assert.Equal(heroes.Select(key).OrderByDescending(k => k), heroes.Select(key));
    }

    static void Pick(Transform popup, string dropdown, int code)
    {
        // Opens the named dropdown, then presses the entry whose name ends in the given code; the
        // closing check proves a pick also folds the list away.
        Click(popup.Find(dropdown + "/selectBtn2").gameObject);
        Click(popup.Find(dropdown + "/Grid/selectListBtn" + code).gameObject);
        Assert.False(popup.Find(dropdown + "/Grid").gameObject.activeSelf);
    }

    [Fact]
    public void CatalogueListsReleasedHeroesStrongestFirstAndFiltersAndSortsByTheDropdowns()
    {
        LoginToIndex();
        main.showHeroShowListPanel();
        HeroShowListPanel panel = Object.FindObjectOfType<HeroShowListPanel>();
        hero_info[] heroes = Catalogue(panel);
        // 吕布 comes on day 60; the server is on day 30.
        Assert.DoesNotContain(heroes, h => h.server_day > 30);
        // Assert.Subset takes the allowed set first, so this passes when every shown id is one of
        // those six, without requiring all six to be shown.
        Assert.Subset(new System.Collections.Generic.HashSet<int>(heroes.Select(h => h.id)), new System.Collections.Generic.HashSet<int> { 3001, 3002, 3003, 3004, 3005, 3007 });
        // Weighting appraise by 100000 ranks appraise first while comprehensive stays below
        // 100000: appraise 5 with comprehensive 300 gives 500300, above appraise 4 with
        // comprehensive 99999 at 499999.
        SortedBy(heroes, h => h.appraise * 100000 + h.comprehensive);
        Transform popup = panel.popupList.transform;
        Assert.Equal("最强", popup.Find("newType/typeName").GetComponent<UILabel>().text);
        HeroListHeadItem first = Rows<HeroListHeadItem>(panel.heroList)[0];
        Assert.Equal("关羽", first.info.name);
        Assert.Equal("type1", first.major.spriteName);
        Assert.True(first.kingSign.activeSelf);
        Assert.False(first.newSign.activeSelf);
        // Tapping a head opens the card panel for that hero, named with its quality colour.
        Click(first);
        Assert.Equal("[FF9600]关羽[-]", Object.FindObjectOfType<CardPanel>().nameTxt.text);

        Pick(popup, "newType", 1000);
        // After picking code 1000 the key puts is_new first and appraise second, and 赵云 must come
        // out on top.
        SortedBy(Catalogue(panel), h => h.is_new * 100000 + h.appraise * 10000);
        Assert.Equal("赵云", Catalogue(panel)[0].name);

        Pick(popup, "qualityType", 103);
        // Filters stack: quality code 103 keeps only appraise 4 heroes, and the later major and
        // kind picks narrow this same list further.
        Assert.All(Catalogue(panel), h => Assert.Equal(4, h.appraise));
        Assert.Contains(Catalogue(panel), h => h.id == 3004);
        Pick(popup, "majorType", 13);
        Assert.Equal(new[] { 3003 }, Catalogue(panel).Select(h => h.id));
        Pick(popup, "kindType", 10003);
        // Adding kind code 10003 on top of the two earlier filters leaves nothing, and an empty
        // grid is a valid result.
        Assert.Empty(Catalogue(panel));

        // Re-picking all three dropdowns replaces each filter, so the result depends only on the
        // last three picks.
        Pick(popup, "qualityType", 101);
        Pick(popup, "majorType", 10);
        Pick(popup, "kindType", 10000);
        Assert.Equal(new[] { 3001 }, Catalogue(panel).Select(h => h.id));
    }

    [Fact]
    public void ShareCardShowsTheAccountTheMastersTypeTheBestHeroAndTheFormation()
    {
        LoginToIndex();
        main.showHeroSharePanel();
        // Opening the share card requests the hero list before the card appears.
        Sent("RoleHero_getHeros");
        HeroSharePanel card = null;
        Assert.True(Engine.StepUntil(() => (card = Object.FindObjectOfType<HeroSharePanel>()) != null), "the card never opened");
        // reg_time is converted to a local date and shown as year, month and day, so this check
        // follows the machine's time zone the same way the card does.
        System.DateTime reg = System.DateTimeOffset.FromUnixTimeSeconds(1760000000).LocalDateTime;
        Assert.Equal(reg.Year + "年" + reg.Month + "月" + reg.Day + "日", Text(card, "timeTxt"));
        Assert.Equal("一区", Text(card, "channelTxt"));
        Assert.Equal("玩家一号", Text(card, "nameTxt"));
        Assert.Equal("刀兵", Text(card, "majorTxt"));
        // The power text is the role's own cpi of 12700, not a sum of the heroes.
        Assert.Equal("12700", Text(card, "cpiTxt"));
        Assert.Equal("[FF9600]关羽[-]", Text(card, "bestModel/heroNameTxt"));
        // The best hero panel shows pid 1 with its cpi of 5000.
        Assert.Equal("5000", Text(card, "bestModel/heroCpiTxt"));
        Assert.Equal("[FF9600]赵云[-]", Text(card, "items-/FormationItem2/heroNameTxt"));
        Assert.Equal("class5", card.transform.Find("items-/FormationItem2/classSign").GetComponent<UISprite>().spriteName);
        // Slot 3 of the team is empty, so it shows the empty text and the noneSign.
        Assert.Equal("虚位以待", Text(card, "items-/FormationItem3/heroNameTxt"));
        Assert.True(card.transform.Find("items-/FormationItem3/noneSign").gameObject.activeSelf);
    }

    [Fact]
    public void SkillSuccessPopupShowsTheNewLevelAndClosesOnATap()
    {
        LoginToIndex();
        // The level passed in here, 3, drives both the text and the number sprite name "3s".
        main.showHeroSkillSuccessPanel(3);
        HeroSkillSuccessPanel popup = Object.FindObjectOfType<HeroSkillSuccessPanel>();
        SeeText("技能等级提升至3级");
        Assert.Equal("3s", popup.numSign.spriteName);
        Assert.True(popup.winStar.gameObject.activeSelf);
        // A tap on the black backdrop is enough to close the popup.
        Click(popup.black);
        Assert.False(popup.gameObject.activeSelf);
    }

    /// <summary>Opens the rune screen on a tab, answering its list: two fire runes and a water
    /// rune lie in the bag; 关羽 wears a gold rune.</summary>
    T OpenRunes<T>(int tab) where T : Component
    {
        // Rune 13 has heroid 1, so it is worn by pid 1; runes 11 and 12 share one sysid, which the
        // upgrade screen later counts as same-name runes.
        Reply("WorldWar_getRuneList", J("{'list':[{'id':11,'sysid':'rune_101','enchant':1},{'id':12,'sysid':'rune_101','upgrade':2},"
            + "{'id':13,'sysid':'rune_102','enchant':4,'upgrade':5,'heroid':1},{'id':14,'sysid':'rune_201','upgrade':1}]}"));
        main.showRunePanel(tab);
        // The rune screen requests its list when it opens, whichever tab it opens on.
        Sent("WorldWar_getRuneList");
        T panel = null;
        Assert.True(Engine.StepUntil(() => (panel = Object.FindObjectOfType<T>()) != null), "the runes never came");
        // One more frame so the opened tab builds its rows from the reply before they are read.
        Engine.Step();
        return panel;
    }

    static LoopScrollView DecList()
    {
        return Object.FindObjectOfType<RuneDecPanel>().list;
    }

    [Fact]
    public void RuneBreakdownPreviewsThePickedRunesStonesAndBreaksThemDownOnConfirm()
    {
        LoginToIndex();
        // Both replies are registered before any rune is picked, so each preview and the breakdown
        // answer come back with the same fixed amounts.
        Reply("WorldWar_resolveRes", "{\"res\":\"enchant_stone:6\"}");
        Reply("WorldWar_resolveRune", "{\"id\":14}");
        RuneDecPanel panel = OpenRunes<RuneDecPanel>(1);
        RuneDecItem[] cells = Rows<RuneDecItem>(panel.list);
        // The worn rune 13 is left out of the breakdown list; the other three keep the order of
        // the reply.
        Assert.Equal(new[] { 11, 12, 14 }, cells.Select(c => c._info.id));
        Assert.Equal("[00A2FF]火之符文[-]", cells[0].runeNameTxt.text);
        // The enchant value shows rune 11's enchant of 1 against a maximum.
        Assert.Equal("1/3", cells[0].runeFumoValue.text);
        Assert.Equal("+2", cells[1].runeUpValue.text);
        // The top left count is the bag's enchant_stone of 7.
        Assert.Equal("7", panel.topLeftTxt.text);

        Click(cells[0]);
        // A pick sends a preview request with the picked rune's id as a string, and its reply
        // fills in the stone total.
        Assert.Equal("11", (string)Sent("WorldWar_resolveRes")["id"]);
        Assert.True(Engine.StepUntil(() => panel.enchant_stoneTxt.text == "6"));
        // Picking rune 14 and then un-picking rune 11 leaves only 14, so the next preview asks for
        // "14" alone.
        Click(cells[2]);
        Wait();
        Click(cells[0]);
        Wait();
        Assert.Equal("14", (string)Sent("WorldWar_resolveRes")["id"]);
        // Un-picking clears the yellow box, while the still-picked rune keeps decSelect.
        Assert.False(cells[0].yellowBox.activeSelf);
        Assert.True(cells[2]._info.decSelect);

        Click(panel.btnDec);
        Dialog dialog = Object.FindObjectOfType<Dialog>();
        // The confirmation counts the picked runes (1) and quotes the stones from the last preview
        // (6).
        Assert.Equal("确定分解选中的1个符文？可获得附魔石×6", dialog.descTxt.text);
        Click(dialog.okBtn);
        Assert.Equal("14", (string)Sent("WorldWar_resolveRune")["id"]);
        // After the breakdown reply names id 14, that rune leaves the list and the preview total
        // drops back to 0.
        Assert.True(Engine.StepUntil(() => panel.enchant_stoneTxt.text == "0"));
        Assert.Equal(new[] { 11, 12 }, Rows<RuneDecItem>(panel.list).Select(c => c._info.id));

        // The list that comes back has nothing picked: confirming now breaks nothing down again.
        Click(panel.btnDec);
        dialog = Object.FindObjectOfType<Dialog>();
        Assert.Equal("确定分解选中的0个符文？可获得附魔石×0", dialog.descTxt.text);
        Click(dialog.okBtn);
        // With nothing picked the request still goes out, carrying an empty id string.
        Assert.Equal("", (string)Sent("WorldWar_resolveRune")["id"]);
    }

    [Fact]
    public void AfterABreakdownWithAFilterOnTheYieldIsEmptyTheStonesOwnedAreNewAndNewPicksSendOnlyThemselves()
    {
        LoginToIndex();
        Reply("WorldWar_resolveRes", "{\"res\":\"enchant_stone:5\"}");
        Reply("WorldWar_resolveRune", "{\"id\":11,\"bag\":{\"enchant_stone\":5}}");
        RuneDecPanel panel = OpenRunes<RuneDecPanel>(1);
        // Quality "3" drops rune 14 (sysid rune_201) and keeps the two rune_101 runes, 11 and 12.
        panel.otherPanel.quality.value = "3";
        Engine.Step();
        Assert.Equal(new[] { 11, 12 }, Rows<RuneDecItem>(panel.list).Select(c => c._info.id));
        Click(Rows<RuneDecItem>(panel.list)[0]);
        Assert.Equal("11", (string)Sent("WorldWar_resolveRes")["id"]);
        Assert.True(Engine.StepUntil(() => panel.enchant_stoneTxt.text == "5"));
        Click(panel.btnDec);
        Click(Object.FindObjectOfType<Dialog>().okBtn);
        Assert.Equal("11", (string)Sent("WorldWar_resolveRune")["id"]);
        // The breakdown reply removes rune 11, so one row is left; the list is rebuilt over
        // frames.
        Assert.True(Engine.StepUntil(() => Rows<RuneDecItem>(panel.list).Length == 1));
        Assert.Equal("0", panel.enchant_stoneTxt.text);
        // The reply's bag sets enchant_stone to 5, which replaces the earlier count of 7 in the
        // top left text.
        Assert.Equal("5", panel.topLeftTxt.text);
        // One frame after the rebuild before the remaining row is clicked.
        Engine.Step();
        Click(Rows<RuneDecItem>(panel.list)[0]);
        // The new pick sends only its own id, 12, with nothing left over from rune 11.
        Assert.Equal("12", (string)Sent("WorldWar_resolveRes")["id"]);
    }

    [Fact]
    public void RuneUpgradeRowsShowLevelBonusesAndOwnedAgainstNeededRunes()
    {
        // Heroes are loaded first, so the worn rune can be named from data already held.
        OpenHeroes();
        RuneDevPanel panel = OpenRunes<RuneDevPanel>(0);
        // The upgrade tab lists every rune, the worn one included, hence four rows.
        Click(Object.FindObjectOfType<RunePanel>().devBtn);
        Engine.Step();
        RuneDevItem[] rows = Rows<RuneDevItem>(panel.list);
        Assert.Equal(4, rows.Length);
        Assert.Equal("无", rows[0].currentEffTxt.text);
        Assert.Equal("全属性+2%", rows[0].nextEffTxt.text);
        // Rune 11 has no upgrade, so it goes from 0 to 1 with no current effect.
        Assert.Equal("进化 0 → 1", rows[0].devTxt.text);
        // Owned against needed: rune 12 is the one other same-name rune, so 1 is shown against a
        // need of 1, in green.
        Assert.Equal("1/[64FF45]1[-]", rows[0].constTxt.text);
        Assert.Equal("全属性+4%", rows[1].currentEffTxt.text);
        Assert.Equal("全属性+6%", rows[1].nextEffTxt.text);
        // Rune 12 at upgrade 2 owns 2 against a need of 1 shown in red; the colour is not checked
        // for any other case.
        Assert.Equal("2/[FF0000]1[-]", rows[1].constTxt.text);
        Assert.False(rows[2].btnOpt.activeSelf);
        Assert.Equal("已进化至满级", rows[2].MaxLevelTxt.text);
        // Rune 13 is at upgrade 5, shown as the top level: its button hides and the level text
        // ends in Max.
        Assert.Equal("进化 5 → Max", rows[2].devTxt.text);
        // Rune 13's heroid 1 matches pid 1, so its row names that hero; rows with no heroid hide
        // the name's parent.
        Assert.Equal("[FF9600]关羽[-]装备中", rows[2].runeHeroNameTxt.text);
        Assert.False(rows[0].runeHeroNameTxt.transform.parent.gameObject.activeSelf);

        // Tapping a row opens the info popup with the rune's name and upgrade level.
        Click(rows[1]);
        Assert.True(panel.runeMsgPanel.gameObject.activeSelf);
        Assert.Equal("[00A2FF]火之符文[-]  +2", panel.runeMsgPanel.nameTxt.text);
        Click(rows[1].btnOpt);
        // The same-name count leaves out the rune being upgraded: rune 12 needs 2 and only rune 11
        // is available.
        Assert.Equal("需要同名符文2个，可用1个", panel.runeDevSelPanel.needTxt.text);
    }

    [Fact]
    public void RuneRowsOpenedFromTheMenuNameTheHeroWhoWearsARune()
    {
        LoginToIndex();
        RuneDevPanel panel = OpenRunes<RuneDevPanel>(0);
        // Opened without the hero screen, the rune screen asks for the heroes itself so it can
        // name the hero wearing rune 13.
        Sent("RoleHero_getHeros");
        Click(Object.FindObjectOfType<RunePanel>().devBtn);
        Engine.Step();
        Assert.Equal("[FF9600]关羽[-]装备中", Rows<RuneDevItem>(panel.list)[2].runeHeroNameTxt.text);
    }

    [Fact]
    public void HeroesHubShowsTheTabsTheRoleLevelOpensWithTheirBadgesAndClearsATabsBadgeOnIt()
    {
        LoginToIndex();
        main.showHerosPanel(0);
        // Opening the hub requests the hero list.
        Sent("RoleHero_getHeros");
        HerosPanel hub = null;
        Assert.True(Engine.StepUntil(() => (hub = Object.FindObjectOfType<HerosPanel>()) != null));
        Assert.Equal("英雄", Text(hub, "title"));
        Assert.Equal("布阵", Text(hub.btn1.transform, "Animation/highLight/Label"));
        Assert.Equal("天赐武器", Text(hub.btn5.transform, "Animation/gray/Label"));
        // Level 30 opens all but the special weapons (level 40).
        Assert.Equal(new[] { true, true, true, true, false }, new[] { hub.btn1, hub.btn2, hub.btn3, hub.btn4, hub.btn5 }.Select(b => b.activeSelf));
        Assert.True(hub.panel1.activeSelf);
        Assert.False(hub.panel5.activeSelf);
        // The formation tab opens first, and its badge is hidden while that tab is shown.
        Assert.False(hub.tip1.gameObject.activeSelf);
        // Every row can take exp (an exp card is held); 黄忠 and 张角 have their awakening stones;
        // 赵云 has the cards of an upgrade (the master has no upgrade button).
        Assert.Equal(new[] { "4", "2", "1" }, new[] { hub.tip2, hub.tip3, hub.tip4 }.Select(t => t.numTxt.text));
        Assert.True(hub.tip2.gameObject.activeSelf);
        // 赵云's weapon can take its first awakening with what the bag holds.
        Assert.Equal(1, Data.hero.gemTip);
        Assert.True(hub.tip5.gameObject.activeSelf);
        Assert.True(hub.shareTip.gameObject.activeSelf);

        Click(hub.btn2);
        Assert.True(hub.panel2.activeSelf);
        Assert.False(hub.panel1.activeSelf);
        // Opening a tab hides that tab's badge; the bag's foodTip stays at 0.
        Assert.False(hub.tip2.gameObject.activeSelf);
        Assert.Equal(0, Data.bag.foodTip);
        // One of the three team slots is free.
        Assert.Equal("1", hub.tip1.numTxt.text);
        Click(hub.btn1);
        Assert.True(hub.panel1.activeSelf);
        // Returning to the formation tab hides its badge again.
        Assert.False(hub.panel2.activeSelf || hub.tip1.gameObject.activeSelf);

        Click(hub.returnBtn);
        Assert.False(hub.gameObject.activeSelf);
        Assert.True(main.indexPanel.gameObject.activeSelf);
    }

    [Fact]
    public void FormationTabShowsTheTeamSlotsAndEveryHeroWithTheFirstSlotSelected()
    {
        OpenHeroes();
        main.showHerosPanel(0);
        // The formation page is the component on panel1 of the hub.
        NewFormationPanel formation = Object.FindObjectOfType<HerosPanel>().panel1.GetComponent<NewFormationPanel>();
        Assert.Equal("[FF9600]关羽[-]+1", Slot(formation, 1).heroNameTxt.text);
        // The first slot is selected when the page opens, and the info text shows that slot's hero
        // and cpi.
        Assert.True(Slot(formation, 1).select.activeSelf);
        Assert.False(Slot(formation, 2).select.activeSelf);
        Assert.Equal("[FF9600]关羽[-]", formation.selectNameTxt.text);
        Assert.Equal("5000", formation.selectCpiTxt.text);
        // The avatar sprite name is the hero's mod field.
        Assert.Equal("guanyu", Slot(formation, 1).Avatar.model.spriteName);
        Assert.Equal("Ring1", Slot(formation, 1).starBox.spriteName);
        Assert.Equal("空位", Slot(formation, 3).heroNameTxt.text);
        // The empty slot 3 shows a badge, while the locked slot 4 shows the lock image.
        Assert.True(Slot(formation, 3).tip.gameObject.activeSelf);
        Assert.Equal("10级开启", Slot(formation, 4).heroNameTxt.text);
        Assert.True(Slot(formation, 4).lockImg.activeSelf);
        HeroUpItem[] list = Rows<HeroUpItem>(formation.list);
        // The lower list holds every hero in reply order, team members included, with none marked
        // as selected.
        Assert.Equal(new[] { "关羽", "赵云", "黄忠", "张角" }, list.Select(r => r.info.name));
        Assert.DoesNotContain(list, r => r.select.activeSelf);
    }

    [Fact]
    public void SpecialWeaponShowsTheFirstTeamHerosWeaponAndAwakensAndLevelsIt()
    {
        OpenHeroes();
        // The weapon page opens by the menu key, which shows the weapon of the first team hero,
        // pid 1.
        main.indexPanel.showPanelByMenu("HerosPanel_GemPanel");
        HeroGemPanel gem = Object.FindObjectOfType<HeroGemPanel>();
        Transform down = gem.transform.Find("downBg/formationObj");
        // The cpi, the "+1" on the name and the level come from that hero's gem_cpi 800, gem_wake
        // 1 and gem_level 1.
        Assert.Equal("800", Text(down, "treasureSp/cpiTxt"));
        Assert.Equal("[FF0000]青龙偃月刀[-]+1", Text(down, "treasureSp/nameTxt"));
        Assert.Equal("Lv.1", Text(down, "treasureSp/levelTxt"));
        Assert.Equal("[00ff00]攻击+200 ↑[-]\n[00ff00]生命+1000 ↑[-]\n", Text(down, "awake/awakeUpTxt"));
        // The second awakening takes 4 spirits (5 held) and 2 jades (1 held).
        Assert.Equal("[00ff00]5/4[-]", down.Find("awake/aItemBox1").GetComponent<ItemBox>().countTxt.text);
        Assert.Equal("[ff0000]1/2[-]", down.Find("awake/aItemBox2").GetComponent<ItemBox>().countTxt.text);
        Assert.Equal("5% →[00ff00]10%↑[-]", Text(down, "levelUp/upTxt"));
        // Levelling needs 6 of an item of which 1 is held (red), and 30000 coins, covered by the
        // 125000 held (green).
        Assert.Equal("[ff0000]1/6[-]", down.Find("levelUp/lItemBox1").GetComponent<ItemBox>().countTxt.text);
        Assert.Equal("[00ff00]30000[-]", down.Find("levelUp/lItemBox2").GetComponent<ItemBox>().countTxt.text);
        // Weapon slot 4 is locked, and slot 2 shows a badge because 赵云's weapon can awaken.
        Assert.True(gem.transform.Find("bg/HeroGemItem4").GetComponent<HeroGemItem>().lockImg.activeSelf);
        Assert.True(gem.transform.Find("bg/HeroGemItem2").GetComponent<HeroGemItem>().tip.gameObject.activeSelf);

        Click(down.Find("awake/addBtn1").gameObject);
        MergyGuidePanel guide = Object.FindObjectOfType<MergyGuidePanel>();
        Assert.Equal(new[] { "神龙宝塔", "英雄觉醒" }, guide.list.grid.GetComponentsInChildren<UILabel>().Select(l => l.text));
        // The guide entry opens the hub on its third tab, so the weapon tab is opened again before
        // going on.
        Click(guide.list.grid.transform.Find("HerosPanel_StonePanel").gameObject);
        Assert.True(Object.FindObjectOfType<HerosPanel>().panel3.activeSelf);
        main.showHerosPanel(4);

        GameObject introduce = down.Find("treasureSp/introduceBtn").gameObject;
        // Holding the introduce button sets the tooltip to the weapon text with its current bonus.
        UIEventListener.Get(introduce).onPress(introduce, true);
        Assert.Equal("刀类天赐武器，加持后提升攻击与生命\n已加持属性：\n[00ff00]攻击+100 [-]\n[00ff00]生命+500 [-]", UITooltip.current);

        // the reply carries the spirits left after the 4 spent
        Reply("Gem_wake", Heros.Replace("\"gem_cpi\":800,\"gem_wake\":1", "\"gem_cpi\":950,\"gem_wake\":2").Replace("]}", "],\"bag\":{\"sp_awake_stone\":1}}"));
        Click(down.Find("awake/awakeBtn").gameObject);
        Assert.Equal(1, (int)Sent("Gem_wake")["heroid"]);
        // The reply is applied over frames, so the case waits for the name to show "+2" before
        // reading the rest.
        Assert.True(Engine.StepUntil(() => Text(down, "treasureSp/nameTxt") == "[FF0000]青龙偃月刀[-]+2"));
        Assert.Equal("950", Text(down, "treasureSp/cpiTxt"));
        // At gem_wake 2 the next awakening needs 6, and the reply's bag leaves 1.
        Assert.Equal("[ff0000]1/6[-]", down.Find("awake/aItemBox1").GetComponent<ItemBox>().countTxt.text);

        Reply("Gem_up", Heros.Replace("\"gem_level\":1", "\"gem_level\":2"));
        Click(down.Find("levelUp/upBtn").gameObject);
        // The level request carries heroid 1, and the reply with gem_level 2 turns the level text
        // to "Lv.2".
        Assert.Equal(1, (int)Sent("Gem_up")["heroid"]);
        Assert.True(Engine.StepUntil(() => Text(down, "treasureSp/levelTxt") == "Lv.2"));
    }

    // Class 1 wears the iron sword and helmet (set bonus 1), class 2 the armour; the black iron
    // sword lies in the bag.
    const string Equips = "\"equips\":["
        + "{\"id\":501,\"sysid\":\"equip_weapon_1\",\"level\":3,\"quality\":2,\"cpi\":500,\"major\":{\"atk\":50},\"minor\":{\"crit\":5}},"
        + "{\"id\":502,\"sysid\":\"equip_helmet_1\",\"level\":1,\"quality\":2,\"cpi\":200,\"major\":{\"def\":30},\"minor\":{\"hp\":100}},"
        + "{\"id\":503,\"sysid\":\"equip_weapon_2\",\"level\":0,\"quality\":4,\"cpi\":900,\"major\":{\"atk\":120},\"minor\":{\"atk\":20,\"hit\":8}},"
        + "{\"id\":504,\"sysid\":\"equip_armor_1\",\"level\":2,\"quality\":2,\"cpi\":300,\"major\":{\"def\":40,\"hp\":200}}]";

    /// <summary>
    /// Builds a team reply where class 1 wears the given weapon id with the helmet and bonus level,
    /// and class 2 wears only the armour; weapon 0 is how the take-off reply empties the weapon
    /// slot.
    /// </summary>
    static string Team(int bonus, int weapon)
    {
        return "{\"team\":{\"1\":{\"bonus\":" + bonus + ",\"equip\":{\"weapon\":" + weapon + ",\"helmet\":502}},\"2\":{\"bonus\":0,\"equip\":{\"armor\":504}}}," + Equips + "}";
    }

    /// <summary>Opens the equipment screen from the menu; the heroes and the team come as replies.</summary>
    EquipPanel OpenEquipment()
    {
        LoginToIndex();
        Reply("RoleTeam_getinfo", Team(1, 501));
        main.showEquipPanel();
        Sent("RoleTeam_getinfo");
        EquipPanel panel = Object.FindObjectOfType<EquipPanel>();
        // Waits until equipment data is loaded and slot 1 has been set up as the weapon slot.
        Assert.True(Engine.StepUntil(() => Data.equip.Init && panel.equip1.name == "weapon"), "the equipment never came");
        return panel;
    }

    [Fact]
    public void EquipmentScreenShowsAClasssStatsWornGearAndBadgesByTab()
    {
        EquipPanel panel = OpenEquipment();
        // Class 1 power adds the worn gear: sword 501 at 500 plus helmet 502 at 200 gives 700.
        Assert.Equal("700", panel.cpiTxt.text);
        // Stats add major and minor: hp 100 from the helmet, atk 50, def 30, no hit, crit 5.
        Assert.Equal(new[] { "100", "50", "30", "0", "5" }, new[] { panel.hpTxt, panel.atkTxt, panel.defTxt, panel.zhunTxt, panel.baoTxt }.Select(l => l.text));
        Assert.Equal("weaponCase", panel.equip1.GetComponent<UISprite>().spriteName);
        MergyEqipItem worn = panel.equip1.transform.Find("box").GetComponent<MergyEqipItem>();
        Assert.True(worn.gameObject.activeSelf);
        Assert.Equal("equip_weapon_1", worn.icon.spriteName);
        Assert.Equal("+3", worn.starTxt.text);
        // Slot 3 of class 1 has nothing worn, so its box is hidden.
        Assert.False(panel.equip3.transform.Find("box").gameObject.activeSelf);
        // The black iron sword would raise every class's weapon slot.
        Assert.False(panel.equipTip1.gameObject.activeSelf);
        Assert.True(panel.equipTip2.gameObject.activeSelf);
        // Only the weapon slot has a better item in the bag, so only it shows a number badge.
        Assert.True(panel.equip1.transform.Find("tipNum").gameObject.activeSelf);
        Assert.False(panel.equip2.transform.Find("tipNum").gameObject.activeSelf);
        Assert.False(panel.noHeroTip.activeSelf);
        Assert.Equal("经验加成：5%", panel.equipWelfareBonusTxt.text);

        // Class 3 wears nothing and has no team hero: power 0, the no-hero tip and a 0% bonus;
        // class 1's badge now shows.
        Click(panel.btn3);
        Assert.Equal("type3", panel.majorImg.spriteName);
        Assert.Equal("0", panel.cpiTxt.text);
        Assert.True(panel.noHeroTip.activeSelf);
        Assert.True(panel.equipTip1.gameObject.activeSelf);
        Assert.Equal("经验加成：0%", panel.equipWelfareBonusTxt.text);
        Click(panel.mergyBtn);
        Assert.Equal("装备合成", Object.FindObjectOfType<MergePanel>().title.text);

        // back closes the screen; opening it again asks again
        Click(panel.backBtn);
        Assert.False(panel.gameObject.activeSelf);
        main.showEquipPanel();
        Sent("RoleTeam_getinfo");
    }

    [Fact]
    public void EquipmentScreenOpenedFromTheMenuShowsTheTeamsHeroesOfTheClass()
    {
        EquipPanel panel = OpenEquipment();
        // The screen requests the heroes; only the class 1 team hero's avatar is listed.
        Sent("RoleHero_getHeros");
        Assert.False(panel.noHeroTip.activeSelf);
        Assert.Equal(new[] { "guanyu" }, Rows<BaseAvatar>(panel.avatarList).Select(a => a.model.spriteName));
    }

    [Fact]
    public void PuttingGearOnASlotSendsItAndTakingItOffSendsTheSlot()
    {
        EquipPanel panel = OpenEquipment();
        // Class 2 sees the sword that class 1 wears as worn, with nothing to press.
        Click(panel.btn2);
        Click(panel.equip1);
        // Class 2's slot list shows sword 501, worn by class 1, as worn with neither button.
        EquipScrollItem other = Rows<EquipScrollItem>(panel.selectPanel.scroll)[1];
        Assert.True(other.equipSign.activeSelf);
        Assert.False(other.equipBtn.activeSelf || other.downBtn.activeSelf);
        Click(panel.selectPanel.returnBtn);
        Click(panel.btn1);

        Click(panel.equip1);
        Assert.True(panel.selectPanel.gameObject.activeSelf);
        // Two weapons exist, 501 and 503; the unworn one comes first.
        Assert.Equal("共2件", panel.selectPanel.countTxt.text);
        EquipScrollItem[] rows = Rows<EquipScrollItem>(panel.selectPanel.scroll);
        Assert.Equal("[C800FF]玄铁剑[-] + 0", rows[0].itemName.text);
        // The gain is measured against the worn sword: 900 minus 500 gives +400.
        Assert.Equal("战力：900 [00FF00]+400[-]", rows[0].scoreTxt.text);
        // Same-named stats add up: atk 120 major plus 20 minor gives 140; the missing third stat
        // shows empty.
        Assert.Equal(new[] { "攻击+140", "命中+8", "" }, new[] { rows[0].propTxt1, rows[0].propTxt2, rows[0].propTxt3 }.Select(l => l.text));
        Assert.True(rows[0].equipBtn.activeSelf);
        Assert.False(rows[0].equipSign.activeSelf);
        Assert.True(rows[1].downBtn.activeSelf);
        Assert.True(rows[1].equipSign.activeSelf);
        Click(rows[0].box);
        Assert.Equal("[C800FF]玄铁剑[-] +0", Object.FindObjectOfType<EquipInfoPanel>().nameTxt.text);

        Reply("RoleTeam_takeon2", Team(1, 503));
        // Equipping sends the class number, the slot name and the item id.
        Click(rows[0].equipBtn);
        JsonData on = Sent("RoleTeam_takeon2");
        Assert.Equal(1, (int)on["type"]);
        Assert.Equal("weapon", (string)on["pos"]);
        Assert.Equal(503, (int)on["itemid"]);
        Assert.True(Engine.StepUntil(() => !panel.selectPanel.gameObject.activeSelf));
        // The reply wears 503 with the helmet: 900 plus 200 gives 1100.
        Assert.True(Engine.StepUntil(() => panel.cpiTxt.text == "1100"));
        Assert.Equal("equip_weapon_2", panel.equip1.transform.Find("box").GetComponent<MergyEqipItem>().icon.spriteName);

        Click(panel.equip1);
        Reply("RoleTeam_takeoff2", Team(1, 0));
        // Take-off sends only the class and the slot, with no item id.
        Click(Rows<EquipScrollItem>(panel.selectPanel.scroll)[0].downBtn);
        JsonData off = Sent("RoleTeam_takeoff2");
        Assert.Equal(1, (int)off["type"]);
        Assert.Equal("weapon", (string)off["pos"]);
        Assert.True(Engine.StepUntil(() => !panel.equip1.transform.Find("box").gameObject.activeSelf));
        // With only the helmet left, power drops to 200.
        Assert.True(Engine.StepUntil(() => panel.cpiTxt.text == "200"));
    }

    [Fact]
    public void SetBonusShowsTheClassAndAllClassesRatesAndPopsUpOnlyWhenAChangeRaisesIt()
    {
        EquipPanel panel = OpenEquipment();
        Assert.False(panel.selectPanel.gameObject.activeSelf || panel.equipWelfarePanel.gameObject.activeSelf || panel.equipAwardPanel.gameObject.activeSelf);
        Click(panel.equipWelfareBtn);
        // The bonus panel shows both the class rate and the all-classes rate.
        Assert.Equal("穿戴3件装备", panel.equipWelfarePanel.descTxt.text);
        Assert.Equal("本职业经验加成：5%", panel.equipWelfarePanel.rateTxt.text);
        Assert.Equal("全部职业经验加成：5%", panel.equipWelfarePanel.totalTxt.text);
        Click(panel.equipWelfarePanel.closeBtn);

        Reply("RoleTeam_takeon2", Team(2, 503));
        Click(panel.equip1);
        Click(Rows<EquipScrollItem>(panel.selectPanel.scroll)[0].equipBtn);
        // The reply raises class 1's bonus from 1 to 2, and a raise opens the award popup.
        Assert.True(Engine.StepUntil(() => panel.equipAwardPanel.gameObject.activeSelf), "no popup for the higher bonus");
        Assert.Equal("穿戴5件装备", panel.equipAwardPanel.descTxt.text);
        Assert.Equal("全部职业经验加成：10%", panel.equipAwardPanel.totalTxt.text);
        Click(panel.equipAwardPanel.closeBtn);

        Reply("RoleTeam_takeoff2", Team(1, 0));
        Click(panel.equip1);
        Click(Rows<EquipScrollItem>(panel.selectPanel.scroll)[0].downBtn);
        Sent("RoleTeam_takeoff2");
        // Lowering the bonus back to 1 updates the text but opens no popup.
        Assert.True(Engine.StepUntil(() => panel.equipWelfareBonusTxt.text == "经验加成：5%"));
        Assert.False(panel.equipAwardPanel.gameObject.activeSelf);
    }

    [Fact]
    public void SpecialWeaponHidesAwakeningAtTheMastersCapLevellingAtTheTopAndAllButTheTowerWithoutAWeapon()
    {
        // 关羽 (quality 5, capped at 3 awakenings) is at 3 and at the top level; 黄忠 is in slot 3.
        Reply("RoleHero_getHeros", Heros.Replace("\"gem_wake\":1,\"gem_level\":1", "\"gem_wake\":3,\"gem_level\":5").Replace("\"cpi\":3000}", "\"cpi\":3000,\"pos\":3}"));
        OpenHeroes();
        main.showHerosPanel(4);
        HeroGemPanel gem = Object.FindObjectOfType<HeroGemPanel>();
        Transform down = gem.transform.Find("downBg/formationObj");
        // At the cap the awakening controls hide and a capped text shows; at the top level,
        // levelling hides and levelSp shows.
        Assert.False(down.Find("awake").gameObject.activeSelf);
        Assert.Equal("已达加持上限", Text(down, "awakeSp/wakeTxt"));
        Assert.False(down.Find("levelUp").gameObject.activeSelf);
        Assert.True(down.Find("levelSp").gameObject.activeSelf);
        // A capped weapon shows no badge.
        Assert.False(gem.transform.Find("bg/HeroGemItem1").GetComponent<HeroGemItem>().tip.gameObject.activeSelf);

        HeroGemItem huang = gem.transform.Find("bg/HeroGemItem3").GetComponent<HeroGemItem>();
        Click(huang);
        Assert.True(huang.select.activeSelf);
        Assert.False(gem.transform.Find("bg/HeroGemItem1").GetComponent<HeroGemItem>().select.activeSelf);
        // 黄忠 has no weapon fields, so the lower part hides and only hasBtn shows.
        Assert.False(down.gameObject.activeSelf);
        Assert.True(gem.transform.Find("downBg/hasBtn").gameObject.activeSelf);
    }
    // ---- the guide ----

    [Fact]
    public void AtLevel15TheEquipmentGuidePointsAtTheSlotThenTheFirstRowsEquipButtonAndEndsOnBack()
    {
        // Level 15 starts the equipment guide when the equipment screen opens.
        Reply("Role_logins", Role.Replace("\"level\":30", "\"level\":15"));
        EquipPanel panel = OpenEquipment();
        GuideManager guide = main.gameGuide;
        Assert.True(guide.gameObject.activeSelf && guide.isGuide && guide.black.activeSelf && guide.arrow.activeSelf);
        Assert.Equal("英雄可以穿戴装备，点击武器栏位。", guide.msgBox.descTxt.text);

        // The guide's own copy of the slot button passes the press on to the screen, which opens
        // the select list.
        Click(guide.transform.Find("equip1"));
        Assert.True(panel.selectPanel.gameObject.activeSelf);
        Assert.Equal("选一件武器装备上，战力马上提升！", guide.msgBox.descTxt.text);
        Reply("RoleTeam_takeon2", Team(1, 503));
        Click(guide.transform.Find("equipBtn"));
        Assert.Equal(503, (int)Sent("RoleTeam_takeon2")["itemid"]);
        // After the take-on request the guide moves on to the back step.
        Assert.Equal("装备完成，点击返回主界面。", guide.msgBox.descTxt.text);
        Assert.True(guide.transform.Find("backBtn").gameObject.activeSelf && guide.arrow.activeSelf);

        Click(guide.transform.Find("backBtn"));
        Assert.False(panel.gameObject.activeSelf);
        // Back closes the screen and ends the guide.
        Assert.False(guide.gameObject.activeSelf || guide.isGuide);
    }

    /// <summary>
    /// Opens the heroes hub, where the running guide points at the tab, talks on that tab's page,
    /// then points at return, whose press closes the hub and ends the guide.
    /// </summary>
    void RunHubGuide(string tab, System.Func<HerosPanel, GameObject> page, params string[] steps)
    {
        // steps must hold at least three texts: the tab prompt, the page text and the return
        // prompt.
        GuideManager guide = main.gameGuide;
        main.showHerosPanel(0);
        HerosPanel hub = null;
        Assert.True(Engine.StepUntil(() => (hub = Object.FindObjectOfType<HerosPanel>()) != null));
        Assert.True(guide.gameObject.activeSelf && guide.arrow.activeSelf);
        Assert.Equal(steps[0], guide.msgBox.descTxt.text);

        Click(guide.transform.Find(tab));
        Assert.True(page(hub).activeSelf);
        Assert.Equal(steps[1], guide.msgBox.descTxt.text);
        // On the page step the arrow hides, and a tap on the backdrop moves on.
        Assert.False(guide.arrow.activeSelf);
        Click(guide.black);
        Assert.Equal(steps[2], guide.msgBox.descTxt.text);
        Click(guide.transform.Find("returnBtn"));
        Assert.False(hub.gameObject.activeSelf);
        Assert.False(guide.gameObject.activeSelf || guide.isGuide);
    }

    [Fact]
    public void AReplyThatRaisesTheLevelTo12AfterTheHubClosedStartsTheHubGuideWhichWaitsForTheHubAndEndsOnReturn()
    {
        // Level 11 is below the hub guide, so opening and closing the hub starts nothing.
        Reply("Role_logins", Role.Replace("\"level\":30", "\"level\":11"));
        LoginToIndex();
        main.showHerosPanel(0);
        HerosPanel closed = null;
        Assert.True(Engine.StepUntil(() => (closed = Object.FindObjectOfType<HerosPanel>()) != null));
        Click(closed.returnBtn);
        Assert.False(main.gameGuide.isGuide);
        // The heroes reply carries a role level of 12, which starts the guide.
        Reply("RoleHero_getHeros", Heros.Replace("]}", "],\"role\":{\"level\":12}}"));
        main.showHerosShowPanel();
        Assert.True(Engine.StepUntil(() => main.gameGuide.isGuide));
        // The guide is pending but stays hidden until the hub opens.
        Assert.False(main.gameGuide.gameObject.activeSelf);
        RunHubGuide("btn2", hub => hub.panel2, "点击这里，用经验卡提升英雄的等级。", "选中英雄，放入经验卡，英雄就会升级。", "升级完成，点击返回主界面。");
        // The role level from the heroes reply stays at 12.
        Assert.Equal(12, Data.role.level);
    }

    [Fact]
    public void AtLevel20TheAwakeningGuideWaitsForTheHubThenPointsAtItsTabAndEndsOnReturn()
    {
        Reply("Role_logins", Role.Replace("\"level\":30", "\"level\":20"));
        LoginToIndex();
        // At level 20 the guide is pending right after login, hidden until the hub opens.
        Assert.True(main.gameGuide.isGuide);
        Assert.False(main.gameGuide.gameObject.activeSelf);
        RunHubGuide("btn3", hub => hub.panel3, "点击这里，让英雄觉醒。", "消耗觉醒材料就能觉醒，觉醒后属性大幅提升。", "点击返回主界面。");
    }
}
