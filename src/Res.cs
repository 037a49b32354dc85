using UnityEngine;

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

    /// <summary>
    /// A screen's background picture.
    /// </summary>
    public static Texture getUIBg(string name)
    {
        return Resources.Load<Texture>("uibg/" + name);
    }

    public static void showItemIcon(UISprite icon, ItemInfo info, bool pixelPerfect)
    {
        icon.spriteName = info.sysid;
        if (pixelPerfect)
        {
            icon.MakePixelPerfect();
        }
    }

    /// <summary>
    /// A special weapon's picture, by its icon id.
    /// </summary>
    public static void showGemIcon(UITexture texture, string icon)
    {
        texture.mainTexture = Resources.Load<Texture>("gem/" + icon);
    }

    /// <summary>
    /// The role's head picture, by its icon id.
    /// </summary>
    public static void showLoginTexture(UITexture texture, string icon)
    {
        texture.mainTexture = Resources.Load<Texture>("head/" + icon);
    }
}
