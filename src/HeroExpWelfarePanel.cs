/// <summary>
/// A class's equipment set bonus to hero exp, and the rate of all classes together.
/// </summary>
public class HeroExpWelfarePanel : PopupPanel
{
    public UILabel descTxt;
    public UILabel rateTxt;
    public UILabel totalTxt;

    /// <summary>
    /// bonus is null while the class has no set bonus.
    /// </summary>
    public virtual void show(new_equip_bonus bonus, int totalRate)
    {
        gameObject.SetActive(true);
        descTxt.text = bonus == null ? Manager.Language.GetString("HeroExpWelfarePanel.noneTxt") : bonus.desc;
        rateTxt.text = string.Format(Manager.Language.GetString("HeroExpWelfarePanel.rateTxt"), bonus == null ? 0 : bonus.bonus_rate);
        totalTxt.text = string.Format(Manager.Language.GetString("HeroExpWelfarePanel.totalTxt"), totalRate);
    }
}
