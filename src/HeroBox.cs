/// <summary>
/// A hero's head in a quality frame.
/// </summary>
public class HeroBox : BaseMonoBehaviour
{
    public UISprite icon;
    public UISprite box;

    public void show(string mod, int quality, bool gray)
    {
        gameObject.SetActive(true);
        icon.spriteName = mod;
        icon.isGray = gray;
        box.spriteName = ItemConstants.getBoxNameByQuality(quality);
    }

    public void show(string mod, int quality)
    {
        show(mod, quality, false);
    }
}
