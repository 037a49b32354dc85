/*
 * Lists unequipped runes for breakdown and lets the player pick several. It asks the server first
 * for the yield and then to break the runes down. Each row toggle calls setRune, which rebuilds
 * the comma list of selected ids and sends it for a yield quote; UpdateDownTxt writes that quote
 * to the stone label. The confirm button sends the same list to resolve, and the reply removes
 * those runes and rebuilds the list through show. A quality, shape and suit filter set by
 * SelectRuneList is remembered and applied again by show.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using LitJson;

public class RuneDecPanel : BaseMonoBehaviour {

    public LoopScrollView list;
    public UILabel topLeftTxt;
    public GameObject btnDec;
    public UILabel hinotamaTxt;
    public UILabel kinotamaTxt;
    public UILabel mizunotamaTxt;
    public UILabel enchant_stoneTxt;
    public RuneOtherPanel otherPanel;

    UILabel emptyTxt;

    bool isSel;

    int currentQuality, currentShape, currentSuit;
    List<int> selRuneId;

    string resID;
    public UILabel topTxt;
    public UILabel BtnResTxt;
    public UILabel tipTxt;

    private void Awake()
    {
        topTxt.text = Manager.Language.GetString("RuneDecPanel.topTxt");
        BtnResTxt.text = Manager.Language.GetString("RuneDecPanel.BtnResTxt");

        setting_info settingInfo1 = Cache.SettingInfo["wow_rune_resolve_per"];
        setting_info settingInfo = Cache.SettingInfo["wow_rune_resolve_des"];
       // Regex.Unescape turns escape sequences stored in the setting text, such as \n, into real
       // characters.
       tipTxt.text = Regex.Unescape(settingInfo.value);
        

        UIEventListener.Get(btnDec).onClick = this.OnClicked;
        emptyTxt = transform.Find("emptyTxt").GetComponent<UILabel>();
        emptyTxt.text = Manager.Language.GetString("RuneDecPanel.emptyTxt");
    }

    void OnClicked(GameObject go)
    {
        // The dialog shows how many runes are selected and the quoted stone yield; resID is sent
        // only when the player confirms.
        Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("RuneDecPanel.DecTip1"), selRuneId.Count , enchant_stoneTxt.text),
            (bool yes) =>
            {
                if (yes)
                {
                    JsonData msgData = new JsonData();
                    msgData["id"] = resID;
                    Socket.Send(CMD.WorldWar_resolveRune, msgData);
                }
            }
         );

    }
    void OnEnable()
    {
        otherPanel.Reset(3);
        // Clearing the filter flag makes the next show list every unequipped rune.
        isSel = false;
        if (Socket)
        {
            // The callbacks added here are removed in OnDisable with the same methods, so replies
            // reach only an active panel.
            Socket.addCallBack(CMD.WorldWar_resolveRune, OnRefreshRune);
            Socket.addCallBack(CMD.WorldWar_resolveRes, UpdateDownTxt);
        }

    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_resolveRune, OnRefreshRune);
            Socket.removeCallBack(CMD.WorldWar_resolveRes, UpdateDownTxt);
        }

        // The selection flags live on the shared rune records, so clearing them keeps a later
        // visit from showing runes still ticked.
        if(Data == null) { return; }
        //全部重置为没有选中
        for (int i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            WorldWarRuneData.RuneInfo info = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
            info.decSelect = false;
        }
    }

    public void setRune(int id,bool add)
    {
        // resID is rebuilt on every toggle: selecting 12 and then 40 gives "12,40", and
        // deselecting 12 afterwards gives "40".
        resID = "";
        if (add)
        {
            selRuneId.Add(id);
        }else if (selRuneId.Contains(id))
        {
            selRuneId.Remove(id);
        }
        JsonData msgData = new JsonData();
        for (int i = 0; i < selRuneId.Count; i++)
        {
            if (i==0)
            {
                resID += selRuneId[i];
            }else
            {
                resID += "," + selRuneId[i];
            }
        }
        msgData["id"] = resID;
        // Every toggle, including one that empties the selection, asks the server for a new yield
        // quote.
        Socket.Send(CMD.WorldWar_resolveRes, msgData);

    }

    private void UpdateDownTxt(JsonData msg)
    {
        string resStr = msg["data"]["res"].ToString();
        ResInfo info = ResInfo.str2info(resStr);
        // A res string that parses to null shows a yield of 0.
        int count = (info != null) ? info.num : 0;
        enchant_stoneTxt.text = count.ToString();
    }

    void OnRefreshRune(JsonData msg)
    {
        // The reply names the runes broken down, one id or the list sent ("12,40"); they leave
        // the list, which is rebuilt; with a filter active this reapplies it.
        Data.worldwarrune.removeRunes(msg["data"]["id"].ToString());
        show();
    }

    public void show()
    {
        // A new list drops the previous selection, its id list and its yield, filter or not; the
        // rune flags are not cleared here, though OnDisable clears them.
        selRuneId = new List<int>();
        resID = "";
        enchant_stoneTxt.text ="0";
        // The top label shows enchant stones owned.
        topLeftTxt.text = Data.bag.getItemCount("enchant_stone").ToString();
        // With a filter active, the filtered build replaces the full one, and the empty label
        // keeps its previous state.
        if (isSel)
        {
            SelectRuneList(currentQuality, currentShape, currentSuit);
            return;
        }
        list.removeItems();
        List<LoopItemData> items = new List<LoopItemData>();
        bool noRunes = true;
        for (int i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            WorldWarRuneData.RuneInfo info = (WorldWarRuneData.RuneInfo)Data.worldwarrune.runeList[i];
            // heroid 0 marks a rune not equipped on a hero; both builds skip equipped runes.
            if (info.heroid == 0)
            {
                // noRunes turns false once any rune is listed, so the empty label shows only when
                // none are.
                noRunes = false;
                LoopItemData item = new RuneDecItemData(info);
                items.Add(item);
            }
        }

        list.Init(items, OnItemInit);
        list.Reposition();
        emptyTxt.gameObject.SetActive(noRunes);
    }

    public void SelectRuneList(int quality, int shape, int suit)
    {
        list.removeItems();
        List<LoopItemData> items = new List<LoopItemData>();
        bool allQ = quality == 0;
        bool allS = shape == 0;
        bool allG = suit == 0;
        currentQuality = quality;
        currentShape = shape;
        currentSuit = suit;
        // The filter counts as active unless all three arguments are 0, and 0 means any value, so
        // (2, 0, 0) keeps only quality 2 runes of every shape and suit.
        isSel = !(allQ && allS && allG);
        for (int i = 0; i < Data.worldwarrune.runeList.Count; i++)
        {
            WorldWarRuneData.RuneInfo item =(WorldWarRuneData.RuneInfo) Data.worldwarrune.runeList[i];
            if (item.heroid == 0)
            {
                wow_rune_info runeInfo = Cache.WowRuneInfoList[item.sysid];
                bool needQ = (allQ || runeInfo.quality == quality);
                bool needS = (allS || runeInfo.shape == shape);
                bool needG = (allG || runeInfo.suit_id == suit);
                if (needQ && needS && needG)
                {
                    LoopItemData itemData = new RuneDecItemData(item);
                    items.Add(itemData);
                }
            }
        }
        list.Init(items, OnItemInit);
        list.Reposition();
    }

    private void OnItemInit(LoopItemObject item, LoopItemData data, int index)
    {
        // A data item of any other type leaves the widget unchanged.
        RuneDecItemData itemData = data as RuneDecItemData;
        RuneDecItem widget = item.widget.GetComponent<RuneDecItem>();
        if (itemData != null)
        {
            widget.show(itemData.hInfo, this);
        }
    }

    /// <summary>
    /// Wraps a rune record so the loop scroll view can hold it as LoopItemData.
    /// </summary>
    public class RuneDecItemData : LoopItemData
    {
        public WorldWarRuneData.RuneInfo hInfo;

        public RuneDecItemData(WorldWarRuneData.RuneInfo _hInfo)
        {
            this.hInfo = _hInfo;
        }
    }

}
