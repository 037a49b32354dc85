/*
 * Shows another player's profile and lets the user add them as a contact, blacklist them, or write
 * them a mail. show stores the uid in eid, activates the panel and requests the profile. The reply
 * comes back through inforole, which fills the name, alliance, power, introduction, hero model and
 * city. The handlers are registered in OnEnable, which Unity runs during SetActive(true), before
 * the request is sent. Contact and blacklist replies update local data or show a tip. All three
 * handlers are removed on disable, so replies that arrive while the panel is hidden are not
 * handled here.
 */
using UnityEngine;
using System;
using LitJson;

public class Wow3InformationPanel : BaseMonoBehaviour
{
    GameObject smallCloseBtn;
    UILabel powerTxt;
    UILabel gpnameTxt;
    UILabel unnameTxt;
    GameObject blackBtn;
    GameObject addBtn;
    GameObject mailBtn;
    UILabel introduceTxt;
    UILabel toptitleTxt;
    UILabel titTxt;
    UILabel mailTxt;
    UILabel countryTxt;


    public HeroBox hero;
    /// <summary>
    /// Holds the uid last passed to show. The add, blacklist and mail actions and onAdd all read
    /// it.
    /// </summary>
    private string eid;

    Wow3EmailWritePanel _Wow3EmailWritePanel;

    void Awake()
    {
        InitPanel();
    }

    void InitPanel()
    {
        smallCloseBtn = transform.Find("smallCloseBtn").gameObject;
        powerTxt = transform.Find("powerTxt").GetComponent<UILabel>();
        gpnameTxt = transform.Find("gpnameTxt").GetComponent<UILabel>();
        unnameTxt = transform.Find("unnameTxt").GetComponent<UILabel>();
        blackBtn = transform.Find("blackBtn").gameObject;
        addBtn = transform.Find("addBtn").gameObject;
        mailBtn = transform.Find("mailBtn").gameObject;
        introduceTxt = transform.Find("bgbg/introduceTxt").GetComponent<UILabel>();
        toptitleTxt = transform.Find("bgbg/toptitleTxt").GetComponent<UILabel>();
        titTxt = transform.Find("bgbg/toptitle/titTxt").GetComponent<UILabel>();
        mailTxt = transform.Find("mailBtn/mailTxt").GetComponent<UILabel>();
        countryTxt = transform.Find("countryTxt").GetComponent<UILabel>();
        
        titTxt.text = Manager.Language.GetString("Wow3InformationPanel.titTxt");
        toptitleTxt.text = Manager.Language.GetString("Wow3InformationPanel.toptitleTxt");

        mailTxt.text = Manager.Language.GetString("Wow3ChatScrollItem.btn.2");

        UIEventListener.Get(smallCloseBtn).onClick = onMouseClick;
        UIEventListener.Get(blackBtn).onClick = onMouseClick;
        UIEventListener.Get(addBtn).onClick = onMouseClick;
        UIEventListener.Get(mailBtn).onClick = onMouseClick;


    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == smallCloseBtn)
        {
            // Closing only hides the panel; OnDisable then removes the reply handlers.
            this.gameObject.SetActive(false);
        }
        else if (go == addBtn)
        {
            JsonData send = new JsonData();
            send["uid"] = eid;
            send["type"] = 1;
            Socket.Send(CMD.WorldWar_setContact, send); 
        }
        else if (go == blackBtn)
        {
            JsonData send = new JsonData();
            send["uid"] = eid;
            send["type"] = 1;
            Socket.Send(CMD.WorldWar_setBlack, send); 
        }
        else if (go == mailBtn)
        {
            // The panel hides before the mail writer opens with the shown name and uid. gpnameTxt
            // holds the player's name only after inforole has filled it.
            this.gameObject.SetActive(false);
            main.showWow3EmailWritePanel(gpnameTxt.text, eid);
        }
    }

    void onBlack(JsonData msg)
    {
        Tip.show(Manager.Language.GetString("ChatPanel.onBlack.tip"), 20);
    }
    void onAdd(JsonData msg)
    {
        // The contact is added locally for any setContact reply, without reading the message. It
        // uses eid and the name label as they stand when the reply arrives.
        Data.worldWar.contactList.Add(new WorldWarData.GetContactInfo { uid = eid, role_name = gpnameTxt.text });
        Tip.show(Manager.Language.GetString("Wow3ChatAddContact.text"), 20);
    }


    public void OnEnable()
    {
        // Registration is skipped when Socket tests false, and OnDisable applies the same check
        // when removing.
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_role, inforole);
            Socket.addCallBack(CMD.WorldWar_setContact, onAdd);
            Socket.addCallBack(CMD.WorldWar_setBlack, onBlack);
        }  
    }
    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_role, inforole);
            Socket.removeCallBack(CMD.WorldWar_setContact, onAdd);
            Socket.removeCallBack(CMD.WorldWar_setBlack, onBlack);
        }
    }



    void inforole(JsonData msg)
    {
        // Every field below is read from the reply's data object by key.
        JsonData info = msg["data"];

        gpnameTxt.text = info["role_name"].ToString();
        unnameTxt.text = info["alliance"].ToString();
        powerTxt.text = Manager.Language.GetString("Wow3UnionPanel.forceTxt") + (int)info["power"];
        introduceTxt.text = info["text"].ToString();
        // The hero model id is turned to a string and shown with the given quality.
        hero.show(info["mod"].ToString() + "", (int)info["quality"],false);
        // The city id comes as JSON, is converted to a string and then to an int, and indexes
        // Cache.WowCityMapList for the city name.
        string id  = info["city"].ToString();
        wow_city_map wowCity = Cache.WowCityMapList[Convert.ToInt32(id)];
        countryTxt.text = Manager.Language.GetString("Wow3InformationPanel.countryTxt") + wowCity.name;

    }



    public void show(string uid, int _type)
    {
        eid = uid;
        gameObject.SetActive(true);
        
        JsonData send = new JsonData();
        send["uid"] = uid;
        Socket.Send(CMD.WorldWar_role, send);
        // Only type 1 shows the add and blacklist buttons. Any other value hides both and leaves
        // close and mail.
        if (_type == 1)
        {
            addBtn.gameObject.SetActive(true);
            blackBtn.gameObject.SetActive(true);
        }
        else
        {
            addBtn.gameObject.SetActive(false);
            blackBtn.gameObject.SetActive(false);
        }
    }


}
