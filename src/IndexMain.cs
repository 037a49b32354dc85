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

    #endregion

    #region 公会与冒险

    private GuideManager guideManager;
    private ChatPanel _chatPanel;
    private AdventurePanel adventurePanel;
    private PlayerInfoPanel playerInfoPanel;
    private KnightPanel knightPanel;
    private KnightDuelPanel knightDuelPanel;
    private KnightWarPanel knightWarPanel;
    private LandWarAwardPanel landWarAwardPanel;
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

    public void showPlayerInfoPanel(string uid)
    {
        loadPanel(ref playerInfoPanel, "PlayerInfoPanel").show(uid);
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

    public void showWorldPanel()
    {
        loadPanel(ref worldPanel, "WorldPanel");
    }

    #endregion
}
