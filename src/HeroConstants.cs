/// <summary>
/// How heroes are named and marked.
/// </summary>
public static class HeroConstants
{
    /// <summary>
    /// The name coloured by quality.
    /// </summary>
    public static string getHeroName(string name, int quality)
    {
        return ItemConstants.getColorNameByQuality(name, quality);
    }

    public static string getHeroName(HeroInfo info)
    {
        return getHeroName(info.name, info.quality);
    }

    public static hero_info getHeroInfo(int id)
    {
        return CacheData.Instance.HeroList[id];
    }

    /// <summary>
    /// The sprite of the hero's weapon type.
    /// </summary>
    public static string getMajor(hero_info info)
    {
        return getMajor(info.weapon_type);
    }

    public static string getMajor(int weaponType)
    {
        return "type" + weaponType;
    }

    /// <summary>
    /// The sprite of the hero's class (appraise).
    /// </summary>
    public static string getClassStr(hero_info info)
    {
        return "class" + info.appraise;
    }
}
