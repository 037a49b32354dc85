/*
 * Holds the config tables in a lazily created singleton, one CacheWrap field per table. Tables are
 * found by reflection: tableNames lists the row-class name of every public CacheWrap field.
 * setTable finds the field whose row class has the given name, builds a new CacheWrap, converts
 * each JSON entry into a row and stores it under its key, then assigns the table. Lookups such as
 * upgrades and equipment slots read these tables, so they find nothing until the matching setTable
 * call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LitJson;

/// <summary>
/// The config tables, filled from the config cache that ResourceManager fetches. Each
/// CacheWrap field is one table, named after its row class.
/// </summary>
public class CacheData
{
    private static CacheData instance;

    public static CacheData Instance
    {
        get
        {
            if (instance == null)
            {
                // Created on first read; the setter lets the whole cache be replaced at once.
                instance = new CacheData();
            }
            return instance;
        }
        set { instance = value; }
    }

    public bool loaded;

    public CacheWrap<error_code> ErrorCodeList;
    public CacheWrap<setting_info> SettingInfo;
    public CacheWrap<item_info> ItemList;
    public CacheWrap<hero_info> HeroList;

    #region 活动

    public CacheWrap<act_meal> ActMealList;
    public CacheWrap<act_neko> ActNekoList;
    public CacheWrap<act_neko_price> ActNekoPriceList;
    public CacheWrap<pay_info> PayInfo;
    public CacheWrap<red_packet> RedPacketList;

    #endregion

    #region 英雄

    public CacheWrap<menus> MenusList;
    public CacheWrap<hero_awake> HeroAwakeList;
    public CacheWrap<hero_awake_appraise> HeroAwakeAppraiseList;
    public CacheWrap<hero_exp> HeroExpList;
    public CacheWrap<hero_num> HeroNumList;
    public CacheWrap<hero_upgrade> HeroUpgradeList;
    public CacheWrap<hero_sp_weapon_level> HeroSpWeaponLevelList;
    public CacheWrap<hero_sp_weapon_type> HeroSpWeaponTypeList;
    public CacheWrap<equip_index> EquipIndexList;
    public CacheWrap<new_equip_bonus> NewEquipBonusList;
    public CacheWrap<wow_rune_info> WowRuneInfoList;
    public CacheWrap<wow_rune_enchant> WowRuneEnchantList;
    public CacheWrap<wow_rune_evolution> WowRuneEvolutionList;

    public hero_upgrade getUpgradeByQuality(int quality, int level)
    {
        // Upgrade rows are keyed "quality_level", so quality 3 at level 12 reads the key "3_12".
        return HeroUpgradeList[quality + "_" + level];
    }

    /// <summary>
    /// The equipment slots of a hero class, in slot order.
    /// </summary>
    public ArrayList getEquipIndexList(int type)
    {
        ArrayList list = new ArrayList();
        // Scans every slot row and keeps those of the class, then sorts them by id in ascending
        // order; a class with no rows gives an empty list.
        foreach (equip_index info in EquipIndexList)
        {
            if (info.type == type)
            {
                list.Add(info);
            }
        }
        list.Sort(Comparer<equip_index>.Create((x, y) => x.id.CompareTo(y.id)));
        return list;
    }

    #endregion

    #region 世界战地图

    public CacheWrap<wow_troop_info> WowTroopInfoList;
    public CacheWrap<wow_troop_multi> WowTroopMultiList;
    public CacheWrap<wow_personal_building_info> WowPersonalBuildingInfoList;
    public CacheWrap<wow_city_map> WowCityMapList;
    public CacheWrap<wow_alliance_building_info> WowAllianceBuildingInfoList;

    #endregion

    #region 世界战社交

    #endregion

    #region 王城

    public CacheWrap<wow_fortress_level> WowFortressLevelList;
    public CacheWrap<wow_city_science> WowCityScienceList;
    public CacheWrap<wow_city_science_level> WowCityScienceLevelList;
    public CacheWrap<wow_siege_rank_reward> WowSiegeRankReward;
    public CacheWrap<wow_season_rank_reward> wowseasonrankrewardList;
    public CacheWrap<wow_season_desc> wowseasondescList;

    #endregion

    #region 公会与冒险

    public CacheWrap<guide> GuideList;
    public CacheWrap<guide_trigger> GuideTriggerList;
    public CacheWrap<kingwar_card> KingwarCardList;
    public CacheWrap<union_war_land> UnionWarLandList;
    public CacheWrap<union_war_land_reward> UnionWarLandRewardList;
    public CacheWrap<union_war_rank_reward> UnionWarRankRewardList;
    public CacheWrap<main> mainList;

    #endregion

    /// <summary>
    /// The table names, one for each CacheWrap field.
    /// </summary>
    public List<string> tableNames()
    {
        List<string> names = new List<string>();
        foreach (FieldInfo field in tableFields())
        {
            // The single generic argument is the row class, so a CacheWrap<hero_info> field yields
            // "hero_info".
            names.Add(field.FieldType.GetGenericArguments()[0].Name);
        }
        return names;
    }

    /// <summary>
    /// Fills a table from its JSON: an object of rows keyed as the code looks them up.
    /// </summary>
    public void setTable(string name, string json)
    {
        foreach (FieldInfo field in tableFields())
        {
            Type rowType = field.FieldType.GetGenericArguments()[0];
            // A name that matches no field leaves every table unchanged.
            if (rowType.Name != name)
            {
                continue;
            }
            // A fresh table is built each time, so rows from an earlier load of this table are
            // replaced, not merged.
            object table = Activator.CreateInstance(field.FieldType);
            PropertyInfo indexer = field.FieldType.GetProperty("Item");
            MethodInfo toObject = null;
            foreach (MethodInfo method in typeof(JsonMapper).GetMethods())
            {
                // Picks the generic JsonMapper.ToObject overload that takes a string and binds it
                // to the row class, because that class is only known at run time.
                if (method.Name == "ToObject" && method.IsGenericMethodDefinition && method.GetParameters()[0].ParameterType == typeof(string))
                {
                    toObject = method.MakeGenericMethod(rowType);
                }
            }
            JsonData rows = JsonMapper.ToObject(json);
            foreach (string key in rows.Keys)
            {
                // Each row is written back to JSON text and parsed again as the row class.
                object row = toObject.Invoke(null, new object[] { rows[key].ToJson() });
                // The CacheWrap indexer stores the row under its JSON key, which is the key the
                // lookups use.
                indexer.SetValue(table, row, new object[] { key });
            }
            field.SetValue(this, table);
        }
    }

    private IEnumerable<FieldInfo> tableFields()
    {
        // GetFields returns only public fields, so the private instance field and the loaded flag
        // are never treated as tables.
        foreach (FieldInfo field in GetType().GetFields())
        {
            if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(CacheWrap<>))
            {
                yield return field;
            }
        }
    }
}
