/// <summary>
/// Another player's information.
/// </summary>
public class PlayerInfoPanel : BaseMonoBehaviour
{
    public string uid;

    public void show(string playerUid)
    {
        uid = playerUid;
        gameObject.SetActive(true);
    }
}
