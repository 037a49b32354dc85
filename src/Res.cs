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
    /// A head by its mod: role is true for a player's head, false for a hero's.
    /// </summary>
    public static void showHeadIcon(UISprite icon, string mod, bool role)
    {
        icon.spriteName = mod;
    }
}
