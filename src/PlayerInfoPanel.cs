/// <summary>
/// Another player's profile, opened from the rows that list players.
/// </summary>
public class PlayerInfoPanel : BaseMonoBehaviour
{
    public UILabel uidTxt;

    public string uid;

    public void show(string uid)
    {
        this.uid = uid;
        uidTxt.text = uid;
    }
}
