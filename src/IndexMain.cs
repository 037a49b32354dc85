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

    /// <summary>
    /// The city screen; the first time, the panels that it opens itself start closed.
    /// </summary>
    private Wow3MainPanel loadWow3MainPanel()
    {
        bool first = wow3MainPanel == null;
        loadPanel(ref wow3MainPanel, "Wow3MainPanel");
        if (first)
        {
            foreach (Component part in new Component[] { wow3MainPanel.armyPanel, wow3MainPanel.recruitPanel, wow3MainPanel.recruitAccPanel, wow3MainPanel.popupPanel, wow3MainPanel.popupAllPanel })
            {
                part.gameObject.SetActive(false);
            }
        }
        return wow3MainPanel;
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
        loadPanel(ref wow3UnionPanel, "Wow3UnionPanel").show(id);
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

    public void showWow3ReportPanel()
    {
        loadPanel(ref wow3ReportPanel, "Wow3ReportPanel");
    }

    public void showWow3FortressUpPanel()
    {
        loadPanel(ref wow3FortressUpPanel, "Wow3FortressUpPanel").show();
    }

    #endregion

    #region 公会与冒险

    #endregion
}
