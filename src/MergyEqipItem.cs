/// <summary>
/// The item worn in an equipment slot: icon, quality frame and its "+level" star.
/// </summary>
public class MergyEqipItem : BaseMonoBehaviour
{
    public UISprite icon;
    public UISprite box;
    public UISprite star;
    public UILabel starTxt;
}
