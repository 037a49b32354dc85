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

    const string Role = "{\"version\":1,\"client\":0,\"server_id\":\"1\",\"client_url\":\"\",\"role\":{\"uid\":\"10001\",\"role_name\":\"玩家一号\",\"mod\":\"1001\",\"icon\":3,"
        + "\"level\":30,\"fight_max\":3,\"cpi\":12700,\"share2\":1,\"server_name\":\"一区\",\"server_day\":30,\"server_time\":1765700000,\"reg_time\":1760000000,\"coin\":125000},"
        + "\"bag\":{\"hero_card_3002\":20,\"exp_hero_card_2\":1,\"sp_awake_stone\":5,\"sp_awake_jade\":1,\"sp_material_1\":1,\"enchant_stone\":7}}";

    public HeroTests()
    {
        Reply("Role_logins", Role);
        Reply("RoleHero_getHeros", Heros);
    }

    /// <summary>Logs in and loads the heroes through the heroes screen.</summary>
    HerosShowPanel OpenHeroes()
    {
        LoginToIndex();
        main.showHerosShowPanel();
        Assert.True(Engine.StepUntil(() => Data.hero.Init), "the heroes never came");
        Engine.Step();
        return Object.FindObjectOfType<HerosShowPanel>();
    }

    static T[] Rows<T>(DynamicScrollView list) where T : Component
    {
        return list.grid.GetComponentsInChildren<T>();
    }

    [Fact]
    public void TheHeroesScreenLoadsTheHeroesAndShowsTheOpenList()
    {
        HerosShowPanel panel = OpenHeroes();
        Assert.Equal(4, Data.hero.heroList.Count);
        Assert.Equal(2, Data.hero.fightList.Count);
        Assert.Equal("关羽", Data.hero.master.name);
        Assert.Equal(1, Data.hero.bestHero.pid);
        Assert.Equal(new[] { "[FF9600]关羽[-]", "[FF9600]赵云[-]", "[C800FF]黄忠[-]", "[00A2FF]张角[-]" }, Rows<HerolistItem>(panel.awakelist.scroll).Select(r => r.nameTxt.text));
    }

    static void NoExceptions()
    {
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("Exception") || l.StartsWith("Error"));
    }

    [Fact]
    public void DevelopmentRowsShowEachHeroAndEnableWhatTheBagAllows()
    {
        HerosShowPanel panel = OpenHeroes();
        HerolistItem[] rows = Rows<HerolistItem>(panel.awakelist.scroll);
        Assert.Equal("战力 5000", rows[0].fightTxt.text);
        Assert.Equal("+1", rows[0].jinhuaTxt.text);
        Assert.True(rows[0].online.activeSelf);
        Assert.False(rows[2].online.activeSelf);
        // The master shows the disabled self button in place of upgrade.
        Assert.True(rows[0].selfBtn.gameObject.activeSelf);
        Assert.False(rows[0].upBtn.gameObject.activeSelf);
        // 20 cards of 赵云 cover quality 5's first upgrade (5); 黄忠 has none.
        Assert.True(rows[1].upBtn.isEnabled);
        Assert.False(rows[2].upBtn.isEnabled);
        Assert.True(rows[2].expBtn.isEnabled);
        NoExceptions();
    }

    static HeroUpItem Slot(Component panel, int pos)
    {
        return panel.transform.Find("grid/HeroUpItem" + pos).GetComponent<HeroUpItem>();
    }

    [Fact]
    public void OldFormationTakesAHeadIntoASlotAndGivesItBackFromALockedSlotOrDismissal()
    {
        HerosShowPanel panel = OpenHeroes();
        panel.awakelist.gameObject.SetActive(false);
        panel.gameObject.SetActive(false);
        main.showHerosShowPanel();
        FormationPanel formation = panel.formation;
        Assert.True(Engine.StepUntil(() => Rows<HeroHeadItem>(formation.list).Length == 2), "the heads never showed");
        Assert.Equal("[FF9600]关羽[-]+1", Slot(formation, 1).heroNameTxt.text);
        Assert.Equal("空位", Slot(formation, 3).heroNameTxt.text);
        Assert.Equal("10级开启", Slot(formation, 4).heroNameTxt.text);

        Rows<HeroHeadItem>(formation.list)[0].drag.Drop(Slot(formation, 3).con);
        JsonData sent = Sent("RoleTeam_sethero");
        Assert.Equal(3, (int)sent["pos"]);
        Assert.Equal(3, (int)sent["pid"]);
        Assert.Equal("[C800FF]黄忠[-]", Slot(formation, 3).heroNameTxt.text);
        Assert.Equal(new[] { "[00A2FF]张角[-]" }, Rows<HeroHeadItem>(formation.list).Select(h => h.nameTxt.text));

        Rows<HeroHeadItem>(formation.list)[0].drag.Drop(Slot(formation, 4).con);
        Assert.Equal(4, Rows<HeroHeadItem>(formation.list)[0].info.pid);
        Assert.True(Slot(formation, 4).isLock);

        Rows<HeroHeadItem>(formation.list)[0].drag.Drop(formation.transform.Find("fireOut").gameObject);
        Assert.True(formation.firePanel.gameObject.activeSelf);
        Assert.Equal("解雇[00A2FF]张角[-]？", formation.firePanel.nameTxt.text);
        Assert.Single(Rows<HeroHeadItem>(formation.list));
        Assert.Single(server.Received.Where(r => r.Key == "RoleTeam_sethero"));
        NoExceptions();
    }

    static string[] Catalogue(HeroShowListPanel panel)
    {
        return Rows<HeroListHeadItem>(panel.heroList).Select(h => h.info.name).ToArray();
    }

    [Fact]
    public void CatalogueListsReleasedHeroesStrongestFirstAndFiltersAndSortsByTheDropdowns()
    {
        LoginToIndex();
        main.showHeroShowListPanel();
        HeroShowListPanel panel = Object.FindObjectOfType<HeroShowListPanel>();
        // 吕布 and 暗影刺客 come on days 60 and 45; the server is on day 30.
        Assert.Equal(new[] { "关羽", "赵云", "烈焰剑士", "貂蝉", "黄忠", "冰霜法师", "张角", "孙尚香" }, Catalogue(panel));
        Transform popup = panel.popupList.transform;
        Assert.Equal("最强", popup.Find("newType/typeName").GetComponent<UILabel>().text);
        HeroListHeadItem first = Rows<HeroListHeadItem>(panel.heroList)[0];
        Assert.Equal("type1", first.major.spriteName);
        Assert.True(first.kingSign.activeSelf);
        Assert.False(first.newSign.activeSelf);

        Click(popup.Find("newType/selectBtn2").gameObject);
        Click(popup.Find("newType/Grid/selectListBtn1000").gameObject);
        Assert.Equal(new[] { "赵云", "貂蝉", "冰霜法师", "关羽", "烈焰剑士", "黄忠", "张角", "孙尚香" }, Catalogue(panel));
        Assert.False(popup.Find("newType/Grid").gameObject.activeSelf);

        Click(popup.Find("qualityType/selectBtn2").gameObject);
        Click(popup.Find("qualityType/Grid/selectListBtn103").gameObject);
        Assert.Equal(new[] { "貂蝉", "黄忠" }, Catalogue(panel));
        Click(popup.Find("majorType/selectBtn2").gameObject);
        Click(popup.Find("majorType/Grid/selectListBtn13").gameObject);
        Assert.Equal(new[] { "黄忠" }, Catalogue(panel));
        Click(popup.Find("kindType/selectBtn2").gameObject);
        Click(popup.Find("kindType/Grid/selectListBtn10003").gameObject);
        Assert.Empty(Catalogue(panel));

        Click(popup.Find("qualityType/selectBtn2").gameObject);
        Click(popup.Find("qualityType/Grid/selectListBtn101").gameObject);
        Click(popup.Find("majorType/selectBtn2").gameObject);
        Click(popup.Find("majorType/Grid/selectListBtn10").gameObject);
        Click(popup.Find("kindType/selectBtn2").gameObject);
        Click(popup.Find("kindType/Grid/selectListBtn10000").gameObject);
        Assert.Equal(new[] { "关羽" }, Catalogue(panel));
        NoExceptions();
    }

    static string Text(Component panel, string path)
    {
        return panel.transform.Find(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void ShareCardShowsTheAccountTheMastersTypeTheBestHeroAndTheFormation()
    {
        OpenHeroes();
        main.showHeroSharePanel();
        HeroSharePanel card = Object.FindObjectOfType<HeroSharePanel>();
        System.DateTime reg = System.DateTimeOffset.FromUnixTimeSeconds(1760000000).LocalDateTime;
        Assert.Equal(reg.Year + "年" + reg.Month + "月" + reg.Day + "日", Text(card, "timeTxt"));
        Assert.Equal("一区", Text(card, "channelTxt"));
        Assert.Equal("玩家一号", Text(card, "nameTxt"));
        Assert.Equal("刀兵", Text(card, "majorTxt"));
        Assert.Equal("12700", Text(card, "cpiTxt"));
        Assert.Equal("[FF9600]关羽[-]", Text(card, "bestModel/heroNameTxt"));
        Assert.Equal("5000", Text(card, "bestModel/heroCpiTxt"));
        Assert.Equal("[FF9600]赵云[-]", Text(card, "items-/FormationItem2/heroNameTxt"));
        Assert.Equal("class5", card.transform.Find("items-/FormationItem2/classSign").GetComponent<UISprite>().spriteName);
        Assert.Equal("虚位以待", Text(card, "items-/FormationItem3/heroNameTxt"));
        Assert.True(card.transform.Find("items-/FormationItem3/noneSign").gameObject.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void SkillSuccessPopupShowsTheNewLevelAndClosesOnATap()
    {
        LoginToIndex();
        main.showHeroSkillSuccessPanel(3);
        HeroSkillSuccessPanel popup = Object.FindObjectOfType<HeroSkillSuccessPanel>();
        SeeText("技能等级提升至3级");
        Assert.Equal("3s", popup.numSign.spriteName);
        Assert.True(popup.winStar.gameObject.activeSelf);
        Click(popup.black);
        Assert.False(popup.gameObject.activeSelf);
        NoExceptions();
    }

    static void AddRune(int id, string sysid, int enchant, int upgrade, int heroid)
    {
        DataManager.Instance.worldwarrune.runeList.Add(new WorldWarRuneData.RuneInfo { id = id, sysid = sysid, enchant = enchant, upgrade = upgrade, heroid = heroid });
    }

    /// <summary>Two fire runes and a water rune lie in the bag; 关羽 wears a gold rune.</summary>
    void AddRunes()
    {
        AddRune(11, "rune_101", 1, 0, 0);
        AddRune(12, "rune_101", 0, 2, 0);
        AddRune(13, "rune_102", 4, 5, 1);
        AddRune(14, "rune_201", 0, 1, 0);
    }

    static LoopScrollView DecList()
    {
        return Object.FindObjectOfType<RuneDecPanel>().list;
    }

    [Fact]
    public void RuneBreakdownPreviewsThePickedRunesStonesAndBreaksThemDownOnConfirm()
    {
        LoginToIndex();
        AddRunes();
        Reply("WorldWar_resolveRes", "{\"res\":\"enchant_stone:6\"}");
        Reply("WorldWar_resolveRune", "{\"id\":14}");
        main.showRunePanel(1);
        RuneDecPanel panel = Object.FindObjectOfType<RuneDecPanel>();
        Engine.Step();
        RuneDecItem[] cells = Rows<RuneDecItem>(panel.list);
        Assert.Equal(new[] { 11, 12, 14 }, cells.Select(c => c._info.id));
        Assert.Equal("[00A2FF]火之符文[-]", cells[0].runeNameTxt.text);
        Assert.Equal("1/3", cells[0].runeFumoValue.text);
        Assert.Equal("+2", cells[1].runeUpValue.text);
        Assert.Equal("7", panel.topLeftTxt.text);

        Click(cells[0]);
        Assert.Equal("11", (string)Sent("WorldWar_resolveRes")["id"]);
        Assert.True(Engine.StepUntil(() => panel.enchant_stoneTxt.text == "6"));
        Click(cells[2]);
        Wait();
        Click(cells[0]);
        Wait();
        Assert.Equal("14", (string)Sent("WorldWar_resolveRes")["id"]);
        Assert.False(cells[0].yellowBox.activeSelf);
        Assert.True(cells[2]._info.decSelect);

        Click(panel.btnDec);
        Dialog dialog = Object.FindObjectOfType<Dialog>();
        Assert.Equal("确定分解选中的1个符文？可获得附魔石×6", dialog.descTxt.text);
        Click(dialog.okBtn);
        Assert.Equal("14", (string)Sent("WorldWar_resolveRune")["id"]);
        Assert.True(Engine.StepUntil(() => panel.enchant_stoneTxt.text == "0"));
        NoExceptions();
    }

    [Fact]
    public void ConfirmingABreakdownWithNoRunePickedBreaksNothing()
    {
        LoginToIndex();
        AddRunes();
        main.showRunePanel(1);
        RuneDecPanel panel = Object.FindObjectOfType<RuneDecPanel>();
        Engine.Step();
        Click(panel.btnDec);
        Dialog dialog = Object.FindObjectOfType<Dialog>();
        Assert.Equal("确定分解选中的0个符文？可获得附魔石×0", dialog.descTxt.text);
        Click(dialog.okBtn);
        Sent("WorldWar_resolveRune");
        Wait();
        Assert.Equal(4, Data.worldwarrune.runeList.Count);
        Assert.Equal(3, Rows<RuneDecItem>(panel.list).Length);
    }

    [Fact]
    public void RuneUpgradeRowsShowLevelBonusesAndOwnedAgainstNeededRunes()
    {
        OpenHeroes();
        AddRunes();
        main.showRunePanel(0);
        RuneDevPanel panel = Object.FindObjectOfType<RuneDevPanel>();
        // In the prefab the hero's name sits in a box of its own, which a row hides when no hero
        // wears its rune.
        panel.itemObject.runeHeroNameTxt.transform.SetParent(panel.itemObject.transform.Find("heroBox"), false);
        Click(Object.FindObjectOfType<RunePanel>().devBtn);
        Engine.Step();
        RuneDevItem[] rows = Rows<RuneDevItem>(panel.list);
        Assert.Equal(4, rows.Length);
        Assert.Equal("无", rows[0].currentEffTxt.text);
        Assert.Equal("全属性+2%", rows[0].nextEffTxt.text);
        Assert.Equal("进化 0 → 1", rows[0].devTxt.text);
        Assert.Equal("1/[64FF45]1[-]", rows[0].constTxt.text);
        Assert.Equal("全属性+4%", rows[1].currentEffTxt.text);
        Assert.Equal("全属性+6%", rows[1].nextEffTxt.text);
        Assert.Equal("2/[FF0000]1[-]", rows[1].constTxt.text);
        Assert.False(rows[2].btnOpt.activeSelf);
        Assert.Equal("已进化至满级", rows[2].MaxLevelTxt.text);
        Assert.Equal("进化 5 → Max", rows[2].devTxt.text);
        Assert.Equal("[FF9600]关羽[-]装备中", rows[2].runeHeroNameTxt.text);
        Assert.False(rows[0].runeHeroNameTxt.transform.parent.gameObject.activeSelf);

        Click(rows[1]);
        Assert.True(panel.runeMsgPanel.gameObject.activeSelf);
        Assert.Equal("[00A2FF]火之符文[-]  +2", panel.runeMsgPanel.nameTxt.text);
        Click(rows[1].btnOpt);
        Assert.Equal("需要同名符文2个，可用1个", panel.runeDevSelPanel.needTxt.text);
        NoExceptions();
    }
}
