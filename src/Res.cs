/// <summary>
/// The game's art and its config cache.
/// </summary>
public static class Res
{
    public static bool hasCache
    {
        get { return CacheData.Instance.loaded; }
    }

    /// <summary>
    /// Shows the head of the model mod; a player's head (role) and a hero's are both named after
    /// the model.
    /// </summary>
    public static void showHeadIcon(UISprite icon, string mod, bool role)
    {
        icon.spriteName = mod;
    }
}
