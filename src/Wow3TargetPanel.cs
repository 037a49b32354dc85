/*
 * Drives a tabbed world-war target screen in which a side menu of tab buttons switches which one
 * of five child panels is active. Four tabs ask the server for a target list with a type from 1 to
 * 4. The one reply callback registered in OnEnable always routes the answer to the wonderful-rank
 * panel, so the list shown depends only on the last request sent. Other tabs call show on their
 * child panel and then make it the only active one. The opening screen calls show(panel) to set
 * tab visibility and tip markers from Data.worldWar, and disabling this panel hands back to that
 * screen's tip check.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;

public class Wow3TargetPanel : BaseMonoBehaviour {
    /// <summary>
    /// The five child panels that showPanel toggles. The list is built at the end of InitPanel, so
    /// the public panel references must already be assigned when Awake runs.
    /// </summary>
    private List<GameObject> panels;
    private GameObject returnBtn = null;
    private UILabel titleTxt = null;

    private GameObject tabBtn1 = null;
    private GameObject tabBtn10 = null;
    private GameObject tabBtn13 = null;
    private GameObject tabBtn14 = null;
    private GameObject tabBtn2 = null;
    private GameObject tabBtn12 = null;
    private UIGrid btnGrid = null;
    private GameObject tabBtn3 = null;
    private GameObject tabBtn4 = null;
    private GameObject tabBtn5 = null;
    private GameObject tabBtn6 = null;
    private GameObject tabBtn7 = null;
    private GameObject tabBtn8 = null;
    private GameObject tabBtn9 = null;
    private GameObject tabBtn11 = null;
    /// <summary>
    /// Red-dot markers on the tabs. show sets them from Data.worldWar.tipsList, and each is cleared
    /// locally when its tab is clicked.
    /// </summary>
    private GameObject tipSign1 = null;
    private GameObject tipSign10 = null;
    private GameObject tipSign13 = null;
    private GameObject tipSign14 = null;
    private GameObject tipSign4 = null;
    private UILabel tabBtnTxt1 = null;
    private UILabel tabBtnTxt10 = null;
    private UILabel tabBtnTxt13 = null;
    private UILabel tabBtnTxt14 = null;
    private UILabel tabBtnTxt3 = null;
    private UILabel tabBtnTxt4 = null;
    private UILabel tabBtnTxt5 = null;
    public Wow3WonderfulRankPanel wonderPanel;
    public Wow3RuleMsgPanel ruleMsgPanel;
    public WowCityRankPanel cityRankPanel;
    public WowLoginRewardPanel loginRewardPanel;
    public WowSeasonPanel SeasonPanel;
    /// <summary>
    /// The opening world-war panel passed to show. It stays null until show is called, and
    /// OnDisable checks it before asking that panel to recheck its target tips.
    /// </summary>
    private WorldWarPanel _panel;
    void Awake() {
        InitPanel();
    }

    private void InitPanel() {
        // Every lookup uses a fixed hierarchy path. If a child is renamed or moved, Find returns
        // null, the .gameObject access throws and Awake stops.
        returnBtn = transform.Find("returnBtn").gameObject;
        titleTxt = transform.Find("bg/titleTxt").GetComponent<UILabel>();
        tabBtn1 = transform.Find("menuBg/Scroll View/btnGrid/tabBtn1").gameObject;
        tabBtn10 = transform.Find("menuBg/Scroll View/btnGrid/tabBtn10").gameObject;
        tabBtn13 = transform.Find("menuBg/Scroll View/btnGrid/tabBtn13").gameObject;
        tabBtn14 = transform.Find("menuBg/Scroll View/btnGrid/tabBtn14").gameObject;
        // Tabs 2 and 12 sit directly under menuBg, outside the scrolling grid that holds the other
        // tabs.
        tabBtn2 = transform.Find("menuBg/tabBtn2").gameObject;
        tabBtn12 = transform.Find("menuBg/tabBtn12").gameObject;
        btnGrid = transform.Find("menuBg/Scroll View/btnGrid").GetComponent<UIGrid>();
        tabBtn3 = transform.Find("menuBg/Scroll View/btnGrid/tabBtn3").gameObject;
        tabBtn4 = transform.Find("menuBg/Scroll View/btnGrid/tabBtn4").gameObject;
        tabBtn5 = transform.Find("menuBg/Scroll View/btnGrid/tabBtn5").gameObject;
        tabBtn6 = transform.Find("menuBg/Scroll View/btnGrid/tabBtn6").gameObject;
        tabBtn7 = transform.Find("menuBg/Scroll View/btnGrid/tabBtn7").gameObject;
        tabBtn8 = transform.Find("menuBg/Scroll View/btnGrid/tabBtn8").gameObject;
        tabBtn9 = transform.Find("menuBg/Scroll View/btnGrid/tabBtn9").gameObject;
        tabBtn11 = transform.Find("menuBg/Scroll View/btnGrid/tabBtn11").gameObject;
        // Only tabs 1, 10, 13, 14 and 4 have a tip marker. Only tabs 1, 10, 13, 14, 3, 4 and 5 get
        // a localized label here; the rest keep the text the prefab holds.
        tipSign1 = tabBtn1.transform.Find("Animation/tipNum").gameObject;
        tipSign10 = tabBtn10.transform.Find("Animation/tipNum").gameObject;
        tipSign13 = tabBtn13.transform.Find("Animation/tipNum").gameObject;
        tipSign14 = tabBtn14.transform.Find("Animation/tipNum").gameObject;
        tipSign4 = tabBtn4.transform.Find("Animation/tipNum").gameObject;
        tabBtnTxt1 = tabBtn1.transform.Find("Animation/Label").GetComponent<UILabel>();
        tabBtnTxt10 = tabBtn10.transform.Find("Animation/Label").GetComponent<UILabel>();
        tabBtnTxt13 = tabBtn13.transform.Find("Animation/Label").GetComponent<UILabel>();
        tabBtnTxt14 = tabBtn14.transform.Find("Animation/Label").GetComponent<UILabel>();
        tabBtnTxt3 = tabBtn3.transform.Find("Animation/Label").GetComponent<UILabel>();
        tabBtnTxt4 = tabBtn4.transform.Find("Animation/Label").GetComponent<UILabel>();
        tabBtnTxt5 = tabBtn5.transform.Find("Animation/Label").GetComponent<UILabel>();
        tabBtnTxt1.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt.1");
        tabBtnTxt10.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt.2");
        tabBtnTxt13.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt.3");
        tabBtnTxt14.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt.4");
        tabBtnTxt3.text = Manager.Language.GetString("Wow3RuleMsgPanel.titleTxt");
        tabBtnTxt4.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt.5");
        tabBtnTxt5.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt.6");
        // Every button shares onMouseClick, which tells them apart by comparing references.
        UIEventListener.Get(returnBtn).onClick = onMouseClick;
        UIEventListener.Get(tabBtn2).onClick = onMouseClick;
        UIEventListener.Get(tabBtn12).onClick = onMouseClick;
        UIEventListener.Get(tabBtn1).onClick = onMouseClick;
        UIEventListener.Get(tabBtn3).onClick = onMouseClick;
        UIEventListener.Get(tabBtn4).onClick = onMouseClick;
        UIEventListener.Get(tabBtn5).onClick = onMouseClick;
        UIEventListener.Get(tabBtn6).onClick = onMouseClick;
        UIEventListener.Get(tabBtn7).onClick = onMouseClick;
        UIEventListener.Get(tabBtn8).onClick = onMouseClick;
        UIEventListener.Get(tabBtn9).onClick = onMouseClick;
        UIEventListener.Get(tabBtn10).onClick = onMouseClick;
        UIEventListener.Get(tabBtn11).onClick = onMouseClick;
        UIEventListener.Get(tabBtn13).onClick = onMouseClick;
        UIEventListener.Get(tabBtn14).onClick = onMouseClick;
        panels = new List<GameObject> {
            wonderPanel.gameObject,
            ruleMsgPanel.gameObject,
            cityRankPanel.gameObject,
            loginRewardPanel.gameObject,
            SeasonPanel.gameObject
        };
    }

    void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Return hides this screen and reopens the world-war panel. Hiding triggers OnDisable,
        // which runs the tip check on _panel.
        if (go == returnBtn) {
            gameObject.SetActive(false);
            main.showWorldWarPanel();
        } else if (go == tabBtn2) {
            // Tabs 2, 12, 7, 8, 9 and 11 only write the button to the log.
            Debug.Log(tabBtn2);
        } else if (go == tabBtn12) {
            Debug.Log(tabBtn12);
        } else if (go == tabBtn1) {
            // Tabs 1, 10, 13 and 14 request list types 1, 2, 3 and 4. The rank panel is not shown
            // here but in targetShow once the reply arrives, so until then the previously active
            // panel stays visible.
            JsonData send = new JsonData();
            send["type"] = 1;
            Socket.Send(CMD.WorldWar_getTargetList, send);
            tipSign1.SetActive(false);
        } else if (go == tabBtn3) {
            // The rule panel has no show call; it only becomes the active panel.
            showPanel(ruleMsgPanel.gameObject);
        } else if (go == tabBtn4) {
            // Tab 4 clears its marker before filling and showing the login-reward panel.
            tipSign4.SetActive(false);
            loginRewardPanel.show();
            showPanel(loginRewardPanel.gameObject);
        } else if (go == tabBtn5) {
            cityRankPanel.show();
            showPanel(cityRankPanel.gameObject);
        } else if (go == tabBtn6) {
            SeasonPanel.show();
            showPanel(SeasonPanel.gameObject);
        } else if (go == tabBtn7) {
            Debug.Log(tabBtn7);
        } else if (go == tabBtn8) {
            Debug.Log(tabBtn8);
        } else if (go == tabBtn9) {
            Debug.Log(tabBtn9);
        } else if (go == tabBtn10) {
            JsonData send = new JsonData();
            send["type"] = 2;
            Socket.Send(CMD.WorldWar_getTargetList, send);
            tipSign10.SetActive(false);
        } else if (go == tabBtn11) {
            Debug.Log(tabBtn11);
        } else if (go == tabBtn13) {
            JsonData send = new JsonData();
            send["type"] = 3;
            Socket.Send(CMD.WorldWar_getTargetList, send);
            tipSign13.SetActive(false);
        } else if (go == tabBtn14) {
            JsonData send = new JsonData();
            send["type"] = 4;
            Socket.Send(CMD.WorldWar_getTargetList, send);
            tipSign14.SetActive(false);
        }
    }

    /// <summary>
    /// Registers the reply handler before sending, then requests the type-1 list at once, so the
    /// first tab's content loads every time the screen opens.
    /// </summary>
    public void OnEnable() {
        if (Socket) {
            Socket.addCallBack(CMD.WorldWar_getTargetList, targetShow);
        }
        JsonData send = new JsonData();
        send["type"] = 1;
        Socket.Send(CMD.WorldWar_getTargetList, send);
    }

    /// <summary>
    /// Removing the callback stops a hidden panel from reacting to later target-list replies.
    /// </summary>
    public void OnDisable() {
        if (Socket) {
            Socket.removeCallBack(CMD.WorldWar_getTargetList, targetShow);
        }
        if (_panel != null) {
            _panel.checkTargetTips();
        }
    }

    /// <summary>
    /// Handles every WorldWar_getTargetList reply whatever type was requested. It activates the
    /// rank panel first, then passes it the raw message.
    /// </summary>
    private void targetShow(JsonData msg) {
        showPanel(wonderPanel.gameObject);
        wonderPanel.show(msg);
    }

    /// <summary>
    /// SetActive(true) runs OnEnable before _panel is assigned, so the initial type-1 request goes
    /// out first.
    /// </summary>
    public void show(WorldWarPanel panel) {
        gameObject.SetActive(true);
        _panel = panel;
        // Tab 4 shows only when the login info's open flag is 1, and tab 14 only when target_open
        // is 1.
        tabBtn4.SetActive(Data.worldWar._loginInfo.open == 1);
        tabBtn14.SetActive(Data.worldWar.target_open == 1);
        // Each marker is on when tipsList contains the tab's type. For example, tipsList [1, 3]
        // lights only tipSign1 and tipSign13, and a null list turns all five off. Tab 4 looks up
        // the value held in loginTip rather than a fixed number.
        tipSign1.SetActive(Data.worldWar.tipsList != null && Data.worldWar.tipsList.IndexOf(1) != -1);
        tipSign10.SetActive(Data.worldWar.tipsList != null && Data.worldWar.tipsList.IndexOf(2) != -1);
        tipSign13.SetActive(Data.worldWar.tipsList != null && Data.worldWar.tipsList.IndexOf(3) != -1);
        tipSign14.SetActive(Data.worldWar.tipsList != null && Data.worldWar.tipsList.IndexOf(4) != -1);
        tipSign4.SetActive(Data.worldWar.tipsList != null && Data.worldWar.tipsList.IndexOf(Data.worldWar.loginTip) != -1);
    }

    /// <summary>
    /// Makes go the single active entry in panels. A GameObject not in the list leaves all five
    /// hidden.
    /// </summary>
    private void showPanel(GameObject go) {
        for (int i = 0; i < panels.Count; i++) {
            if (panels[i] == go) {
                panels[i].SetActive(true);
            } else {
                panels[i].SetActive(false);
            }
        }
    }

}
