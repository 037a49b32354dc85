using LitJson;

/// <summary>
/// The adventure screen: the map being explored. A map is entered only once it is opened.
/// </summary>
public class AdventurePanel : BaseMonoBehaviour
{
    public UILabel nameTxt;

    public void show()
    {
        gameObject.SetActive(true);
        nameTxt.text = Data.adventure.nowMain.name;
    }

    /// <summary>
    /// Starts exploring the map {id}, or tells that it is not opened yet.
    /// </summary>
    public void checkEnterMap(JsonData info)
    {
        if ((int)info["id"] > Data.adventure.openid)
        {
            Tip.show(Manager.Language.GetString("AdventurePanel.Tip"), 20);
            return;
        }
        Socket.Send(CMD.RoleExplore_start, info);
    }
}
