/// <summary>
/// Another player's profile, opened by the player's uid from the rows that list players.
/// </summary>
public class PlayerInfoPanel : BaseMonoBehaviour
{
    public UILabel uidTxt;

    public string uid;

    public void show(string uid)
    {
        this.uid = uid;
        gameObject.SetActive(true);
        uidTxt.text = uid;
    }
}
