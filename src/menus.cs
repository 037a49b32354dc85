/// <summary>
/// A row of the menus table, keyed by the menu's name: the role level that opens it.
/// </summary>
public class menus
{
    public string key;
    public int level;
}
