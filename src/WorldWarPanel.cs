/// <summary>
/// The world-war screen: the map and its menu.
/// </summary>
public class WorldWarPanel : BaseMonoBehaviour
{
    public void show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens the screen on the tile at x, y.
    /// </summary>
    public void showPos(int x, int y)
    {
        show();
    }

    //军团有空位时亮起
    public MultiTipSign armyTip;

    /// <summary>
    /// Lights the targets badge while a target list has something new.
    /// </summary>
    public void checkTargetTips()
    {
        transform.Find("targetBtn/tipSign").GetComponent<TipSign>().show(Data.worldWar.tipsList.Count);
    }
}
