/// <summary>
/// How items look by quality.
/// </summary>
public static class ItemConstants
{
    private static readonly string[] colors = { "FFFFFF", "FFFFFF", "00FF00", "00A2FF", "C800FF", "FF9600", "FF0000" };

    public static string getColor(int quality)
    {
        // A quality out of range falls back to index 0, so -1 or 9 gives FFFFFF.
        return colors[quality >= 0 && quality < colors.Length ? quality : 0];
    }

    /// <summary>
    /// The item's name, coloured by its quality.
    /// </summary>
    public static string getColorNameByQuality(ItemInfo info)
    {
        item_info baseInfo = info.baseInfo;
        return baseInfo == null ? info.sysid : getColorNameByQuality(baseInfo.name, baseInfo.quality);
    }

    public static string getColorNameByQuality(string name, int quality)
    {
        // Wraps the name in an NGUI colour tag closed by [-]; quality 3 gives "[00A2FF]name[-]".
        return "[" + getColor(quality) + "]" + name + "[-]";
    }

    public static string getBoxNameByQuality(int quality)
    {
        // Frame sprites are named "box" plus the quality, so quality 4 gives box4.
        return "box" + quality;
    }
}
