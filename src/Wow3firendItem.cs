/// <summary>
/// A row of the world-war friends list.
/// </summary>
public class Wow3firendItem : BaseMonoBehaviour
{
    public UILabel nameTxt;

    public WorldWarData.GetContactInfo _info;

    public void show(WorldWarData.GetContactInfo info)
    {
        _info = info;
        gameObject.SetActive(true);
        nameTxt.text = info.role_name;
    }
}
