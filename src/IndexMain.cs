using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Index stage's controller (the panels reach it as main): it opens and closes each screen
/// after login, loading a screen's panel the first time it is shown.
/// </summary>
public class IndexMain : BaseMonoBehaviour
{
    public IndexPanel indexPanel;

    void Awake()
    {
        main = this;
    }

    /// <summary>
    /// The stage opens on the main menu under the top resource bar, and the guide that the role's
    /// level triggers starts, now and at each new level.
    /// </summary>
    new public void Start()
    {
        showIndexPanel();
        Data.role.bind("level", onLevel, true);
    }

    private void onLevel(object level)
    {
        gameGuide.checkShow("level" + level);
    }

    void OnDestroy()
    {
        Data.role.unbind("level", onLevel);
        if (main == this)
        {
            main = null;
        }
    }

    /// <summary>
    /// The main menu under the top bar; the screens whose back button comes here close, so that
    /// they ask again when next opened.
    /// </summary>
    public void showIndexPanel()
    {
        foreach (Component screen in new Component[] { herosShowPanel, equipPanel, worldPanel, firstDayPanel, fortuneCatPanel,
            mealPanel, inputKeyPanel, actRedPanel, actHeroLimitPanel, rechargePanel })
        {
            hidePanel(screen);
        }
        indexPanel.gameObject.SetActive(true);
        showTopPanel();
    }

    /// <summary>
    /// Whether what a screen needs has come; when not, asks for it with cmd and shows the screen
    /// once read comes back with it.
    /// </summary>
    private bool fetched(bool known, string cmd, System.Action<LitJson.JsonData> read, System.Action show)
    {
        if (!known)
        {
            Socket.Send(cmd, null, msg =>
            {
                read(msg);
                show();
            });
        }
        return known;
    }

    /// <summary>
    /// Whether the heroes have come; when not, fetches them and then runs show.
    /// </summary>
    public bool herosLoaded(System.Action show)
    {
        return fetched(Data.hero.Init, CMD.RoleHero_getHeros, onHeros, show);
    }

    /// <summary>
    /// Loads the panel from panles/{name} the first time, then switches it on, unless its own
    /// show does that.
    /// </summary>
    private T loadPanel<T>(ref T panel, string name, bool switchOn = true) where T : Component
    {
        if (panel == null)
        {
            panel = ToolKit.loadPrefab<T>("panles/" + name, transform, name);
        }
        if (switchOn)
        {
            panel.gameObject.SetActive(true);
        }
        return panel;
    }

    private void hidePanel(Component panel)
    {
        if (panel != null)
        {
            panel.gameObject.SetActive(false);
        }
    }

    #region 活动

    private ActFestivalPanel actFestivalPanel;
    private ActGoldPanel actGoldPanel;
    private MagicGirlPanel magicGirlPanel;
    private FortuneCatPanel fortuneCatPanel;
    private MealPanel mealPanel;
    private FirstDayPanel firstDayPanel;
    private InputKeyPanel inputKeyPanel;
    private ActRedPanel actRedPanel;
    private ActHeroLimitPanel actHeroLimitPanel;
    private RechargePanel rechargePanel;
    private AwardGivePanel _awardGivePanel;
    private DiamondMovie _diamond;
    private CommonResPanel topPanel;

    public void showActFestivalPanel()
    {
        indexPanel.gameObject.SetActive(false);
        loadPanel(ref actFestivalPanel, "ActFestivalPanel");
    }

    public void hideActFestivalPanel()
    {
        hidePanel(actFestivalPanel);
    }

    public void showActGoldPanel()
    {
        indexPanel.gameObject.SetActive(false);
        loadPanel(ref actGoldPanel, "ActGoldPanel");
    }

    public void hideActGoldPanel()
    {
        hidePanel(actGoldPanel);
    }

    public void showMagicGirlPanel()
    {
        indexPanel.gameObject.SetActive(false);
        loadPanel(ref magicGirlPanel, "MagicGirlPanel");
    }

    public void hideMagicGirlPanel()
    {
        hidePanel(magicGirlPanel);
    }

    public void showFortuneCatPanel()
    {
        loadPanel(ref fortuneCatPanel, "FortuneCatPanel");
    }

    public void showMealPanel()
    {
        loadPanel(ref mealPanel, "MealPanel");
    }

    public void showFirstDayPanel()
    {
        loadPanel(ref firstDayPanel, "FirstDayPanel");
    }

    public void showInputKeyPanel()
    {
        loadPanel(ref inputKeyPanel, "InputKeyPanel").show();
        Socket.Send(CMD.ActGift_getinfo);
    }

    public void showActRedPanel()
    {
        loadPanel(ref actRedPanel, "ActRedPanel");
    }

    public void showActHeroLimitPanel()
    {
        loadPanel(ref actHeroLimitPanel, "ActHeroLimitPanel");
    }

    public void showRechargePanel()
    {
        loadPanel(ref rechargePanel, "RechargePanel").show();
    }

    public void showTopPanel()
    {
        loadPanel(ref topPanel, "CommonResPanel");
    }

    //顶部资源条
    public CommonResPanel TopPanel
    {
        get { return topPanel != null ? topPanel : loadPanel(ref topPanel, "CommonResPanel"); }
    }

    public AwardGivePanel awardGivePanel
    {
        get { return loadPanel(ref _awardGivePanel, "AwardGivePanel"); }
    }

    public DiamondMovie diamond
    {
        get { return loadPanel(ref _diamond, "DiamondMovie"); }
    }

    //网络状态与电量
    public UISprite netState
    {
        get { return transform.Find("netState").GetComponent<UISprite>(); }
    }

    public UISprite powerLine
    {
        get { return transform.Find("powerLine").GetComponent<UISprite>(); }
    }

    #endregion

    #region 英雄

    private HerosPanel herosPanel;
    private EquipPanel equipPanel;
    private MergePanel mergePanel;
    private HerosShowPanel herosShowPanel;
    private HeroShowListPanel heroShowListPanel;
    private HeroSharePanel heroSharePanel;
    private HeroSkillSuccessPanel heroSkillSuccessPanel;
    private RunePanel runePanel;
    private CardPanel cardPanel;
    private EquipInfoPanel equipInfoPanel;
    private MergyGuidePanel mergyGuidePanel;

    /// <summary>
    /// The heroes hub on a tab: 0 formation, 1 exp, 2 awakening stones, 3 evolution, 4 special
    /// weapons. The heroes are fetched first when none have come yet.
    /// </summary>
    public void showHerosPanel(int tab)
    {
        if (!herosLoaded(() => showHerosPanel(tab)))
        {
            return;
        }
        if (herosPanel == null)
        {
            loadPanel(ref herosPanel, "HerosPanel");
            // The special weapon's replies carry the heroes as they are now, read before the gem
            // tab looks its hero up again.
            Socket.addCallBack(CMD.Gem_wake, onHeros);
            Socket.addCallBack(CMD.Gem_up, onHeros);
            //页签上的面板：布阵和天赐武器
            herosPanel.panel1.GetComponent<NewFormationPanel>();
            herosPanel.panel5.GetComponent<HeroGemPanel>();
        }
        loadPanel(ref herosPanel, "HerosPanel").show(tab);
        if (tab == 0)
        {
            herosPanel.panel1.GetComponent<NewFormationPanel>().show();
        }
    }

    private void onHeros(LitJson.JsonData msg)
    {
        Data.hero.initData(msg["data"]);
        Data.hero.init();
    }

    public void hideHerosPanel()
    {
        hidePanel(herosPanel);
    }

    public void showEquipPanel()
    {
        if (herosLoaded(showEquipPanel))
        {
            loadPanel(ref equipPanel, "EquipPanel");
        }
    }

    public void showMergePanel1()
    {
        loadPanel(ref mergePanel, "MergePanel").show(1);
    }

    public void showHerosShowPanel()
    {
        loadPanel(ref herosShowPanel, "HerosShowPanel");
    }

    public void showHeroShowListPanel()
    {
        loadPanel(ref heroShowListPanel, "HeroShowListPanel");
    }

    public void showHeroSharePanel()
    {
        if (herosLoaded(showHeroSharePanel))
        {
            loadPanel(ref heroSharePanel, "HeroSharePanel").initData();
        }
    }

    public void showHeroSkillSuccessPanel(int skillLevel)
    {
        loadPanel(ref heroSkillSuccessPanel, "HeroSkillSuccessPanel").show(skillLevel);
    }

    /// <summary>
    /// The rune screen on a tab: 0 the upgrade list, 1 the breakdown.
    /// </summary>
    public void showRunePanel(int tab)
    {
        // The runes are asked for each time the screen opens, after the heroes who wear them.
        if (herosLoaded(() => showRunePanel(tab)))
        {
            fetched(false, CMD.WorldWar_getRuneList, msg => Data.worldwarrune.initRuneList(msg["data"]), () => loadPanel(ref runePanel, "RunePanel").show(tab));
        }
    }

    public void showCardPanel(HeroInfo info)
    {
        loadPanel(ref cardPanel, "CardPanel").show(info);
    }

    public void showCardPanel(hero_info info)
    {
        loadPanel(ref cardPanel, "CardPanel").show(info);
    }

    public void showEquipInfoPanel(ItemInfo info)
    {
        loadPanel(ref equipInfoPanel, "EquipInfoPanel").show(info);
    }

    public void showMergyGuidePanel(string guide)
    {
        loadPanel(ref mergyGuidePanel, "MergyGuidePanel").show(guide);
    }

    /// <summary>
    /// Counts the team's heroes whose special weapon the bag can awaken or level, for the gem
    /// tab's badge.
    /// </summary>
    public void checkGemTip()
    {
        int count = 0;
        foreach (HeroInfo info in Data.hero.fightList.Values)
        {
            if (Data.hero.checkGem(info))
            {
                count++;
            }
        }
        Data.hero.gemTip = count;
    }

    #endregion

    #region 世界战地图

    private WorldWarPanel worldWarPanel;

    public WorldWarPanel _worldWarPanel
    {
        get { return worldWarPanel; }
    }

    /// <summary>
    /// The world-war screen; its troops need the heroes, asked for as it opens when none have come
    /// yet.
    /// </summary>
    public void showWorldWarPanel()
    {
        herosLoaded(delegate { });
        loadPanel(ref worldWarPanel, "WorldWarPanel").show();
    }

    public void showWorldWarPos(int x, int y)
    {
        herosLoaded(delegate { });
        loadPanel(ref worldWarPanel, "WorldWarPanel").showPos(x, y);
    }

    private Wow3ChatPanel wow3ChatPanel;
    private Wow3BattlePanel wow3BattlePanel;

    public void showWow3ChatPanel(Wow3MainUpPanel upPanel, string text)
    {
        loadPanel(ref wow3ChatPanel, "Wow3ChatPanel").show(upPanel, text);
    }

    public void showWow3BattlePanel(WorldWarData.TileInfo info, wow_personal_building_info resInfo, int type)
    {
        loadPanel(ref wow3BattlePanel, "Wow3BattlePanel").show(info, resInfo, type);
    }

    #endregion

    #region 世界战社交

    private Wow3EmailWritePanel wow3EmailWritePanel;

    public void showWow3EmailWritePanel(string name, string uid)
    {
        loadPanel(ref wow3EmailWritePanel, "Wow3EmailWritePanel").showServerInfo(name, uid, 1);
    }

    private Wow3EmailContactsPanel wow3EmailContactsPanel;

    /// <summary>
    /// The mail panel with the contact list over it: a tapped contact becomes the addressee.
    /// </summary>
    public void showWow3EmailContactsPanel()
    {
        Wow3EmailWritePanel writePanel = loadPanel(ref wow3EmailWritePanel, "Wow3EmailWritePanel");
        loadPanel(ref wow3EmailContactsPanel, "Wow3EmailContactsPanel").show(Data.worldWar.contactList, writePanel);
    }

    private PlayerInfoPanel playerInfoPanel;

    public void showPlayerInfoPanel(string uid)
    {
        loadPanel(ref playerInfoPanel, "PlayerInfoPanel").show(uid);
    }

    private WorldWarMarriagePanel worldWarMarriagePanel;

    /// <summary>
    /// The marriage board asks for its list when it opens and shows the reply.
    /// </summary>
    public void showWorldWarMarriagePanel()
    {
        loadPanel(ref worldWarMarriagePanel, "WorldWarMarriagePanel");
    }

    private WorldWarDiplomacyPanel worldWarDiplomacyPanel;

    /// <summary>
    /// type 1 the member list, 2 diplomacy.
    /// </summary>
    public void showWorldWarDiplomacyPanel(int type)
    {
        loadPanel(ref worldWarDiplomacyPanel, "WorldWarDiplomacyPanel").show(type);
    }

    private WorldWarRankPanel worldWarRankPanel;

    /// <summary>
    /// type 1 to 4: the ranking tab.
    /// </summary>
    public void showWorldWarRankPanel(int type)
    {
        loadPanel(ref worldWarRankPanel, "WorldWarRankPanel").show(type);
    }

    private WorldWarGenPanel worldWarGenPanel;
    private WorldWarDetailsPanel worldWarDetailsPanel;
    private WorldWarDetresourcesPanel worldWarDetresourcesPanel;
    private WorldWarDetdefendPanel worldWarDetdefendPanel;
    private WorldWarDetdselfPanel worldWarDetdselfPanel;
    private WorldWarDetenemyPanel worldWarDetenemyPanel;
    private WorldWarDetprivatePanel worldWarDetprivatePanel;
    private WorldWarWritePanel worldWarWritePanel;

    public void showWorldWarGenPanel()
    {
        loadPanel(ref worldWarGenPanel, "WorldWarGenPanel");
    }

    public void showWorldWarDetailsPanel()
    {
        loadPanel(ref worldWarDetailsPanel, "WorldWarDetailsPanel");
    }

    public void showWorldWarDetresourcesPanel()
    {
        loadPanel(ref worldWarDetresourcesPanel, "WorldWarDetresourcesPanel");
    }

    public void showWorldWarDetdefendPanel()
    {
        loadPanel(ref worldWarDetdefendPanel, "WorldWarDetdefendPanel");
    }

    public void showWorldWarDetdselfPanel()
    {
        loadPanel(ref worldWarDetdselfPanel, "WorldWarDetdselfPanel");
    }

    public void showWorldWarDetenemyPanel()
    {
        loadPanel(ref worldWarDetenemyPanel, "WorldWarDetenemyPanel");
    }

    public void showWorldWarDetprivatePanel()
    {
        loadPanel(ref worldWarDetprivatePanel, "WorldWarDetprivatePanel");
    }

    public void showWorldWarWritePanel()
    {
        loadPanel(ref worldWarWritePanel, "WorldWarWritePanel");
    }

    private WorldWarDeclarationPanel worldWarDeclarationPanel;
    private WorldWarCollectresPanel worldWarCollectresPanel;
    private WorldWarMilitaryPanel worldWarMilitaryPanel;
    private WorldWarRecallPanel worldWarRecallPanel;
    private WorldWarSpyPanel worldWarSpyPanel;
    private WorldWarTroopPanel worldWarTroopPanel;

    public void showWorldWarDeclarationPanel()
    {
        loadPanel(ref worldWarDeclarationPanel, "WorldWarDeclarationPanel");
    }

    public void showWorldWarCollectresPanel()
    {
        loadPanel(ref worldWarCollectresPanel, "WorldWarCollectresPanel");
    }

    public void showWorldWarMilitaryPanel()
    {
        loadPanel(ref worldWarMilitaryPanel, "WorldWarMilitaryPanel");
    }

    public void showWorldWarRecallPanel()
    {
        loadPanel(ref worldWarRecallPanel, "WorldWarRecallPanel");
    }

    public void showWorldWarSpyPanel()
    {
        loadPanel(ref worldWarSpyPanel, "WorldWarSpyPanel");
    }

    public void showWorldWarTroopPanel()
    {
        loadPanel(ref worldWarTroopPanel, "WorldWarTroopPanel");
    }

    #endregion

    #region 王城

    private Wow3MainPanel wow3MainPanel;
    private Wow3InformationPanel wow3InformationPanel;
    private Wow3UnionApplyPanel wow3UnionApplyPanel;
    private Wow3UnionPanel wow3UnionPanel;
    private Wow3WorkshopPanel workShopPanel;
    private Wow3TargetPanel wow3TargetPanel;
    private Wow3RankingPanel wow3RankingPanel;
    private Wow3ReportPanel wow3ReportPanel;
    private Wow3FortressUpPanel wow3FortressUpPanel;

    public void showWow3MainPanel()
    {
        loadWow3MainPanel().show();
    }

    private Wow3MainPanel loadWow3MainPanel()
    {
        return loadPanel(ref wow3MainPanel, "Wow3MainPanel");
    }

    public void hideWow3MainPanel()
    {
        hidePanel(wow3MainPanel);
    }

    /// <summary>
    /// Opens the science screen on a tab (1 to 3) with the frame on the tile of a science.
    /// </summary>
    public void skip2Wow3SciencePanel(int tab, int id)
    {
        // Opened anew, so that the science screen asks for the tree and then jumps.
        hideWow3MainPanel();
        Wow3SciencePanel science = loadWow3MainPanel().sciencePanel;
        science.skipId = id;
        (tab == 1 ? science.tabBtn1 : tab == 2 ? science.tabBtn2 : science.tabBtn3).value = true;
        wow3MainPanel.show();
    }

    public void showWow3InformationPanel(string uid, int type)
    {
        loadPanel(ref wow3InformationPanel, "Wow3InformationPanel").show(uid, type);
    }

    public void showWow3UnionApplyPanel()
    {
        loadPanel(ref wow3UnionApplyPanel, "Wow3UnionApplyPanel");
    }

    /// <summary>
    /// Opens an alliance by id; an empty id is the player's own.
    /// </summary>
    public void showWow3UnionPanel(string id)
    {
        loadPanel(ref wow3UnionPanel, "Wow3UnionPanel", false).show(id);
    }

    public void hideWow3UnionPanel()
    {
        hidePanel(wow3UnionPanel);
    }

    public void showWorkShopPanel()
    {
        loadPanel(ref workShopPanel, "Wow3WorkshopPanel").show();
    }

    public void hideWorkShopPanel()
    {
        hidePanel(workShopPanel);
    }

    public void showWow3TargetPanel()
    {
        loadPanel(ref wow3TargetPanel, "Wow3TargetPanel").show(worldWarPanel);
    }

    public void showWow3RankingPanel()
    {
        loadPanel(ref wow3RankingPanel, "Wow3RankingPanel").show();
    }

    public Wow3ReportPanel showWow3ReportPanel()
    {
        return loadPanel(ref wow3ReportPanel, "Wow3ReportPanel");
    }

    public void showWow3FortressUpPanel()
    {
        loadPanel(ref wow3FortressUpPanel, "Wow3FortressUpPanel").show();
    }

    #endregion

    #region 公会与冒险

    private GuideManager guideManager;
    private ChatPanel _chatPanel;
    private AdventurePanel adventurePanel;
    private KnightPanel knightPanel;
    private KnightDuelPanel knightDuelPanel;
    private KnightWarPanel knightWarPanel;
    private LandWarAwardPanel landWarAwardPanel;
    private LandWarAwardItem2 landWarAwardItem2;
    private WorldPanel worldPanel;

    /// <summary>
    /// The tutorial guide's overlay; it hides itself until a guide step shows.
    /// </summary>
    public GuideManager gameGuide
    {
        get
        {
            if (guideManager == null)
            {
                guideManager = ToolKit.loadPrefab<GuideManager>("panles/GuideManager", transform, "GuideManager");
            }
            return guideManager;
        }
    }

    public ChatPanel chatPanel
    {
        get { return _chatPanel != null ? _chatPanel : loadPanel(ref _chatPanel, "ChatPanel"); }
    }

    /// <summary>
    /// The adventure screen, loaded hidden the first time it is asked for.
    /// </summary>
    public AdventurePanel adventrue
    {
        get
        {
            if (adventurePanel == null)
            {
                loadPanel(ref adventurePanel, "AdventurePanel").gameObject.SetActive(false);
            }
            return adventurePanel;
        }
    }

    /// <summary>
    /// A guide shows only while the main screen is up.
    /// </summary>
    public bool canShowGuide()
    {
        return indexPanel.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Hides the hero that stands on the main screen.
    /// </summary>
    public void hideHero()
    {
        indexPanel.transform.Find("hero").gameObject.SetActive(false);
    }

    public void showKnightPanel()
    {
        loadPanel(ref knightPanel, "KnightPanel");
    }

    public void showKnightDuelPanel()
    {
        loadPanel(ref knightDuelPanel, "KnightDuelPanel");
    }

    public void hideKnightDuelPanel()
    {
        hidePanel(knightDuelPanel);
    }

    public void showKnightWarPanel()
    {
        loadPanel(ref knightWarPanel, "KnightWarPanel").showFirstPanel();
    }

    public void hideKnightWarPanel()
    {
        hidePanel(knightWarPanel);
    }

    public void showLandWarAwardPanel()
    {
        loadPanel(ref landWarAwardPanel, "LandWarAwardPanel");
    }

    /// <summary>
    /// The reward card of the land given: its name, stars and today's rewards.
    /// </summary>
    public void showLandWarAwardItem2(union_war_land land)
    {
        loadPanel(ref landWarAwardItem2, "LandWarAwardItem2").show(land);
    }

    /// <summary>
    /// The world map; the adventure's state is fetched first while it is not known.
    /// </summary>
    public void showWorldPanel()
    {
        if (fetched(Data.adventure.Init, CMD.RoleExplore_getinfo, msg => Data.adventure.changeCurrent(msg["data"]), showWorldPanel))
        {
            loadPanel(ref worldPanel, "WorldPanel");
        }
    }

    #endregion
}
