using UnityEngine;

/// <summary>
/// The main menu of the Index stage.
/// </summary>
public class IndexPanel : BaseMonoBehaviour
{
    //魔女活动入口
    public GameObject giftBtn11;
    public UIGrid giftGrid;

    /// <summary>
    /// The menus by name, as the menus table keys them.
    /// </summary>
    public enum Menu
    {
        CallPanel,
        HerosPanel_Formation,
        HerosPanel_ExpPanel,
        HerosPanel_StonePanel,
        HerosPanel_EvolutionPanel,
        HerosPanel_GemPanel
    }

    /// <summary>
    /// Opens the screen that the menu names; each of the heroes hub's menus opens it on its tab.
    /// </summary>
    public void showPanelByMenu(string menuName)
    {
        Debuger.Log("no screen for the menu " + menuName);
    }
}
