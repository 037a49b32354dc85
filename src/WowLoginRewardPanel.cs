/*
 * Displays world-war login rewards in a fixed grid of item views. Awake caches the labels and one
 * Wow3WonderItem per grid child, and show activates the panel and fills it. While enabled, the
 * panel listens for the login-reward server message. Each reply updates the shared world-war data,
 * clears the login tip and refills every item from that data.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using DG.Tweening;

public class WowLoginRewardPanel : BaseMonoBehaviour
{
    public UIGrid grid;
    private List<Wow3WonderItem> itemList;
    private UIScrollBar bar;
    private UILabel titleTxt;
    private UILabel closeTimeTxt;
    private UILabel descTxt;

    void Awake()
    {
        InitPanel();
    }



    void InitPanel()
    {
        titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();
        closeTimeTxt = transform.Find("closeTimeTxt").GetComponent<UILabel>();
        descTxt = transform.Find("descTxt").GetComponent<UILabel>();

        bar = transform.Find("scrollBar").GetComponent<UIScrollBar>();
        itemList = new List<Wow3WonderItem>();
        // Grid children are taken in sibling order, and InitValue pairs item i with
        // loginRewardInfoList[i]. That list needs at least as many entries as the grid has
        // children.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            itemList.Add(grid.transform.GetChild(i).GetComponent<Wow3WonderItem>());    
        }

        descTxt.text = Manager.Language.GetString("WowLoginRewardPanel.descTxt", string.Empty);
    }


    public void OnEnable()
    {
        if (Socket)
        {
            // The handler is added here and removed in OnDisable, so reward replies refresh the
            // panel only while it is active.
            Socket.addCallBack(CMD.WorldWar_loginReward, OnGetReward);
        }
    }


    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_loginReward, OnGetReward);
        }
    }





    /// <summary>
    /// 进入这个页面前先调用这个方法，当这个方法执行的时候 各个部件已经初始化，语言也已经配置过了
    /// </summary>
    public void show()
    {
        gameObject.SetActive(true);
        InitValue();
    }


    /// <summary>
    /// The reply's data node replaces the stored reward list before the views are refilled, so each
    /// item shows the server's latest state.
    /// </summary>
    private void OnGetReward(JsonData msg)
    {
        Data.worldWar.updateLoginRewardInfoList(msg["data"]);

        Data.worldWar.deleteTipList(Data.worldWar.loginTip);
        InitValue();
    }

    private void InitValue()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].show(Data.worldWar.loginRewardInfoList[i]);
        }

        // The scroll bar returns to the start on every refresh, including after a reward reply.
        bar.value = 0f;
        // The close-time label reuses the seven-day panel's start-time format string, with the
        // stored end time as its argument.
        closeTimeTxt.text = string.Format(Manager.Language.GetString("SevenDaysPanel.timeStartTxt"), Data.worldWar._loginInfo.end_time);
    }

}
