/// <summary>
/// A player's profile, opened by the player's uid.
/// </summary>
public class PlayerInfoPanel : BaseMonoBehaviour
{
    public string uid;

    public void show(string uid)
    {
        this.uid = uid;
        gameObject.SetActive(true);
    }
}
