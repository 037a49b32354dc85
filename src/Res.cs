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
    /// Shows the head of the model mod on the sprite, sized to the picture when pixelPerfect.
    /// </summary>
    public static void showHeadIcon(UISprite icon, string mod, bool pixelPerfect)
    {
        icon.spriteName = mod;
        if (pixelPerfect)
        {
            icon.MakePixelPerfect();
        }
    }
}
