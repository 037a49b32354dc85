/// <summary>
/// A hero's full-length figure: the model's sprite and what it is doing.
/// </summary>
public class BaseAvatar : BaseMonoBehaviour
{
    public enum Action
    {
        stand,
        attack,
        die
    }

    public UISprite model;
    public Action changeState;

    public void show(string mod)
    {
        gameObject.SetActive(true);
        model.spriteName = mod;
    }
}
