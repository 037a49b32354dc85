/*
 * Holds each event's state as plain classes that are filled from the server's info replies. Most
 * init methods replace their part wholesale, so panels read whatever the latest reply held. The
 * festival is built in parts: initActFestival hands the existing object to fill, while the
 * calendar, gift and shop methods each replace only their own part. The calendar's counter keys
 * are turned into ints so they can be looked up by number. Red packets are read from the data's
 * "list" field, and meal claims are checked against the stored ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The events: festival, gold welfare, limited heroes, red packets, lucky cat, first pay, invite,
/// magic girl and meals, each read from its info reply.
/// </summary>
public class ActivityData : BaseData
{
    /// <summary>
    /// Every part starts as an empty object, so a panel that reads before its reply arrives sees
    /// defaults rather than null.
    /// </summary>
    public ActFestival actFestival = new ActFestival();
    public GoldSign goldSign = new GoldSign();
    public ActHeroLimit actHeroLimit = new ActHeroLimit();
    /// <summary>
    /// Rebuilt by initActRed, and edited in place by the red-packet panel when a reward reply
    /// arrives.
    /// </summary>
    public List<ActRedInfo> redList = new List<ActRedInfo>();
    public ActCat actCat = new ActCat();
    public FirstInfo firstInfo = new FirstInfo();
    public InviteInfo inviteInfo = new InviteInfo();
    public ActMagicGirl actMagicGirl = new ActMagicGirl();
    public MealInfo mealInfo = new MealInfo();

    //节日活动
    public class ActFestival
    {
        public string title;
        public string desc;
        public string start_time;
        public string end_time;
        /// <summary>
        /// Replaced as a whole by initActFestivalCalendar, independently of the rest of the
        /// festival.
        /// </summary>
        public ActFestivalCalendar canlendar = new ActFestivalCalendar();
        public ActFestivalGift gift = new ActFestivalGift();
        public ActFestivalShop shop = new ActFestivalShop();
    }

    //祈福日历，日期形如 2025-12-01
    public class ActFestivalCalendar
    {
        public string title;
        public string today;
        //第一天前空出的格数（星期）
        public int space;
        //累计祈福次数
        public int total;
        public List<string> calendarList = new List<string>();
        //日期 -> 当日奖励
        public Hashtable dailyList = new Hashtable();
        public List<string> dailyDoneList = new List<string>();
        //已祈福的日期 -> 次数
        public Hashtable prayList = new Hashtable();
        //祈福次数(int) -> 宝箱奖励
        public Hashtable counterList = new Hashtable();
        public List<int> counterDoneList = new List<int>();
    }

    public class ActFestivalGift
    {
        //四档礼包奖励
        public List<string> giftList = new List<string>();
        public List<int> doneList = new List<int>();
        //已充值解锁的档位
        public List<int> cardList = new List<int>();
    }

    public class ActFestivalShop
    {
        public List<ActFestivalShopDetail> shopList = new List<ActFestivalShopDetail>();
    }

    public class ActFestivalShopDetail
    {
        public int id;
        public string desc;
        //已兑换总数
        public int total;
        public int discount;
        public string req;
        public string res;
        public int num;
        public int max;
    }

    //黄金福利
    public class GoldSign
    {
        //1 黄金 2 暗金
        public int kind;
        public int start_time;
        public int end_time;
        public List<GoldSignSign> signList = new List<GoldSignSign>();
        public List<GoldSignWish> wishList = new List<GoldSignWish>();
        public int wish_num;
        public string wish_req;
    }

    public class GoldSignSign
    {
        public int day;
        //1 可补签 2 可领取 3 未开启 4 已领取
        public int state;
        public string req;
        public string res;
    }

    public class GoldSignWish
    {
        public int id;
        public int done;
        public string res;
    }

    //限时英雄
    public class ActHeroLimit
    {
        public List<int> heroList = new List<int>();
    }

    //红包
    public class ActRedInfo
    {
        public int index;
        public int done;
        public int pay_id;
        public int red_id;
        public int red_num;
        public string res;
        public string res_ex;
        public string req;
    }

    //招财猫
    public class ActCat
    {
        public int level;
        //今日敲击次数
        public int num;
        public int exp;
        //暴击倍数
        public int crit;
    }

    //首充
    public class FirstInfo
    {
        //1 可领取 2 已领取 其他 未充值
        public int state;
        public int expire;
    }

    //邀请码
    public class InviteInfo
    {
        public string code;
        public int count;
    }

    //魔女活动
    public class ActMagicGirl
    {
        public int type;
        //档位("1".."3") -> 已购买次数
        public Hashtable buyList = new Hashtable();
        //"1".."4" -> 字
        public Hashtable charsList = new Hashtable();
        //"1".."4" -> 拥有的字碎片
        public Hashtable itemsList = new Hashtable();
        public string exchange_req;
        public string exchange_res;
        public string res_1;
        public string res_2;
        public string res_3;
        public int cpi_1;
        public int cpi_2;
        public int cpi_3;
        //可讨伐的档位
        public List<int> girlsList = new List<int>();
        //神力
        public int num;
        public int start_time;
        public int end_time;
        public int close_time;
    }

    //饭点奖励
    public class MealInfo
    {
        //今日在线分钟
        public int online;
        //已领取的 act_meal id
        public List<int> doneList = new List<int>();
    }

    public void initActFestival(JsonData data)
    {
        // Unlike the other init methods, this one assigns no new object; it passes the current one
        // to fill.
        fill(actFestival, data);
    }

    public void initActFestivalCalendar(JsonData data)
    {
        ActFestivalCalendar canlendar = json2info<ActFestivalCalendar>(data);
        // Thresholds are looked up by number, so the keys become ints.
        Hashtable counterList = new Hashtable();
        foreach (DictionaryEntry de in canlendar.counterList)
        {
            // Convert.ToInt32 turns a key such as "10" into 10, and each value is stored as its
            // string text. A key that is not a number throws here, before the assignment below, so
            // the old calendar stays in place.
            counterList[Convert.ToInt32(de.Key)] = de.Value.ToString();
        }
        canlendar.counterList = counterList;
        actFestival.canlendar = canlendar;
    }

    public void initActFestivalGift(JsonData data)
    {
        actFestival.gift = json2info<ActFestivalGift>(data);
    }

    public void initActFestivalShop(JsonData data)
    {
        actFestival.shop = json2info<ActFestivalShop>(data);
    }

    public void initGoldSign(JsonData data)
    {
        goldSign = json2info<GoldSign>(data);
    }

    public void initActHeroLimit(JsonData data)
    {
        actHeroLimit = json2info<ActHeroLimit>(data);
    }

    public void initActRed(JsonData data)
    {
        // Only the "list" array of the data is kept; the rest is ignored.
        redList = json2info<List<ActRedInfo>>(data["list"]);
    }

    public void initActCat(JsonData data)
    {
        actCat = json2info<ActCat>(data);
    }

    public void initFirstInfo(JsonData data)
    {
        firstInfo = json2info<FirstInfo>(data);
    }

    public void initInviteInfo(JsonData data)
    {
        inviteInfo = json2info<InviteInfo>(data);
    }

    public void initActMagicGirl(JsonData data)
    {
        actMagicGirl = json2info<ActMagicGirl>(data);
    }

    public void initMeal(JsonData data)
    {
        mealInfo = json2info<MealInfo>(data);
    }

    public bool checkMealGet(int id)
    {
        // Before any meal reply the list is empty, so every id reads as not taken.
        return mealInfo.doneList.Contains(id);
    }
}
