/*
 * Lets the player pick how many soldiers of five unit types to conscript for a troop. The troop
 * belongs to a host panel, either the barracks (armyPanel) or the fortress (fortPanel), and
 * armyPanel is checked first wherever both could be set. show redraws the five recruit items from
 * the host's upInfoList and the resource line from the public cost counters. The recruit button
 * packs the chosen counts into one string and sends a conscript command. While the panel is
 * enabled, socket callbacks apply the server's replies to conscription, cancellation and
 * completion to the world war data. Each reply makes the host recheck its troop and redraws this
 * panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class Wow3RecruitPanel : BaseMonoBehaviour
{
    /// <summary>
    /// These cost totals are public and are reset to zero by show. showResTxt prints each one as
    /// the first half of "cost/owned".
    /// </summary>
    public int costWood;    //需要的木材数
    public int costFood;    //需要的食物数
    public int costIron;    //需要的铁矿数
    public int costRock;    //需要的石材数

    public UILabel woodTxt;        //拥有的木材显示文本
    public UILabel foodTxt;        //拥有的食物显示文本
    public UILabel ironTxt;        //拥有的铁矿显示文本
    public UILabel rockTxt;        //拥有的石材显示文本

    public Transform Grid;         //兵种父节点
    public List<Wow3RecruitItem> itemList;  //兵种列表

    public GameObject recruitBtn;  //征召按钮
    public GameObject closeBtn;    //关闭按钮

    public UILabel prepareTxt;     //备注文本
    public UIToggle checkBox;       //复选框按钮

    //配置表
    private setting_info wow_conscription_cost_1;
    private setting_info wow_conscription_cost_2;
    private setting_info wow_conscription_cost_3;
    private setting_info wow_conscription_cost_4;
    private setting_info wow_conscription_cost_5;
    /// <summary>
    /// Parsed from the cost settings once during setup and exposed publicly, one list for each of
    /// the five unit types.
    /// </summary>
    public List<ItemInfo> costList1;    //1号兵种征召消费列表
    public List<ItemInfo> costList2;    //2号兵种征召消费列表
    public List<ItemInfo> costList3;    //3号兵种征召消费列表
    public List<ItemInfo> costList4;    //4号兵种征召消费列表
    public List<ItemInfo> costList5;    //5号兵种征召消费列表

    //兵营
    public Wow3ArmyPanel armyPanel;
    //要塞
    public Wow3FortDetailPanel fortPanel;
    //通用
    public Wow3RecTipPanel tipPanel;

    /// <summary>
    /// Guards setup the same way as in the tip panel: show calls Awake itself if Unity has not yet
    /// run it.
    /// </summary>
    private bool initAwake = false;

    private UILabel defaultTxt;
    private UILabel returnTxt;
    private UILabel recruitTxt;
    private UILabel defaultTxt1;

    void Awake()
    {
        if(initAwake == true)
        {
            return;
        }
        defaultTxt = transform.Find("downBg/bgi/Label").GetComponent<UILabel>();
        returnTxt = transform.Find("ReturnBtn/ReturnTxt").GetComponent<UILabel>();
        recruitTxt = transform.Find("recruitbtn/Label").GetComponent<UILabel>();
        defaultTxt1 = transform.Find("downBg/Label").GetComponent<UILabel>();
        defaultTxt.text = Manager.Language.GetString("Wow3RecruitPanel.defaultTxt", "");
        returnTxt.text = Manager.Language.GetString("Wow3RecruitPanel.returnTxt", "");
        recruitTxt.text = Manager.Language.GetString("Wow3RecruitPanel.recruitTxt", "");
        defaultTxt1.text = Manager.Language.GetString("Wow3RecruitPanel.defaultTxt1", "");
        itemList = new List<Wow3RecruitItem>();
        // Expects exactly five children named item1 to item5 under Grid. Index i in itemList is
        // paired with upInfoList[i] of the host panel in showItems.
        for (int i = 1; i <= 5; i++)
        {
            Wow3RecruitItem item = Grid.Find(string.Format("item{0}", i)).GetComponent<Wow3RecruitItem>();
            itemList.Add(item);
        }

        UIEventListener.Get(recruitBtn).onClick = onClick;
        // Clicking the checkbox only redraws the items and the resource line. Its value is read
        // later, when the request is sent.
        UIEventListener.Get(checkBox.gameObject).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;

        initCostList();

        initAwake = true;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == recruitBtn)
        {
            if (armyPanel != null)
            {
                // A troop whose count equals its max is full, and the request is refused with a
                // tip. If both host panels are set, both are checked.
                if (armyPanel._info.num == armyPanel._info.max)
                {
                    Tip.show(Manager.Language.GetString("Wow3RecruitPanel.recruitBtn.1", ""), 20);
                    return;
                }
            }
            if (fortPanel != null)
            {
                if (fortPanel._info.num == fortPanel._info.max)
                {
                    Tip.show(Manager.Language.GetString("Wow3RecruitPanel.recruitBtn.1", ""), 20);
                    return;
                }
            }
            // Only items with a nonzero count are included. Example: items (heroid 101, num 20),
            // (num 0) and (heroid 103, num 5) give "101:20;103:5".
            string list = string.Empty;
            for (int i = 0; i < itemList.Count; i++)
            {
                Wow3RecruitItem item = itemList[i];
                if (item.num != 0)
                {
                    if (list == string.Empty)
                    {
                        list = string.Format("{0}:{1}", item._troInfo.heroid, item.num);
                    }
                    else
                    {
                        list += string.Format(";{0}:{1}", item._troInfo.heroid, item.num);
                    }
                }
            }
            // When no item has a count, a tip is shown and nothing is sent.
            if (list != string.Empty)
            {
                JsonData data = new JsonData();
                // The troop id comes from the barracks if it is set, otherwise from the fortress.
                // With neither set, no troopid is added.
                if (armyPanel != null)
                {
                    data["troopid"] = armyPanel._info.id;
                }
                else if (fortPanel != null)
                {
                    data["troopid"] = fortPanel._info.id;
                }
                data["list"] = list;
                // The reserve flag is sent as 1 when the checkbox is ticked and 0 otherwise.
                data["reserve"] = checkBox.value == true ? 1 : 0;
                // The panel stays open here; OnConscript closes it when the reply arrives.
                Socket.Send(CMD.WorldWar_conscript, data, null);
            }
            else
            {
                Tip.show(Manager.Language.GetString("Wow3RecruitPanel.recruitBtn.2", ""), 20);
            }
        }
        else if (go == checkBox.gameObject)
        {
            showItems();
        }
        else if (go == closeBtn)
        {
            this.gameObject.SetActive(false);
            if (armyPanel != null)
            {
                armyPanel.showPanel();
            }
            else if (fortPanel != null)
            {
                fortPanel.showPanel();
            }
        }
    }

    void OnEnable()
    {
        // Callbacks are registered only while the panel is enabled. OnDisable removes the same
        // delegates, so replies that arrive while the panel is hidden are not handled here.
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_conscript, OnConscript);
            Socket.addCallBack(CMD.WorldWar_cancel, onCancel);
            Socket.addCallBack(CMD.WorldWar_conscriptdone, onConscriptDone);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_conscript, OnConscript);
            Socket.removeCallBack(CMD.WorldWar_cancel, onCancel);
            Socket.removeCallBack(CMD.WorldWar_conscriptdone, onConscriptDone);
        }
    }

    void OnConscript(JsonData msg)
    {
        Data.worldWar.initConscriptBack(msg["data"]);
        // For a reserve reply, the reserve count, max and expiry are copied into the shared
        // conscription state. Counts and expiries are then written straight into the troop's hero
        // list, whichever host panel is set. Otherwise each listed hero gets its pending
        // conscription and expiry in the host's own list.
        if (Data.worldWar.conBack.reserve == 1)
        {
            Data.worldWar.con.rnum = Data.worldWar.conBack.rnum;
            Data.worldWar.con.rmax = Data.worldWar.conBack.rmax;
            Data.worldWar.con.rexpire = Data.worldWar.conBack.rexpire;
            for (int i = 0; i < Data.worldWar.conBack.conList.Count; i++)
            {
                WorldWarData.ConscriptDetail con = Data.worldWar.conBack.conList[i];
                WorldWarData.NewTroopHeroInfo info = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[con.heroid];
                info.num = con.num;
                info.expire = con.expire;
            }
        }
        else
        {
            for (int i = 0; i < Data.worldWar.conBack.conList.Count; i++)
            {
                WorldWarData.ConscriptDetail con = Data.worldWar.conBack.conList[i];
                WorldWarData.NewTroopHeroInfo info = null;
                if (armyPanel != null)
                {
                    info = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[con.heroid];
                }
                else if (fortPanel != null)
                {
                    info = (WorldWarData.NewTroopHeroInfo)fortPanel._info.heroList[con.heroid];
                }
                // Each con.heroid is looked up without a Contains check, unlike in
                // onConscriptDone.
                info.conscript = con.conscript;
                info.expire = con.expire;
            }
        }
        if (armyPanel != null)
        {
            armyPanel.checkTroopInfo();
        }
        else if (fortPanel != null)
        {
            fortPanel.checkTroopInfo();
        }
        // show activates and redraws the panel before it is hidden again. Hiding it fires
        // OnDisable, which removes the socket callbacks, and then the host panel is shown, as with
        // the close button.
        show();
        this.gameObject.SetActive(false);
        if (armyPanel != null)
        {
            armyPanel.showPanel();
        }
        else if (fortPanel != null)
        {
            fortPanel.showPanel();
        }
    }

    /// <summary>
    /// The reply maps hero ids to their new soldier counts. Ids missing from the host's list are
    /// skipped, and the panel refreshes only if at least one id matched. Example:
    /// {"101":30,"999":5} with hero 999 unknown sets hero 101 to 30, clears its conscription and
    /// expiry, and leaves matched at 1.
    /// </summary>
    void onConscriptDone(JsonData msg)
    {
        int matched = 0;
        IDictionary result = msg["data"]["list"];
        IDictionaryEnumerator enu = result.GetEnumerator();
        while (enu.MoveNext())
        {
            // Keys and values are converted through their string form, so ids sent as numeric
            // strings parse as well.
            int key = Convert.ToInt32(enu.Key.ToString());
            int value = Convert.ToInt32(enu.Value.ToString());
            WorldWarData.NewTroopHeroInfo hero = null;
            if (armyPanel != null && Data.worldWar.troop.heroList.Contains(key))
            {
                hero = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[key];
            }
            else if (fortPanel != null && fortPanel._info.heroList.Contains(key))
            {
                hero = (WorldWarData.NewTroopHeroInfo)fortPanel._info.heroList[key];
            }
            if (hero != null)
            {
                hero.num = value;
                hero.conscript = 0;
                hero.expire = 0;
                matched++;
            }
        }
        if (matched != 0)
        {
            if (armyPanel != null)
            {
                armyPanel.checkTroopInfo();
            }
            else if (fortPanel != null)
            {
                fortPanel.checkTroopInfo();
            }
            show();
        }
    }

    void onCancel(JsonData msg)
    {
        // The hero id is read by an explicit cast of the JsonData value to int.
        int heroid = (int)msg["data"]["heroid"];
        WorldWarData.NewTroopHeroInfo info = null;
        if (armyPanel != null)
        {
            info = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[heroid];
        }
        else if (fortPanel != null)
        {
            info = (WorldWarData.NewTroopHeroInfo)fortPanel._info.heroList[heroid];
        }
        // The cancelled hero's pending conscription and expiry are cleared; its soldier count is
        // not changed.
        info.conscript = 0;
        info.expire = 0;
        if (armyPanel != null)
        {
            armyPanel.checkTroopInfo();
        }
        else if (fortPanel != null)
        {
            fortPanel.checkTroopInfo();
        }
        show();
    }

    public void show()
    {
        // As in the tip panel, setup runs here if the panel has never been active.
        if (!initAwake)
        {
            Awake();
        }
        this.gameObject.SetActive(true);
        if (armyPanel != null)
        {
            prepareTxt.text = string.Format(Manager.Language.GetString("Wow3RecruitPanel.prepareTxt", ""), Data.worldWar.con.rnum);
            // For the barracks, the reserve text shows the current reserve count and the checkbox
            // is unticked on every show. For the fortress, the checkbox is hidden instead.
            checkBox.value = false;
        }
        else
        {
            checkBox.gameObject.SetActive(false);
        }
        // 初始化为0
        costWood = 0;
        costFood = 0;
        costIron = 0;
        costRock = 0;

        // Redrawing the items also refreshes the resource line, so the counters just reset to zero
        // show as "0/owned".
        showItems();
    }

    //初始化消费兵种表
    void initCostList()
    {
        // Unlike the tip panel, all five settings are parsed into cost lists right away.
        wow_conscription_cost_1 = Cache.SettingInfo["wow_conscription_cost_1"];
        wow_conscription_cost_2 = Cache.SettingInfo["wow_conscription_cost_2"];
        wow_conscription_cost_3 = Cache.SettingInfo["wow_conscription_cost_3"];
        wow_conscription_cost_4 = Cache.SettingInfo["wow_conscription_cost_4"];
        wow_conscription_cost_5 = Cache.SettingInfo["wow_conscription_cost_5"];
        costList1 = ResInfo.str2itemList(wow_conscription_cost_1.value);
        costList2 = ResInfo.str2itemList(wow_conscription_cost_2.value);
        costList3 = ResInfo.str2itemList(wow_conscription_cost_3.value);
        costList4 = ResInfo.str2itemList(wow_conscription_cost_4.value);
        costList5 = ResInfo.str2itemList(wow_conscription_cost_5.value);
    }

    //显示兵种列表
    void showItems()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (armyPanel != null)
            {
                // A unit type at or above its max gets both slider colliders disabled, so its
                // count cannot be dragged. The else branch turns them back on, because the same
                // items are reused across shows.
                if (armyPanel.upInfoList[i].num >= armyPanel.upInfoList[i].max)
                {
                    itemList[i].slider.thumb.GetComponent<BoxCollider>().enabled = false;
                    itemList[i].slider.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    itemList[i].slider.thumb.GetComponent<BoxCollider>().enabled = true;
                    itemList[i].slider.GetComponent<BoxCollider>().enabled = true;
                }
                // Reads upInfoList by the item index, so the host's list must have at least as
                // many entries as itemList.
                itemList[i].show(armyPanel.upInfoList[i]);
            }
            else if (fortPanel != null)
            {
                if (fortPanel.upInfoList[i].num >= fortPanel.upInfoList[i].max)
                {
                    itemList[i].slider.thumb.GetComponent<BoxCollider>().enabled = false;
                    itemList[i].slider.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    itemList[i].slider.thumb.GetComponent<BoxCollider>().enabled = true;
                    itemList[i].slider.GetComponent<BoxCollider>().enabled = true;
                }
                itemList[i].show(fortPanel.upInfoList[i]);
            }
        }
        showResTxt();
    }

    //显示资源
    public void showResTxt()
    {
        // Example: costWood 1200 with 5000 wood owned shows "1200/5000", each number formatted by
        // StringUtil.formatCount.
        woodTxt.text = string.Format("{0}/{1}", StringUtil.formatCount(costWood), StringUtil.formatCount(Data.role.wood));
        foodTxt.text = string.Format("{0}/{1}", StringUtil.formatCount(costFood), StringUtil.formatCount(Data.role.food));
        ironTxt.text = string.Format("{0}/{1}", StringUtil.formatCount(costIron), StringUtil.formatCount(Data.role.iron));
        rockTxt.text = string.Format("{0}/{1}", StringUtil.formatCount(costRock), StringUtil.formatCount(Data.role.rock));
    }
}
