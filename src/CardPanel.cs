/// <summary>
/// A hero's card: the player's hero with its level and power, or a hero of the catalogue.
/// </summary>
public class CardPanel : PopupPanel
{
    public BaseAvatar avatar;
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel cpiTxt;

    public void show(HeroInfo info)
    {
        show(info.mod, HeroConstants.getHeroName(info));
        levelTxt.text = string.Format(Manager.Language.GetString("CardPanel.levelTxt"), info.level);
        cpiTxt.text = info.cpi.ToString();
    }

    public void show(hero_info info)
    {
        show(info.model, HeroConstants.getHeroName(info));
    }

    private void show(string model, string name)
    {
        gameObject.SetActive(true);
        avatar.show(model);
        nameTxt.text = name;
        levelTxt.text = string.Empty;
        cpiTxt.text = string.Empty;
    }
}
