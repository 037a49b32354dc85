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

    private PlayerInfoPanel playerInfoPanel;
    private Wow3ChatPanel wow3ChatPanel;
    private Wow3BattlePanel wow3BattlePanel;
    private Transform wow3MainPanel;
    private Transform wow3InformationPanel;

    public void showPlayerInfoPanel(string uid)
    {
        loadPanel(ref playerInfoPanel, "PlayerInfoPanel").show(uid);
    }

    public void showWow3ChatPanel(Wow3MainUpPanel upPanel, string text)
    {
        loadPanel(ref wow3ChatPanel, "Wow3ChatPanel").show(upPanel, text);
    }

    public void showWow3BattlePanel(WorldWarData.TileInfo info, wow_personal_building_info resInfo, int type)
    {
        loadPanel(ref wow3BattlePanel, "Wow3BattlePanel").show(info, resInfo, type);
    }

    public void showWow3MainPanel()
    {
        loadPanel(ref wow3MainPanel, "Wow3MainPanel");
    }

    public void showWow3InformationPanel(string uid, int type)
    {
        loadPanel(ref wow3InformationPanel, "Wow3InformationPanel");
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
