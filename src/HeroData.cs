using System;
using System.Collections;
using LitJson;

/// <summary>
/// The player's heroes.
/// </summary>
public class HeroData : BaseData
{
    //HeroInfo
    public ArrayList heroList = new ArrayList();
    //pid -> HeroInfo
    public Hashtable heroHash = new Hashtable();
    public HeroInfo master;

    public bool Init;
    //上阵位置 1..15 -> HeroInfo
    public Hashtable fightList = new Hashtable();
    //战力最高的英雄
    public HeroInfo bestHero;
    //页签提示数：觉醒石、进化、天赐武器
    public int stoneTip;
    public int evolutionTip;
    public int gemTip;

    public HeroInfo getHeroInfo(int pid)
    {
        return heroHash[pid] as HeroInfo;
    }

    /// <summary>
    /// Reads {heros: [hero...]}, replacing the heroes held.
    /// </summary>
    public void initData(JsonData data)
    {
        heroList.Clear();
        JsonData list = data["heros"];
        for (int i = 0; i < list.Count; i++)
        {
            HeroInfo info = new HeroInfo();
            fill(info, list[i]);
            heroList.Add(info);
        }
    }

    /// <summary>
    /// Indexes the heroes: by pid, the team by slot, the master and the strongest.
    /// </summary>
    public void init()
    {
        heroHash.Clear();
        fightList.Clear();
        master = null;
        bestHero = null;
        foreach (HeroInfo info in heroList)
        {
            heroHash[info.pid] = info;
            if (info.pos > 0)
            {
                fightList[info.pos] = info;
            }
            if (info.master == 1)
            {
                master = info;
            }
            if (bestHero == null || info.cpi > bestHero.cpi)
            {
                bestHero = info;
            }
        }
        Init = true;
        checkTips();
    }

    /// <summary>
    /// Whether the bag holds any experience card (a development row's exp button).
    /// </summary>
    public bool hasExpCard()
    {
        BagData bag = DataManager.Instance.bag;
        return bag.getItemCount("exp_hero_card_1") > 0 || bag.getItemCount("exp_hero_card_2") > 0 || bag.getItemCount("exp_hero_card_3") > 0;
    }

    /// <summary>
    /// Whether the bag holds the cards of the hero's next upgrade (a development row's upgrade
    /// button); with no next level there is none.
    /// </summary>
    public bool canUpgrade(HeroInfo info)
    {
        hero_upgrade next = Cache.getUpgradeByQuality(info.quality, info.upgrade_level + 1);
        return next != null && DataManager.Instance.bag.getItemCount(info.baseInfo.hero_card) >= next.card_num;
    }

    /// <summary>
    /// Whether the hero has a next awakening step and the bag holds the stones that its quality
    /// asks for (what a development row reads for its awaken button).
    /// </summary>
    public bool canAwake(HeroInfo info)
    {
        ItemInfo req = ResInfo.str2item(Cache.HeroAwakeAppraiseList[info.quality].req);
        return Cache.HeroAwakeList[info.wake_id + 1] != null && DataManager.Instance.bag.getItemCount(req.sysid) >= req.num;
    }

    /// <summary>
    /// The badges of the exp, awakening and evolution tabs: the heroes whose development row can
    /// take that step with what the bag holds (the master's row has no upgrade button).
    /// </summary>
    public void checkTips()
    {
        BagData bag = DataManager.Instance.bag;
        bag.foodTip = stoneTip = evolutionTip = 0;
        foreach (HeroInfo info in heroList)
        {
            bag.foodTip += hasExpCard() ? 1 : 0;
            stoneTip += canAwake(info) ? 1 : 0;
            evolutionTip += info.master != 1 && canUpgrade(info) ? 1 : 0;
        }
    }

    /// <summary>
    /// Whether the hero is in the team (上阵).
    /// </summary>
    public bool isOnline(HeroInfo info)
    {
        return info.pos > 0;
    }

    /// <summary>
    /// Whether the bag holds what the hero's special weapon needs for its next awakening or
    /// level; the master hero awakens only up to the cap of its quality.
    /// </summary>
    public bool checkGem(HeroInfo info)
    {
        hero_info baseInfo = info.baseInfo;
        if (baseInfo.sp_weapon_type == 0 || baseInfo.appraise < 5)
        {
            return false;
        }
        BagData bag = DataManager.Instance.bag;
        int wakeMax = Convert.ToInt32(Cache.SettingInfo["sp_weapon_awake_max"].value);
        if (info.master == 1)
        {
            foreach (ResInfo limit in ResInfo.str2list(Cache.SettingInfo["sp_weapon_role_limit"].value))
            {
                if (limit.key == info.quality.ToString())
                {
                    wakeMax = Math.Min(wakeMax, limit.num);
                }
            }
        }
        if (info.gem_wake < wakeMax)
        {
            hero_sp_weapon_type type = Cache.HeroSpWeaponTypeList[baseInfo.sp_weapon_type];
            bool enough = true;
            foreach (ItemInfo item in ResInfo.str2itemList((string)typeof(hero_sp_weapon_type).GetProperty("req_" + (info.gem_wake + 1)).GetValue(type, null)))
            {
                enough &= bag.getItemCount(item.sysid) >= item.num;
            }
            if (enough)
            {
                return true;
            }
        }
        hero_sp_weapon_level next = Cache.HeroSpWeaponLevelList[info.gem_level + 1];
        if (next == null || info.gem_wake < next.awake_level)
        {
            return false;
        }
        string material = StringUtil.Split(Cache.SettingInfo["sp_weapon_material_item"].value, ",")[baseInfo.weapon_type - 1];
        Type levelType = typeof(hero_sp_weapon_level);
        return bag.getItemCount(material) >= (int)levelType.GetProperty("num_" + baseInfo.appraise).GetValue(next, null)
            && DataManager.Instance.role.coin >= (int)levelType.GetProperty("coin_num_" + baseInfo.appraise).GetValue(next, null);
    }
}
