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
    /// Binds the button's click to the callback, in place of any earlier one.
    /// </summary>
    public static void RegistUIButton(UnityEngine.GameObject go, UIEventListener.VoidDelegate callback)
    {
        UIEventListener.Get(go).onClick = callback;
    }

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
        switch ((Menu)System.Enum.Parse(typeof(Menu), menuName))
        {
            case Menu.HerosPanel_Formation:
                main.showHerosPanel(0);
                break;
            case Menu.HerosPanel_ExpPanel:
                main.showHerosPanel(1);
                break;
            case Menu.HerosPanel_StonePanel:
                main.showHerosPanel(2);
                break;
            case Menu.HerosPanel_EvolutionPanel:
                main.showHerosPanel(3);
                break;
            case Menu.HerosPanel_GemPanel:
                main.showHerosPanel(4);
                break;
            default:
                Debuger.Log("no screen for the menu " + menuName);
                break;
        }
    }
}
