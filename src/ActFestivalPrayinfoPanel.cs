/*
 * Runs a festival prayer panel: two wish buttons send a pray request of type 1 or 2, two labels
 * show bag item counts, and a feed of log lines is drawn into a fixed set of tip labels. Enabling
 * the panel registers both socket handlers and requests the prayer info, and disabling removes the
 * handlers. The info reply replaces logsList, and each pray reply adds one line to it. RollLogList
 * and showLogList share logsList and tipsList, and only they write the tip labels.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActFestivalPrayinfoPanel : BaseMonoBehaviour
{
    private JsonData info = null;
    private GameObject closeBtn;
    private GameObject buttonBtn1;
    private GameObject buttonBtn2;

    private UILabel titleTxt;
    private UILabel numberTxt1;
    private UILabel numberTxt2;
    private UILabel qipaoTxt;
    private UILabel exchangeTxt;
    private UILabel prayTxt;
    private UILabel buttonTxt1;
    private UILabel buttonTxt2;

    public Transform tipsGrid;
    /// <summary>
    /// Filled in Awake in child order, tipTxt1 first; its length caps how many log lines are
    /// visible at once.
    /// </summary>
    private List<UILabel> tipsList;

    public List<string> logsList;

    public ActFestivalPanel festivalPanel;

    public void Awake()
    {
        closeBtn = transform.Find("closeBtn").gameObject;
        buttonBtn1 = transform.Find("wish1/buttonBtn1").gameObject;
        buttonBtn2 = transform.Find("wish2/buttonBtn2").gameObject;
        exchangeTxt = transform.Find("exchangeTxt").GetComponent<UILabel>();
        prayTxt = transform.Find("prayTxt").GetComponent<UILabel>();

        titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();
        numberTxt1 = transform.Find("wish1/numberTxt1").GetComponent<UILabel>();
        numberTxt2 = transform.Find("wish2/numberTxt2").GetComponent<UILabel>();
        qipaoTxt = transform.Find("qipaoTxt").GetComponent<UILabel>();
        buttonTxt1 = buttonBtn1.transform.Find("buttonTxt").GetComponent<UILabel>();
        buttonTxt2 = buttonBtn2.transform.Find("buttonTxt").GetComponent<UILabel>();

        qipaoTxt.text = Manager.Language.GetString("ActFestivalPrayinfoPanel.qipaoTxt");
        buttonTxt1.text = Manager.Language.GetString("ActFestivalPrayinfoPanel.buttonTxt1");
        buttonTxt2.text = Manager.Language.GetString("ActFestivalPrayinfoPanel.buttonTxt2");

        tipsList = new List<UILabel>();
        // Expects one child per label named tipTxt1 to tipTxtN, so label k+1 lands at index k.
        for (int i = 0; i < tipsGrid.childCount; i++)
        {
            UILabel label = tipsGrid.Find(string.Format("tipTxt{0}", i + 1)).GetComponent<UILabel>();
            tipsList.Add(label);
        }

        // All three buttons share onClick, which tells them apart by the clicked object.
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(buttonBtn1).onClick = onClick;
        UIEventListener.Get(buttonBtn2).onClick = onClick;
    }

    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if(go == closeBtn)
        {
            this.gameObject.SetActive(false);
            festivalPanel.show();
        }
        else if(go == buttonBtn1)
        {
            info = new JsonData();
            info["type"] = 1;
            Socket.Send(CMD.ActFestival_pray, info, null);
        }
        else if (go == buttonBtn2)
        {
            info = new JsonData();
            info["type"] = 2;
            Socket.Send(CMD.ActFestival_pray, info, null);
        }
    }

    void OnEnable()
    {
        // Without a socket the panel cannot get its data, so it hides itself.
        if (Socket)
        {
            Socket.addCallBack(CMD.ActFestival_prayinfo, onPrayinfo);
            Socket.addCallBack(CMD.ActFestival_pray, onPray);
            Socket.Send(CMD.ActFestival_prayinfo, null);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActFestival_prayinfo, onPrayinfo);
            Socket.removeCallBack(CMD.ActFestival_pray, onPray);
        }
    }

    private void onPrayinfo(JsonData msg)
    {
        // The data is read as a dictionary so a missing "logs" key can be detected; without that
        // key the feed ends up empty.
        IDictionary iDicObj = msg["data"];

        logsList = new List<string>();
        if (iDicObj.Contains("logs"))
        {
            for (int i = 0; i < msg["data"]["logs"].Count; i++)
            {
                string tipStr = msg["data"]["logs"][i].ToString();
                logsList.Add(tipStr);
            }
            
        }
        // Up to four entries fit without scrolling; with more, the feed rotates once a second.
        // The rotation of an earlier reply is stopped first, so a second reply does not rotate
        // the feed faster.
        CancelInvoke("RollLogList");
        if(logsList.Count <= 4)
        {
            showLogList();
        }
        else
        {
            RollLogList();
            InvokeRepeating("RollLogList", 1f, 1f);
        }


        prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
        exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
    }

    private void onPray(JsonData msg)
    {
        IDictionary iDicObj = msg["data"];
        string tipStr = iDicObj.Contains("text") ? msg["data"]["text"].ToString() : string.Empty;
        if (!string.IsNullOrEmpty(tipStr))
        {
            // With three or fewer lines the new one joins the still display, giving at most four,
            // the limit where no rotation is needed.
            if(logsList.Count <= 3)
            {
                logsList.Add(tipStr);
                showLogList();
            }
            else
            {
                // Otherwise the new text goes in at index 4 and rotation restarts at once:
                // [a,b,c,d,e] becomes [a,b,c,d,x,e], and the immediate roll gives [b,c,d,x,e,a],
                // so with four labels x already shows in the last row.
                logsList.Insert(4, tipStr);
                CancelInvoke("RollLogList");
                RollLogList();
                InvokeRepeating("RollLogList", 1f, 1f);
            }
        }
        // daily drives bit value 2 of act_festival: 0 clears it, 1 sets it, and any other value
        // leaves it unchanged.
        int daily = (int)msg["data"]["daily"];
        if(daily == 0)
        {
            Data.role.act_festival &= ~2;
        }
        else if(daily == 1)
        {
            Data.role.act_festival |= 2;
        }
        prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
        exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
    }

    private void RollLogList()
    {
        // Moves the head to the tail, e.g. [a,b,c,d,e] becomes [b,c,d,e,a]; callers only rotate
        // with five or more entries, so index 0 exists.
        string firstStr = logsList[0];
        logsList.Add(firstStr);
        logsList.RemoveAt(0);
        showLogList();
    }

    private void showLogList()
    {
        // All labels are hidden first so labels past the current list length keep no text from an
        // earlier call.
        for (int i = 0; i < tipsList.Count; i++)
        {
            tipsList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < logsList.Count; i++)
        {
            // Entries past the label count stay off screen until rotation brings them forward.
            if (i >= tipsList.Count)
                break;
            tipsList[i].gameObject.SetActive(true);
            tipsList[i].text = logsList[i];
        }
    }
}
