using System.Collections.Generic;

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

    public static string getHeroName(hero_info info)
    {
        return getHeroName(info.name, info.quality);
    }

    /// <summary>
    /// The name of a weapon type (兵种), as the equipment classes are named.
    /// </summary>
    public static string getTypeStr(int weaponType)
    {
        return UnitySingleton<GameManager>.Instance.Language.GetString("Equip.type." + weaponType);
    }

    public static string getQualityPan(int quality)
    {
        return "pan" + quality;
    }

    public static string getQualityRing(int quality)
    {
        return "ring" + quality;
    }

    public static string getQualityGradeUp(int upgradeLevel)
    {
        return "grade" + upgradeLevel;
    }

    /// <summary>
    /// Stat bonuses written "atk:100;hp:200", by the stat's shown name.
    /// </summary>
    public static Dictionary<string, string> getFightEffect(string effect)
    {
        Dictionary<string, string> map = new Dictionary<string, string>();
        foreach (ResInfo info in ResInfo.str2list(effect))
        {
            map[UnitySingleton<GameManager>.Instance.Language.GetString("Equip.prop." + info.key)] = info.num.ToString();
        }
        return map;
    }
}
