/*
 * Lists the cities the alliance holds, filtered by a dropdown of type buttons. Enabling the panel
 * registers a reply handler and requests the city list. The reply is stored in Data.worldWar, the
 * dropdown caption resets to the first option, and show(0) builds the unfiltered list. Picking an
 * option rebuilds the rows for one type from the stored list without a new request. The return
 * button switches back to the main alliance screen and restores its title.
 */
using UnityEngine;
using System;
using LitJson;

public class Wow3Union0ccupyPanel : BaseMonoBehaviour {
    /// <summary>
    /// Dropdown root. It must be assigned before Awake, because InitPanel and the button wiring
    /// both look up children under it.
    /// </summary>
    public GameObject popupList = null;
    GameObject black = null;

    public UILabel modulartitleTxt;
    private UILabel NumTxt = null;

    private UILabel tieleNameTxt = null;
    private UILabel tieleLevelTxt = null;
    private UILabel tieleResTxt = null;
    private UILabel tielePosTxt = null;
    private UILabel tieleDurTxt = null;
    private UILabel manorTypeTxt = null;
    private UILabel manorTypeTxt1 = null;
    private UILabel manorTypeTxt2 = null;
    private UILabel manorTypeTxt3 = null;
    private UILabel manorTypeTxt4 = null;
    private UILabel manorTypeTxt5 = null;
    private GameObject returnBtn = null;
    public GameObject unionmain;
    /// <summary>
    /// Row count for the current filter; each show call resets it, counts again and writes it to
    /// NumTxt.
    /// </summary>
    int num = 0;
    public Wow3Union0ccupyMemberScrollView scrollView;
    void Awake() {
        // InitPanel runs first so that manorTypeTxt1 to 5 exist. manorTypeTxt itself is looked up
        // after the loop below and only then gets its default caption.
        InitPanel();
        UIEventListener.Get(popupList.transform.Find("qualityType/selectBtn2").gameObject).onClick = QualityClick1;
        // Wires one handler per child of the Grid, expecting names selectListBtn100,
        // selectListBtn101 and so on up to the child count. A child with any other name makes Find
        // return null and throws.
        for (int i = 0; i < popupList.transform.Find("qualityType/Grid").childCount; i++) {
            GameObject opt = popupList.transform.Find("qualityType/Grid/selectListBtn10" + i).gameObject;
            UIEventListener.Get(opt.gameObject).onClick = OnPopItemClick;
        }
        black = popupList.transform.Find("black").gameObject;
        manorTypeTxt = popupList.transform.Find("qualityType/typeName").gameObject.GetComponent<UILabel>();
        manorTypeTxt.text = Manager.Language.GetString("Wow3RoleManorPanel.manorTypeTxt");
    }

    private void InitPanel() {
        NumTxt = transform.Find("NumTxt").GetComponent<UILabel>();


        tieleNameTxt = transform.Find("title/tieleNameTxt").GetComponent<UILabel>();
        tieleLevelTxt = transform.Find("title/tieleTypeTxt").GetComponent<UILabel>();
        tieleResTxt = transform.Find("title/tieleResTxt").GetComponent<UILabel>();
        tielePosTxt = transform.Find("title/tielePosTxt").GetComponent<UILabel>();
        tieleDurTxt = transform.Find("title/tieleDurTxt").GetComponent<UILabel>();

        manorTypeTxt1 = popupList.transform.Find("qualityType/Grid/selectListBtn100/txt").GetComponent<UILabel>();
        manorTypeTxt2 = popupList.transform.Find("qualityType/Grid/selectListBtn101/txt").GetComponent<UILabel>();
        manorTypeTxt3 = popupList.transform.Find("qualityType/Grid/selectListBtn102/txt").GetComponent<UILabel>();
        manorTypeTxt4 = popupList.transform.Find("qualityType/Grid/selectListBtn103/txt").GetComponent<UILabel>();
        manorTypeTxt5 = popupList.transform.Find("qualityType/Grid/selectListBtn104/txt").GetComponent<UILabel>();

        returnBtn = transform.Find("returnBtn").gameObject;

        manorTypeTxt1.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt1");
        manorTypeTxt2.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt2");
        manorTypeTxt3.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt3");
        manorTypeTxt4.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt4");
        manorTypeTxt5.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt5");

        UIEventListener.Get(returnBtn).onClick = onClick;

        tieleNameTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.tieleNameTxt");
        tieleLevelTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.tieleLevelTxt");
        tieleResTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.tieleResTxt");
        tielePosTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.tielePosTxt");
        tieleDurTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.tieleDurTxt");
    }

    void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Hiding this panel removes the reply callback in OnDisable; the alliance main screen is
        // then reactivated.
        gameObject.SetActive(false);
        unionmain.gameObject.SetActive(true);
        modulartitleTxt.text = Manager.Language.GetString("Wow3UnionPanel.modulartitleTxt");
    }

    private void QualityClick1(GameObject button) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        showOrHidePoplist(true);
    }

    /// <summary>
    /// The black overlay and the option grid are toggled together. Within this class, the list
    /// closes only when an option is picked.
    /// </summary>
    void showOrHidePoplist(bool show) {
        black.SetActive(show);
        popupList.transform.Find("qualityType/Grid").gameObject.SetActive(show);
    }

    void OnPopItemClick(GameObject button) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Strips the 13-character prefix selectListBtn, so selectListBtn102 becomes "102" and then
        // 102.
        string objName = button.name.Substring(13);
        int objNum = Convert.ToInt32(objName);
        UILabel lbl = button.transform.Find("txt").GetComponent<UILabel>();

        // Button 100 means all types (0). Buttons 101 to 104 map to city types 4, 3, 1 and 2, the
        // same order in which the row labels use manorTypeTxt2 to 5. An unknown number leaves the
        // caption and the rows unchanged, but the list still closes.
        switch (objNum) {
            case 100:
                manorTypeTxt.text = lbl.text;
                show(0);
                break;
            case 101:
                manorTypeTxt.text = lbl.text;
                show(4);
                break;
            case 102:
                manorTypeTxt.text = lbl.text;
                show(3);
                break;
            case 103:
                manorTypeTxt.text = lbl.text;
                show(1);
                break;
            case 104:
                manorTypeTxt.text = lbl.text;
                show(2);
                break;
        }

        showOrHidePoplist(false);
    }

    public void OnEnable() {
        if (Socket) {
            Socket.addCallBack(CMD.WorldWar_getAllianceCity, OngetAllianceCity);
        }
        // Requests the alliance city list each time the panel is enabled; the reply goes to
        // OngetAllianceCity.
        Socket.Send(CMD.WorldWar_getAllianceCity);
    }

    public void OnDisable() {
        if (Socket) {
            Socket.removeCallBack(CMD.WorldWar_getAllianceCity, OngetAllianceCity);
        }
    }

    /// <summary>
    /// Stores the reply's data field, resets the caption to the first option's text and shows all
    /// types, so reopening the panel drops any earlier filter.
    /// </summary>
    private void OngetAllianceCity(JsonData msg) {
        Data.worldWar.initAllianceCityList(msg["data"]);
        manorTypeTxt.text = manorTypeTxt1.text;
        show(0);
    }

    /// <summary>
    /// Rebuilds the rows from Data.worldWar.allianceCityList. It removes the old rows, adds each
    /// city whose type equals the filter, and for type 0 adds every city. It then repositions once
    /// and writes the count after the localized label, so three rows give "&lt;label&gt;:3".
    /// </summary>
    private void show(int type = 0) {
        gameObject.SetActive(true);
        num = 0;
        scrollView.removeItems();
        for (int i = 0; i < Data.worldWar.allianceCityList.Count; i++) {
            WorldWarData.AllianceCityInfo info = Data.worldWar.allianceCityList[i];
            if (info.type == type) {
                scrollView.addItem(info);
                num++;
            }
            if (type == 0) {
                scrollView.addItem(info);
                num++;
            }
        }
        scrollView.Reposition();

        NumTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.NumTxt") + ":" + num;
    }
}
