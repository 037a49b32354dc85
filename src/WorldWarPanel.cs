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
}
