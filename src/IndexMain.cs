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

    void OnDestroy()
    {
        if (main == this)
        {
            main = null;
        }
    }

    public void showIndexPanel()
    {
        indexPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Loads the panel from panles/{name} the first time, then switches it on.
    /// </summary>
    private T loadPanel<T>(ref T panel, string name) where T : Component
    {
        if (panel == null)
        {
            panel = ToolKit.loadPrefab<T>("panles/" + name, transform, name);
        }
        panel.gameObject.SetActive(true);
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

    #endregion

    #region 英雄

    private HerosShowPanel herosShowPanel;
    private HeroShowListPanel heroShowListPanel;
    private HeroSharePanel heroSharePanel;
    private HeroSkillSuccessPanel heroSkillSuccessPanel;
    private RunePanel runePanel;
    private CardPanel cardPanel;
    private EquipInfoPanel equipInfoPanel;
    private MergyGuidePanel mergyGuidePanel;

    public void showHerosShowPanel()
    {
        loadPanel(ref herosShowPanel, "HerosShowPanel");
    }

    public void showHeroShowListPanel()
    {
        loadPanel(ref heroShowListPanel, "HeroShowListPanel").show();
    }

    public void showHeroSharePanel()
    {
        loadPanel(ref heroSharePanel, "HeroSharePanel").initData();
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
        loadPanel(ref runePanel, "RunePanel").show(tab);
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

    public void showWorldWarPanel()
    {
        loadPanel(ref worldWarPanel, "WorldWarPanel").show();
    }

    public void showWorldWarPos(int x, int y)
    {
        loadPanel(ref worldWarPanel, "WorldWarPanel").showPos(x, y);
    }

    #endregion

    #region 世界战社交

    private Wow3EmailWritePanel wow3EmailWritePanel;

    public void showWow3EmailWritePanel(string name, string uid)
    {
        loadPanel(ref wow3EmailWritePanel, "Wow3EmailWritePanel").showServerInfo(name, uid, 1);
    }

    #endregion

    #region 王城

    #endregion

    #region 公会与冒险

    #endregion
}
