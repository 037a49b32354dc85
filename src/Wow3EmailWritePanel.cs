/// <summary>
/// Writes a mail to a player.
/// </summary>
public class Wow3EmailWritePanel : BaseMonoBehaviour
{
    /// <summary>
    /// Opens the mail to the named player.
    /// </summary>
    public void showServerInfo(string name, string uid, int type)
    {
        gameObject.SetActive(true);
    }
}
