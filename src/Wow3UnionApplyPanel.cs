/*
 * Shows the alliances the player can apply to or create, with a countdown label. While enabled it
 * registers socket callbacks and requests the alliance list. The list reply and the reply to the
 * name request sent by applyBtn both go through onAllianceListBack, which stores the data, reads
 * the optional expire time and rebuilds the rows. Replies to a row's apply or cancel go back to
 * whichever row is in selectItem, and a create reply is handed to the build panel. OnDisable
 * removes the same four callbacks, so no handler runs while the panel is hidden.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class Wow3UnionApplyPanel : BaseMonoBehaviour
{
    public GameObject createBtn;
    public GameObject applyBtn;
    public GameObject closeBtn;
    public UILabel inputTxt;
	private UILabel upBgTxt1;
	private UILabel upBgTxt2;
	private UILabel upBgTxt3;
	private UILabel upBgTxt4;
	private UILabel createBtnTxt;
	private UILabel applyBtnTxt;
	private UILabel modulartitleTxt;
	private UILabel cdTxt;
	

    public Wow3UnionApplyScrollView scrollView;
    public Wow3UnionApplyItem selectItem;
    public Wow3UnionBuildPanel buildPanel;
    public WorldWarPanel worldWarPanel;

    /// <summary>
    /// The expire value from the last list reply, compared against Data.role.local_time. It is 0
    /// when the reply has no expire key.
    /// </summary>
    int cdtime;
    void Awake()
    {
		upBgTxt1 = transform.Find("upBg/Label1").GetComponent<UILabel>();
		upBgTxt2 = transform.Find("upBg/Label2").GetComponent<UILabel>();
		upBgTxt3 = transform.Find("upBg/Label3").GetComponent<UILabel>();
		upBgTxt4 = transform.Find("upBg/Label4").GetComponent<UILabel>();
		createBtnTxt = transform.Find("createBtn/Label").GetComponent<UILabel>();
        applyBtnTxt = transform.Find("applyBtn/Label").GetComponent<UILabel>();
        modulartitleTxt = transform.Find("BG/modulartitleTxt").GetComponent<UILabel>();
        cdTxt = transform.Find("cdTxt").GetComponent<UILabel>();


		upBgTxt1.text = Manager.Language.GetString("Wow3UnionApplyPanel.upBgTxt1");
		upBgTxt2.text = Manager.Language.GetString("Wow3UnionApplyPanel.upBgTxt2");
		upBgTxt3.text = Manager.Language.GetString("Wow3UnionApplyPanel.upBgTxt3");
		upBgTxt4.text = Manager.Language.GetString("Wow3UnionApplyPanel.upBgTxt4");
		createBtnTxt.text = Manager.Language.GetString("Wow3UnionApplyPanel.createBtnTxt");
		applyBtnTxt.text = Manager.Language.GetString("Wow3UnionApplyPanel.applyBtnTxt");
		modulartitleTxt.text = Manager.Language.GetString("Wow3UnionApplyPanel.modulartitleTxt");
		inputTxt.text = Manager.Language.GetString("Wow3UnionApplyPanel.inputTxt");

		UIEventListener.Get(createBtn).onClick = onClick;
        UIEventListener.Get(applyBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (createBtn == go)
        {
            buildPanel.show();
        }

        else if (applyBtn == go)
        {
            JsonData data = new JsonData();
            // inputTxt is a UILabel, so its current display text is sent. Awake set that text to a
            // localized string.
            data["name"] = inputTxt.text;
            Socket.Send(CMD.WorldWar_apply2, data);
        }
        else if (closeBtn == go)
        {
            gameObject.SetActive(false);
            main.showWorldWarPanel();
        }
    }
	void OnEnable()
	{
		// Callbacks are registered and the list is requested only when Socket tests true.
		// OnDisable makes the same check, so adds and removes stay paired.
		if (Socket) 
		{
            Socket.addCallBack(CMD.WorldWar_getAllianceList, onAllianceListBack);
            Socket.addCallBack(CMD.WorldWar_apply2, onAllianceListBack);
            Socket.addCallBack(CMD.WorldWar_apply, onApply);
            Socket.addCallBack(CMD.WorldWar_createAlliance, onCreate);
            // The request is sent after the callbacks are added, so its reply cannot arrive before
            // onAllianceListBack is listening.
            Socket.Send(CMD.WorldWar_getAllianceList);
		}
	}
	void OnDisable()
	{
		if (Socket) 
		{
			Socket.removeCallBack(CMD.WorldWar_getAllianceList, onAllianceListBack);
			Socket.removeCallBack(CMD.WorldWar_apply2, onAllianceListBack);
            Socket.removeCallBack(CMD.WorldWar_apply, onApply);
            Socket.removeCallBack(CMD.WorldWar_createAlliance, onCreate);
		}
	}
    
	void onAllianceListBack(JsonData msg)
	{
		Data.worldWar.initAllianceList(msg["data"]);
        // Checking for expire before reading it avoids indexing a key that the reply may lack.
        // When the key is missing, cdtime becomes 0.
        if (((IDictionary)msg["data"]).Contains("expire"))
        {
            cdtime = (int)msg["data"]["expire"];
        }
        else
        {
            cdtime = 0;
        }
		show();
	}
    void onApply(JsonData msg)
    {
        // Uses the type the row stored at click time, so the reply's contents are not read. A row
        // click must have set selectItem before this reply arrives.
        selectItem.apply(selectItem.type);

    }
    void onCreate(JsonData msg)
    {
        // allid stores the typed name as alliance_id and switches to the union panel.
        buildPanel.allid();
    }
	public void show()
    {
        // Each call rebuilds the rows from scratch from Data.worldWar.allianceList, which
        // onAllianceListBack has just refreshed.
        scrollView.removeItems();
        for (int i = 0; i < Data.worldWar.allianceList.Count; i++)
		{
			scrollView.addItem(Data.worldWar.allianceList[i]);
		}
        scrollView.Reposition();
        // CancelInvoke stops the previous repeating reduceTime, so repeated show calls do not
        // stack timers. The direct call sets the label before the first one-second tick.
        CancelInvoke();
        reduceTime();
        InvokeRepeating("reduceTime", 1, 1);
    }

    public void reduceTime()
    {
        // The remaining time is cdtime minus the local time. For example, cdtime 5000 and
        // local_time 4700 pass 300 to StringUtil.timeFormat. At 0 or below the label hides, but
        // the repeating call keeps running.
        cdTxt.text = string.Format(Manager.Language.GetString("Wow3UnionApplyPanel.cdTxt"), StringUtil.timeFormat(cdtime-Data.role.local_time, true, false));
        if (cdtime - Data.role.local_time <= 0)
        {
            cdTxt.gameObject.SetActive(false);
        }
        else
        {
            cdTxt.gameObject.SetActive(true);
        }
    }
}
