/*
 * Drives the limited-time magic girl activity panel: it asks the server for the activity state,
 * keeps that state in Data.activity.actMagicGirl, and redraws the whole panel from it in show().
 * Socket replies are the only entry points for state changes. A fight or pillage reply stores its
 * result in fightBackInfo and sets needShowAward, then requests fresh info, so the award popup
 * opens only after the next info reply has redrawn the panel. A buy reply can also chain straight
 * into a fight or pillage request. A one-second repeating timer, restarted on every redraw, keeps
 * the end-time label current and retires the activity from the main menu once it is over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class MagicGirlPanel : BaseMonoBehaviour
{
    public UITexture girl;
    public Transform word;                                     //word部分
    public Transform res;                                      //兑换奖励部分
    public Transform exchangReq;                             //所需碎片
    public Transform have;                                   //当前拥有碎片
    public GameObject addNumBtn1;                        //购买1级神力+1按钮
    public GameObject addNumBtn2;                        //购买2级神力+1按钮
    public GameObject addNumBtn3;                        //购买3级神力+1按钮
    public GameObject exchangeBtn;                      //兑换按钮
    public GameObject closeBtn;                             //关闭按钮
    public ItemBox exchangeRes;                         //兑换得奖励
    public MagicGirlItem magicGirlItem1;
    public MagicGirlItem magicGirlItem2;
    public MagicGirlItem magicGirlItem3;
    public GameObject endSign;                          //结束标记
    public GameObject roundLight;                               //兑换按钮亮光
    public MagicGirlBuyPanel buyPanel;
    public MagicGirlAwardPanel awardPanel;
    /// <summary>
    /// Reward slots for the three levels, filled in Awake from resItem1-3, resItem4-5 and
    /// resItem6-7, so they hold three, two and two boxes.
    /// </summary>
    private List<ItemBox> resList1;
    private List<ItemBox> resList2;
    private List<ItemBox> resList3;
    /// <summary>
    /// Each of these holds four labels, where list index i shows the data for key (i + 1) as a
    /// string.
    /// </summary>
    private List<UILabel> reqList;
    private List<UILabel> haveList;
    private List<UILabel> wordList;
    /// <summary>
    /// Result of the last fight or pillage reply, created on first use and reused afterwards; it is
    /// read by the award panel.
    /// </summary>
    private FightBackInfo fightBackInfo;
    /// <summary>
    /// Set by the fight and pillage replies and cleared by show() after it opens the award panel,
    /// so the popup appears once per result.
    /// </summary>
    private bool needShowAward;

    public UILabel endTimeTxt;
    public UILabel bottomTxt1;
    public UILabel bottomTxt2;
    public UILabel bottomTxt3;
    public UILabel titleTxt;
    public UILabel tiptxt;
    public UILabel girlTxt1; 
    public UILabel girlTxt2;
    public UILabel girlTxt3;

    /// <summary>
    /// Static-text labels looked up by path in InitPanel; they get their text once and are never
    /// changed afterwards.
    /// </summary>
    private UILabel introduceTxt;
    private UILabel consumptionTxt1;
    private UILabel consumptionTxt2;
    private UILabel consumptionTxt3;
    private UILabel ruleTxt;
    private UILabel combatTxt1;
    private UILabel combatTxt2;
    private UILabel combatTxt3;
    private UILabel challengeTxt1;
    private UILabel challengeTxt2;
    private UILabel challengeTxt3;
    private UILabel pillageTxt1;
    private UILabel pillageTxt2;
    private UILabel pillageTxt3;
    private UILabel pillagesTxt1;
    private UILabel pillagesTxt2;
    private UILabel pillagesTxt3;
    private UILabel exchangeTxt;
    private UILabel endTxt;

    /// <summary>
    /// Plain holder for a fight or pillage result; resList and itemList are copies of the JSON
    /// fields res and item in forms the award panel can iterate.
    /// </summary>
    public class FightBackInfo
    {
        public int level { get; set; }
        public int batch { get; set; }
        public int num { get; set; }
        public JsonData res { get; set; }
        public List<string> resList;
        public JsonData item { get; set; }
        public Hashtable itemList;
    }

    /// <summary>
    /// The paths are fixed child paths under this panel, so renaming a node in the prefab makes
    /// Find return null and the GetComponent call throw.
    /// </summary>
    private void InitPanel()
    {
        introduceTxt = transform.Find("bg/BG/introduceTxt").GetComponent<UILabel>();
        consumptionTxt1 = transform.Find("bg/BG/consumptionTxt1").GetComponent<UILabel>();
        consumptionTxt2 = transform.Find("bg/BG/consumptionTxt2").GetComponent<UILabel>();
        consumptionTxt3 = transform.Find("bg/BG/consumptionTxt3").GetComponent<UILabel>();
        ruleTxt = transform.Find("bg/BG/ruleTxt").GetComponent<UILabel>();
        combatTxt1 = transform.Find("bg/magicGirlItem1/combatTxt1").GetComponent<UILabel>();
        combatTxt2 = transform.Find("bg/magicGirlItem2/combatTxt2").GetComponent<UILabel>();
        combatTxt3 = transform.Find("bg/magicGirlItem3/combatTxt3").GetComponent<UILabel>();
        challengeTxt1 = transform.Find("bg/magicGirlItem1/challengeBtn1/challengeTxt1").GetComponent<UILabel>();
        challengeTxt2 = transform.Find("bg/magicGirlItem2/challengeBtn1/challengeTxt2").GetComponent<UILabel>();
        challengeTxt3 = transform.Find("bg/magicGirlItem3/challengeBtn1/challengeTxt3").GetComponent<UILabel>();
        pillageTxt1 = transform.Find("bg/magicGirlItem1/pillageBtn1/pillageTxt1").GetComponent<UILabel>();
        pillageTxt2 = transform.Find("bg/magicGirlItem2/pillageBtn1/pillageTxt2").GetComponent<UILabel>();
        pillageTxt3 = transform.Find("bg/magicGirlItem3/pillageBtn1/pillageTxt3").GetComponent<UILabel>();
        pillagesTxt1 = transform.Find("bg/magicGirlItem1/pillageBtn2/pillagesTxt1").GetComponent<UILabel>();
        pillagesTxt2 = transform.Find("bg/magicGirlItem2/pillageBtn2/pillagesTxt2").GetComponent<UILabel>();
        pillagesTxt3 = transform.Find("bg/magicGirlItem3/pillageBtn2/pillagesTxt3").GetComponent<UILabel>();
        exchangeTxt = transform.Find("bg/exchangeBtn/exchangeTxt").GetComponent<UILabel>();
        endTxt = transform.Find("bg/endSign/endTxt").GetComponent<UILabel>();
        // Must run after the lookups above, because it writes into the labels they return.
        InitDefaultUIlabel();
    }


    //默认文本
    private void InitDefaultUIlabel()
    {
        introduceTxt.text = Manager.Language.GetString("MagicGirlPanel.introduce");
        consumptionTxt1.text = Manager.Language.GetString("MagicGirlPanel.consumptionTxt1");
        consumptionTxt2.text = Manager.Language.GetString("MagicGirlPanel.consumptionTxt2");
        consumptionTxt3.text = Manager.Language.GetString("MagicGirlPanel.consumptionTxt2");
        ruleTxt.text = Manager.Language.GetString("MagicGirlPanel.ruleTxt");
        combatTxt1.text = Manager.Language.GetString("MagicGirlPanel.combatTxt1");
        combatTxt2.text = Manager.Language.GetString("MagicGirlPanel.combatTxt1");
        combatTxt3.text = Manager.Language.GetString("MagicGirlPanel.combatTxt1");
        challengeTxt1.text = Manager.Language.GetString("MagicGirlPanel.challengeTxt1");
        challengeTxt2.text = Manager.Language.GetString("MagicGirlPanel.challengeTxt1");
        challengeTxt3.text = Manager.Language.GetString("MagicGirlPanel.challengeTxt1");
        pillageTxt1.text = Manager.Language.GetString("MagicGirlPanel.pillageTxt1");
        pillageTxt2.text = Manager.Language.GetString("MagicGirlPanel.pillageTxt1");
        pillageTxt3.text = Manager.Language.GetString("MagicGirlPanel.pillageTxt1");
        pillagesTxt1.text = Manager.Language.GetString("MagicGirlAwardPanel.tenTxt");
        pillagesTxt2.text = Manager.Language.GetString("MagicGirlAwardPanel.tenTxt");
        pillagesTxt3.text = Manager.Language.GetString("MagicGirlAwardPanel.tenTxt");
        exchangeTxt.text = Manager.Language.GetString("MagicGirlPanel.exchangeTxt");
        endTxt.text = Manager.Language.GetString("MagicGirlPanel.endTxt");
    }

    /// <summary>
    /// Wires every button to the shared onClick and builds the label and slot lists; the lists must
    /// exist before any socket reply arrives, which holds because OnEnable, where the requests are
    /// sent, runs after Awake.
    /// </summary>
    public void Awake()
    {
        InitPanel();
        UIEventListener.Get(addNumBtn1).onClick = this.onClick;
        UIEventListener.Get(addNumBtn2).onClick = this.onClick;
        UIEventListener.Get(addNumBtn3).onClick = this.onClick;
        UIEventListener.Get(exchangeBtn).onClick = this.onClick;
        UIEventListener.Get(closeBtn).onClick = this.onClick;
        resList1 = new List<ItemBox>();
        resList2 = new List<ItemBox>();
        resList3 = new List<ItemBox>();
        reqList = new List<UILabel>();
        wordList = new List<UILabel>();
        haveList = new List<UILabel>();

        //兑换奖励节点
        for (int i = 1; i <= 3; i++)
        {
            ItemBox resItem = res.Find("resItem" + i).GetComponent<ItemBox>();
            resList1.Add(resItem);
        }
        // The range split decides how many reward items each level shows; show() reads that many
        // entries from the matching reward string.
        for (int i = 4; i <= 5; i++)
        {
            ItemBox resItem = res.Find("resItem" + i).GetComponent<ItemBox>();
            resList2.Add(resItem);
        }
        for (int i = 6; i <= 7; i++)
        {
            ItemBox resItem = res.Find("resItem" + i).GetComponent<ItemBox>();
            resList3.Add(resItem);
        }

        //兑换所需碎片节点
        for (int i = 1; i <= 4; i++)
        {
            // Label i + 1 in each of these three groups belongs to piece key i + 1, and checkWord
            // relies on reqList and haveList lining up index for index.
            UILabel req = exchangReq.Find("reqTxt" + i).GetComponent<UILabel>();
            reqList.Add(req);
        }

        //当前拥有碎片节点
        for (int i = 1; i <= 4; i++)
        {
            UILabel hav = have.Find("haveTxt" + i).GetComponent<UILabel>();
            haveList.Add(hav);
        }

        //字碎片节点
        for (int i = 1; i <= 4; i++)
        {
            UILabel wor = word.Find("wordTxt" + i).GetComponent<UILabel>();
            wordList.Add(wor);
        }
    }

    /// <summary>
    /// Tells the buttons apart by reference; each +1 button opens the buy panel with that level's
    /// current purchase count taken from buyList.
    /// </summary>
    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == addNumBtn1)
        {
            // buyList is keyed by the level as a string, "1" to "3"; a missing key would throw
            // here.
            int numInfo = Convert.ToInt32(Data.activity.actMagicGirl.buyList["1"].ToString());
            buyPanel.show(numInfo, 1);
        }
        else if (go == addNumBtn2)
        {
            int numInfo = Convert.ToInt32(Data.activity.actMagicGirl.buyList["2"].ToString());
            buyPanel.show(numInfo, 2);
        }
        else if (go == addNumBtn3)
        {
            int numInfo = Convert.ToInt32(Data.activity.actMagicGirl.buyList["3"].ToString());
            buyPanel.show(numInfo, 3);
        }
        else if (go == exchangeBtn)
        {
            // Sends no parameters; the result arrives in onExchange.
            Socket.Send(CMD.ActMagicalGirl_exchange);
        }
        else if (go == closeBtn)
        {
            // Hides this panel before showing the index panel, which leaves this object disabled
            // and so runs OnDisable.
            main.hideMagicGirlPanel();
            main.showIndexPanel();
        }
    }

    //连接一进入socket
    public void OnEnable()
    {
        // Callbacks are registered before the info request goes out, so the reply cannot arrive
        // unhandled.
        if (Socket)
        {
            Socket.addCallBack(CMD.ActMagicalGirl_getinfo, onInfo);
            Socket.addCallBack(CMD.ActMagicalGirl_fire, onFire);
            Socket.addCallBack(CMD.ActMagicalGirl_pillage, onPillage);
            Socket.addCallBack(CMD.ActMagicalGirl_exchange, onExchange);
            Socket.addCallBack(CMD.ActMagicalGirl_buy, onBuy);
            Socket.Send(CMD.ActMagicalGirl_getinfo);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActMagicalGirl_getinfo, onInfo);
            Socket.removeCallBack(CMD.ActMagicalGirl_fire, onFire);
            Socket.removeCallBack(CMD.ActMagicalGirl_pillage, onPillage);
            Socket.removeCallBack(CMD.ActMagicalGirl_exchange, onExchange);
            Socket.removeCallBack(CMD.ActMagicalGirl_buy, onBuy);
        }
        // Stops the countdown even when Socket is missing, so a hidden panel never keeps updating
        // its label.
        this.CancelInvoke("reduceTime");
    }

    //回调函数
    void onInfo(JsonData msg)
    {
        // Stores the new state first, because show() reads everything from
        // Data.activity.actMagicGirl.
        Data.activity.initActMagicGirl(msg["data"]);
        show();
    }

    void onFire(JsonData msg)
    {
        // A reply whose succ is not 1 changes nothing, so no award is queued and no refresh is
        // requested.
        int succ = (int)msg["data"]["succ"];
        if (succ == 1)
        {
            initFightBackInfo(msg["data"]);
            // Must follow initFightBackInfo, which creates the object when it is null and does not
            // set batch itself.
            fightBackInfo.batch = 0;
            needShowAward = true;
            // The award panel opens later, at the end of show(), once this info reply has updated
            // the data.
            Socket.Send(CMD.ActMagicalGirl_getinfo);
        }
    }

    void onPillage(JsonData msg)
    {
        // Unlike onFire there is no success check; batch comes from the reply rather than being
        // fixed at 0.
        initFightBackInfo(msg["data"]);
        fightBackInfo.batch = (int)msg["data"]["batch"];
        needShowAward = true;
        Socket.Send(CMD.ActMagicalGirl_getinfo);
    }

    void onExchange(JsonData msg)
    {
        // Replaces the whole owned-pieces table with the reply's items, so a key missing from the
        // reply reads as 0 below.
        Hashtable hashtable = new Hashtable();
        foreach (DictionaryEntry de in msg["data"]["items"] as IDictionary)
        {
            hashtable.Add(de.Key, de.Value);
        }
        Data.activity.actMagicGirl.itemsList = hashtable;

        // Only the owned counts and the exchange button are refreshed here; the rest of the panel
        // stays as it is until the next show().
        for (int i = 0; i < haveList.Count; i++)
        {
            if (Data.activity.actMagicGirl.itemsList.ContainsKey((i + 1).ToString()))
            {
                haveList[i].text = Data.activity.actMagicGirl.itemsList[(i + 1).ToString()].ToString();
            }
            else
            {
                haveList[i].text = "0";
            }
        }
        // The have labels must hold plain numbers at this point, since checkWord parses them
        // before adding colour tags.
        checkWord();
    }

    void onBuy(JsonData msg)
    {
        // Only a level 1 purchase carries a new num; levels 2 and 3 are shown from bag item counts
        // in showBottom.
        if ((int)msg["data"]["level"] == 1) {
            Data.activity.actMagicGirl.num = (int)msg["data"]["num"];
        }
        // Stores the new purchase count under the level's string key, which showBottom then
        // compares against 100.
        Data.activity.actMagicGirl.buyList[msg["data"]["level"].ToString()] = (int)msg["data"]["buy"];
        showBottom();

        // from is "kind:level" when the purchase was started by another action: kind 1 sends a
        // fight, 2 a pillage with batch 0, and 3 a pillage with batch 1, all for the given level;
        // an empty value ends here.
        string from = msg["data"]["from"].ToString();
        if (!string.IsNullOrEmpty(from))
        {
            string[] str = from.Split(':');
            if (str[0] == "1")
            {
                JsonData data = new JsonData();
                data["level"] = Convert.ToInt32(str[1]);
                Socket.Send(CMD.ActMagicalGirl_fire, data);
            }
            else if (str[0] == "2")
            {
                JsonData data = new JsonData();
                data["level"] = Convert.ToInt32(str[1]);
                data["batch"] = 0;
                Socket.Send(CMD.ActMagicalGirl_pillage, data);
            }
            else if (str[0] == "3")
            {
                JsonData data = new JsonData();
                data["level"] = Convert.ToInt32(str[1]);
                data["batch"] = 1;
                Socket.Send(CMD.ActMagicalGirl_pillage, data);
            }
        }
    }

    //展示数据
    private void show()
    {
        //标题
        switch (Data.activity.actMagicGirl.type)
        {
            case 1:
                titleTxt.text = Manager.Language.GetString("MagicGirlPanel.titleTxt1");
                break;
            case 2:
                titleTxt.text = Manager.Language.GetString("MagicGirlPanel.titleTxt2");
                break;
            case 3:
                titleTxt.text = Manager.Language.GetString("MagicGirlPanel.titleTxt3");
                break;
            case 4:
                titleTxt.text = Manager.Language.GetString("MagicGirlPanel.titleTxt4");
                break;
            case 5:
                titleTxt.text = Manager.Language.GetString("MagicGirlPanel.titleTxt5");
                break;
            // Any other type leaves the title with its previous text.
            default:
                break;
        }
        //提示
        setting_info countInfo = Cache.SettingInfo["act_mgirl_add_num"];  //每次神力加1点
        tiptxt.text = String.Format(Manager.Language.GetString("MagicGirlPanel.tiptxt"), countInfo.value);

        //碎片换魔女条件
        if (!string.IsNullOrEmpty(Data.activity.actMagicGirl.exchange_req)) {
            // exchange_req is "key:count" pairs separated by semicolons, taken in order; for
            // "1:5;2:3;3:3;4:1" the four require labels read "/5", "/3", "/3" and "/1".
            string[] strInfo = Data.activity.actMagicGirl.exchange_req.Split(';');
            for (int i = 0; i < strInfo.Length; i++) {
                string[] str = strInfo[i].Split(':');
                // The leading slash is later removed by checkWord through Substring(1) before it
                // parses the number.
                reqList[i].text = "/" + str[1];
            }
        }

        //魔女碎片拥有图数量
        for (int i = 0; i < haveList.Count; i++)
        {
            // An owned count appears only when the key exists in itemsList; otherwise 0 is shown.
            if (Data.activity.actMagicGirl.itemsList.ContainsKey((i + 1).ToString()))
            {
                haveList[i].text = Data.activity.actMagicGirl.itemsList[(i + 1).ToString()].ToString();
            }
            else
            {
                haveList[i].text = "0";
            }
            // charsList must have keys "1" to "4", because a missing key throws here.
            wordList[i].text = Data.activity.actMagicGirl.charsList[(i + 1).ToString()].ToString();
        }


        //对话
        girlTxt1.text = string.Format("{0}{1}{2}{3}{4}", Manager.Language.GetString("MagicGirlPanel.girlTxt1.cd1"),wordList[0].text, "/", wordList[1].text, Manager.Language.GetString("MagicGirlPanel.girlTxt1.cd2"));
        // Like the line above, which joins pieces 1 and 2 with a slash, these two wrap pieces 3
        // and 4 alone in the same two localized fragments.
        girlTxt2.text = string.Format("{0}{1}{2}", Manager.Language.GetString("MagicGirlPanel.girlTxt1.cd1"), wordList[2].text, Manager.Language.GetString("MagicGirlPanel.girlTxt1.cd2"));
        girlTxt3.text = string.Format("{0}{1}{2}", Manager.Language.GetString("MagicGirlPanel.girlTxt1.cd1"), wordList[3].text, Manager.Language.GetString("MagicGirlPanel.girlTxt1.cd2"));

        //检查字碎片是否可兑换
        checkWord();

        //碎片换魔女奖励
        exchangeRes.show(ResInfo.str2item(Data.activity.actMagicGirl.exchange_res), true);

        // Each reward list must hold at least as many items as its slot list (three, two and two),
        // or the loops below index past the end.
        List<ItemInfo> itemInfo1 = ResInfo.str2itemList(Data.activity.actMagicGirl.res_1);
        List<ItemInfo> itemInfo2 = ResInfo.str2itemList(Data.activity.actMagicGirl.res_2);
        List<ItemInfo> itemInfo3 = ResInfo.str2itemList(Data.activity.actMagicGirl.res_3);
        for (int i = 0; i < resList1.Count; i++)
        {
            resList1[i].show(itemInfo1[i], true);
        }
        for (int i = 0; i < resList2.Count; i++)
        {
            resList2[i].show(itemInfo2[i], true);
        }
        for (int i = 0; i < resList3.Count; i++)
        {
            resList3[i].show(itemInfo3[i], true);
        }
        //魔女战斗挑战节点
        magicGirlItem1.show(1, Data.activity.actMagicGirl.cpi_1, checkPillage(1));
        // Each girl item gets its level, its cpi value and whether that level appears in
        // girlsList.
        magicGirlItem2.show(2, Data.activity.actMagicGirl.cpi_2, checkPillage(2));
        magicGirlItem3.show(3, Data.activity.actMagicGirl.cpi_3, checkPillage(3));

        //购买魔女卡按钮区域
        showBottom();

        //结束时间
        this.CancelInvoke("reduceTime");
        // Calling it once right away fills the label before the first tick one second later; the
        // cancel just before prevents a second timer from stacking when info arrives again.
        reduceTime();
        this.InvokeRepeating("reduceTime", 1f, 1f);

        //打开奖励面板
        if (needShowAward)
        {
            // Runs only after a fight or pillage reply; show() calls without one do not reopen the
            // popup.
            awardPanel.show(fightBackInfo);
            needShowAward = false;
        }
    }

    //底部显示
    private void showBottom()
    {
        // Level 1 shows the num from activity data, while levels 2 and 3 show counts of bag items,
        // so only the first figure changes when onBuy updates num.
        bottomTxt1.text = string.Format(Manager.Language.GetString("MagicGirlPanel.bottomTxt1"), Data.activity.actMagicGirl.num);
        bottomTxt2.text = string.Format(Manager.Language.GetString("MagicGirlPanel.bottomTxt2"), Data.bag.getItemCount("magical_girl_book_2"));
        bottomTxt3.text = string.Format(Manager.Language.GetString("MagicGirlPanel.bottomTxt3"), Data.bag.getItemCount("magical_girl_book_3"));

        // A purchase count of exactly 100 disables that level's +1 button.
        int buyInfo1 = Convert.ToInt32(Data.activity.actMagicGirl.buyList["1"].ToString());
        if (buyInfo1 == 100) {
            addNumBtn1.GetComponent<UIButton>().isEnabled = false;
        }
        int buyInfo2 = Convert.ToInt32(Data.activity.actMagicGirl.buyList["2"].ToString());
        if (buyInfo2 == 100)
        {
            addNumBtn2.GetComponent<UIButton>().isEnabled = false;
        }
        int buyInfo3 = Convert.ToInt32(Data.activity.actMagicGirl.buyList["3"].ToString());
        if (buyInfo3 == 100)
        {
            addNumBtn3.GetComponent<UIButton>().isEnabled = false;
        }
    }

    //检查魔女可否讨伐
    private bool checkPillage(int level)
    {
        // Linear scan; an empty girlsList returns false for every level.
        foreach(int pillageLevel in Data.activity.actMagicGirl.girlsList)
        {
            if (level == pillageLevel)
            {
                return true;
            }
        }
        return false;
    }

    //检查兑换神力卡
    private void checkWord()
    {
        // Counts how many of the four pieces meet their requirement; for owned 6 against "/5" the
        // label turns green and n goes up, while owned 2 against "/3" turns red.
        int n = 0;
        for (int i = 0; i < 4; i++)
        {
            // A label text that is not a plain number makes this parse throw.
            if (Convert.ToInt32(haveList[i].text) >= Convert.ToInt32(reqList[i].text.Substring(1)))
            {
                // The colour prefix makes the label text unparsable, so haveList must be reset
                // from the data before this method runs again.
                haveList[i].text = "[00FF00]" + haveList[i].text;
                n++;
            }
            else {
                haveList[i].text = "[FF0000]" + haveList[i].text;
            }
        }
        //4个字碎片齐全，可以兑换神力卡
        if (n == 4)
        {
            // The exchange button and its glow are enabled only when all four pieces are met, and
            // both are turned off otherwise.
            exchangeBtn.GetComponent<UIButton>().isEnabled = true;
            roundLight.SetActive(true);
        }
        else
        {
            exchangeBtn.GetComponent<UIButton>().isEnabled = false;
            roundLight.SetActive(false);
        }
    }

    private void reduceTime()
    {
        // While the activity runs, the label shows time left until end_time and until close_time,
        // both as offsets from the local time.
        if (Data.activity.actMagicGirl.start_time <= Data.role.local_time && Data.role.local_time <= Data.activity.actMagicGirl.end_time)
        {
            int time = Data.activity.actMagicGirl.end_time - Data.role.local_time;
            int remainTime = Data.activity.actMagicGirl.close_time - Data.role.local_time;
            // The remaining time picks the format string: 86400 or less uses endTimeTxt and
            // anything larger uses endTimeTxt2, so 90000 left selects endTimeTxt2.
            if (time <= 86400)
            {
                endTimeTxt.text = string.Format(Manager.Language.GetString("MagicGirlPanel.endTimeTxt"), StringUtil.timeFormat(time, true, true), StringUtil.timeFormat(remainTime, true, true));
            }
            else
            {
                endTimeTxt.text = string.Format(Manager.Language.GetString("MagicGirlPanel.endTimeTxt2"), StringUtil.timeFormat(time, true, true), StringUtil.timeFormat(remainTime, true, true));
            }

        }
        else if (Data.activity.actMagicGirl.end_time <= Data.role.local_time && Data.role.local_time <= Data.activity.actMagicGirl.close_time)
        {
            // Between end and close only the close countdown is shown and the end mark appears;
            // the timer keeps running.
            int time = Data.activity.actMagicGirl.close_time - Data.role.local_time;
            endTimeTxt.text = string.Format(Manager.Language.GetString("MagicGirlPanel.endTimeTxt3"), StringUtil.timeFormat(time, true, true));

            endSign.SetActive(true);
        }
        else
        {
            // Reached before start_time or after close_time, which marks the activity over for
            // good and stops the timer.
            endTimeTxt.text = Manager.Language.GetString("MagicGirlPanel.endTimeTxt4");
            endSign.SetActive(true);

            //菜单显示魔女活动时间消失
            Data.role.mgirl_type = 0;
            // Hides the activity's entry button on the index panel and repositions the grid to
            // close the gap.
            main.indexPanel.giftBtn11.SetActive(false);
            main.indexPanel.giftGrid.Reposition();
            this.CancelInvoke("reduceTime");
        }
    }

    /// <summary>
    /// Fills the shared result object from a fight or pillage reply's data; msg must hold level,
    /// num, an array res and an object item.
    /// </summary>
    private void initFightBackInfo(JsonData msg)
    {
        if (fightBackInfo == null)
        {
            fightBackInfo = new FightBackInfo();
        }
        fightBackInfo.level = (int)msg["level"];
        fightBackInfo.num = (int)msg["num"];
        fightBackInfo.res = msg["res"];
        // Both lists are rebuilt fresh on each call, so entries from an earlier result never
        // remain.
        fightBackInfo.resList = new List<string>();
        for (int i = 0; i < fightBackInfo.res.Count; i++)
        {
            fightBackInfo.resList.Add(fightBackInfo.res[i].ToString());
        }
        fightBackInfo.item = msg["item"];
        fightBackInfo.itemList = new Hashtable();
        foreach (DictionaryEntry de in fightBackInfo.item as IDictionary)
        {
            fightBackInfo.itemList.Add(de.Key, de.Value);
        }
    }
}
