/// <summary>
/// The heroes' development list of the old heroes screen: a row for each hero, whose buttons
/// open the heroes hub on the tab of that development.
/// </summary>
public class HeroAwakeList : BaseMonoBehaviour
{
    public HeroScrollView scroll;

    public void show()
    {
        scroll.removeItems();
        foreach (HeroInfo info in Data.hero.heroList)
        {
            scroll.addItem(info, this);
        }
        scroll.Reposition();
    }

    //觉醒用觉醒石
    public void showAwakePanel(HeroInfo info)
    {
        main.indexPanel.showPanelByMenu(IndexPanel.Menu.HerosPanel_StonePanel.ToString());
    }

    public void showExpPanel(HeroInfo info)
    {
        main.indexPanel.showPanelByMenu(IndexPanel.Menu.HerosPanel_ExpPanel.ToString());
    }

    //进阶即进化
    public void showUpgradePanel(HeroInfo info)
    {
        main.indexPanel.showPanelByMenu(IndexPanel.Menu.HerosPanel_EvolutionPanel.ToString());
    }
}
