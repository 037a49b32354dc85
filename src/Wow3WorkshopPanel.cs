/*
 * Hosts the four workshop slot items and the counters for the three resources and the accelerate
 * item. OnEnable registers socket callbacks and asks for tech data. onTech stores the science list
 * and only then asks for workshop data, because slot items read that list when computing the
 * speed-up time. InitWorkShop stores the workshop data and ShowItems matches records to slots.
 * Make, pick and speed replies go to items[slot - 1] and refresh the counters. OnDisable
 * unregisters the callbacks and puts the items back at their start poses, so the slide-in plays
 * again on the next open.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;

public class Wow3WorkshopPanel : BaseMonoBehaviour {
    public UIButton btnClose;
    public GameObject mizunotama;
    public GameObject hinotama;
    public GameObject kinotama;
    public GameObject wow_rune_accelerate;

    public UILabel[] hasTxts;
    public List<Wow3WorkshopItem> items;
    private int maxNum = 0;

    public UILabel texTxt;
    public UILabel tabTxt;
    public UILabel bubbleTxt;
    public void Awake()
    {
        texTxt.text = Manager.Language.GetString("Wow3WorkshopPanel.texTxt");
        tabTxt.text = Manager.Language.GetString("Wow3WorkshopPanel.tabTxt");
        bubbleTxt.text = Manager.Language.GetString("Wow3WorkshopPanel.bubbleTxt");
        UIEventListener.Get(btnClose.gameObject).onClick = OnClicked;

        // The tooltip looks up Cache.ItemList by the pressed object's name, so these four objects
        // must be named after item keys.
        UIEventListener.Get(mizunotama).onPress = OnPressed;
        UIEventListener.Get(hinotama).onPress = OnPressed;
        UIEventListener.Get(kinotama).onPress = OnPressed;
        UIEventListener.Get(wow_rune_accelerate).onPress = OnPressed;
    }

    private void OnPressed(GameObject go, bool state) {
        if (state) {
            item_info item = Cache.ItemList[go.name];
            string text = item.name + "\n" + item.desc;
            UITooltip.Show(text);
        } else {
            UITooltip.Hide();
        }
    }

    private void OnClicked(GameObject go) {
        if (btnClose.gameObject == go) {
            main.hideWorkShopPanel();
            main.showWorldWarPanel();
        }
    }

    void OnEnable() {
        if (Socket) {
            Socket.addCallBack(CMD.WorldWar_workshop, InitWorkShop);
            Socket.addCallBack(CMD.WorldWar_makeRune, OnMakeRune);
            Socket.addCallBack(CMD.WorldWar_pickRune, OnPickEnd);
            Socket.addCallBack(CMD.WorldWar_speedRune, OnSpeed);
            Socket.addCallBack(CMD.WorldWar_tech, onTech);
        }
       
        // The send sits outside the Socket check. Tech comes before workshop so that
        // Data.worldWar.scienceList is filled before any slot computes its speed-up time.
        Socket.Send(CMD.WorldWar_tech);
    }

    private void onTech(JsonData msg)
    {
        Data.worldWar.initScienceList(msg["data"]);
        Socket.Send(CMD.WorldWar_workshop);
    }

    private void OnSpeed(JsonData msg) {
        Tip.show(Manager.Language.GetString("Wow3WorkshopPanel.onSpeed"), 20);
        int slot = (int)msg["data"]["slot"];
        int done = (int)msg["data"]["done"];
        int expire = (int)msg["data"]["expire"];
        // Slots from the server are 1-based, while items is 0-based.
        items[slot - 1].OnSpeed(expire, done);
        OnRefreh();
    }

    private void OnPickEnd(JsonData msg) {
        int slot = (int)msg["data"]["slot"];
        // A picked slot is redrawn as empty and unlocked.
        items[slot - 1].show(null, false, slot);
    }

    private void OnMakeRune(JsonData msg) {
        int slot = (int)msg["data"]["slot"];
        int type = (int)msg["data"]["type"];
        int expire = (int)msg["data"]["expire"];
        items[slot - 1].OnRefresh(type, expire);
        OnRefreh();
    }

    void OnDisable() {
        if (Socket) {
            Socket.removeCallBack(CMD.WorldWar_workshop, InitWorkShop);
            Socket.removeCallBack(CMD.WorldWar_makeRune, OnMakeRune);
            Socket.removeCallBack(CMD.WorldWar_pickRune, OnPickEnd);
            Socket.removeCallBack(CMD.WorldWar_speedRune, OnSpeed);
            Socket.removeCallBack(CMD.WorldWar_tech, onTech);
        }

        // These start poses sit 40 to 50 units inward from the resting positions in the item's
        // vecs and are tilted 111 degrees, which the item's show animation undoes. The list needs
        // at least four entries.
        if (items != null) {
            if(items[0])
            {
                items[0].transform.localPosition = new Vector3(-360, -85, 0);
                items[0].transform.localEulerAngles = new Vector3(0, 0, 111);
                items[0].number.transform.localPosition = new Vector3(-180, 35, 0);
                items[0].completeGo.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            }
            if(items[1])
            {
                items[1].transform.localPosition = new Vector3(410, -85, 0);
                items[1].transform.localEulerAngles = new Vector3(0, 0, -111);
                items[1].number.transform.localPosition = new Vector3(-255, 35, 0);
                items[1].completeGo.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            }
            if(items[2])
            {
                items[2].transform.localPosition = new Vector3(-360, -330, 0);
                items[2].transform.localEulerAngles = new Vector3(0, 0, 111);
                items[2].number.transform.localPosition = new Vector3(-180, 35, 0);
                items[2].completeGo.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            }
            if(items[3])
            {
                items[3].transform.localPosition = new Vector3(400, -330, 0);
                items[3].transform.localEulerAngles = new Vector3(0, 0, -111);
                items[3].number.transform.localPosition = new Vector3(-255, 35, 0);
                items[3].completeGo.transform.localScale = new Vector3(0.1f, 0.1f, 1);
            }
        }
    }

    private void InitWorkShop(JsonData msg) {
        // max is the number of unlocked slots: with max 2, slots 3 and 4 are shown locked.
        maxNum = (int)msg["data"]["max"];
        Data.worldwarrune.InitWorkShop(msg["data"]);
        ShowItems();
    }

    private void ShowItems() {
        // The first record whose slot equals i + 1 is used; a slot with no record is drawn empty
        // with the same lock rule.
        for (int i = 0; i < items.Count; i++) {
            bool found = false;
            for (int j = 0; j < Data.worldwarrune.workShopList.Count; j++) {
                WorldWarRuneData.WorkShopInfo info = (WorldWarRuneData.WorkShopInfo)Data.worldwarrune.workShopList[j];
                if (info.slot == i + 1) {
                    found = true;
                    items[i].show(info, maxNum < i + 1, i + 1);
                    break;
                }
            }
            if (found == false) {
                items[i].show(null, maxNum < i + 1, i + 1);
            }
        }
    }

    public void show() {
        // The counters are filled before activation; SetActive(true) then fires OnEnable, which
        // starts the requests.
        OnRefreh();
        gameObject.SetActive(true);
    }

    private void OnRefreh() {
        // hasTxts must hold four labels in this order.
        hasTxts[0].text = Data.role.mizunotama.ToString();
        hasTxts[1].text = Data.role.hinotama.ToString();
        hasTxts[2].text = Data.role.kinotama.ToString();
        hasTxts[3].text = Data.bag.getItemCount("wow_rune_accelerate").ToString();
    }
}
