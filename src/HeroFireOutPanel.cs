/// <summary>
/// The hero dropped on the dismissal spot of the old formation screen; closing it keeps the hero.
/// </summary>
public class HeroFireOutPanel : PopupPanel
{
    public UILabel nameTxt;

    public void show(HeroInfo info)
    {
        gameObject.SetActive(true);
        nameTxt.text = string.Format(Manager.Language.GetString("HeroFireOutPanel.nameTxt"), HeroConstants.getHeroName(info));
    }
}
