/// <summary>
/// The game's art and its config cache.
/// </summary>
public static class Res
{
    public static bool hasCache
    {
        get { return CacheData.Instance.loaded; }
    }
}
