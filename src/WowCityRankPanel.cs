/*
 * Shows the city rank event: up to ten ranked unions with score and reward, the event end and
 * close times, and per-level score labels. Awake finds every child by path, sets the fixed
 * localized text and hides all rows. OnEnable registers OnMsg and asks the server for the ranking.
 * OnMsg stores the list in Data.worldWar, writes the two times and fills the rows through
 * InitValue. show activates the panel, which fires OnEnable, and fills the level score labels from
 * a setting.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class WowCityRankPanel : BaseMonoBehaviour
{
    private UILabel titleTxt;
    private UILabel balanceTimeTxt;
    private UILabel closeTimeTxt;
    private UILabel descTxt;
    private UILabel tip3Txt;
    private UILabel rankTxt1;
    private UILabel rankTxt2;
    private UILabel rankTxt3;
    private UILabel rankTxt4;
    private GameObject rank1Obj;
    private GameObject rank2Obj;
    private GameObject rank3Obj;
    private GameObject rank4Obj;
    private GameObject rank5Obj;
    private GameObject rank6Obj;
    private GameObject rank7Obj;
    private GameObject rank8Obj;
    private GameObject rank9Obj;
    private GameObject rank10Obj;

    private UILabel tip1Txt;
    private UILabel tip2Txt;

    private UILabel Lv3Txt;
    private UILabel Lv3GradeTxt;
    private UILabel Lv4Txt;
    private UILabel Lv5Txt;
    private UILabel Lv6Txt;

    private UILabel Lv4GradeTxt;
    private UILabel Lv5GradeTxt;
    private UILabel Lv6GradeTxt;
    private List<Transform> rankTrans;

    private void Awake()
    {
        InitPanel();
    }

    private void InitPanel()
    {
        titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();
        balanceTimeTxt = transform.Find("balanceTimeTxt").GetComponent<UILabel>();
        closeTimeTxt = transform.Find("closeTimeTxt").GetComponent<UILabel>();
        descTxt = transform.Find("descTxt").GetComponent<UILabel>();
        tip3Txt = transform.Find("tip3Txt").GetComponent<UILabel>();
        rankTxt1 = transform.Find("Scroll View/Sprite/rankTxt1").GetComponent<UILabel>();
        rankTxt2 = transform.Find("Scroll View/Sprite/rankTxt2").GetComponent<UILabel>();
        rankTxt3 = transform.Find("Scroll View/Sprite/rankTxt3").GetComponent<UILabel>();
        rankTxt4 = transform.Find("Scroll View/Sprite/rankTxt4").GetComponent<UILabel>();
        rank1Obj = transform.Find("Scroll View/Sprite/rank1Obj").gameObject;
        rank2Obj = transform.Find("Scroll View/Sprite (1)/rank2Obj").gameObject;
        rank3Obj = transform.Find("Scroll View/Sprite (2)/rank3Obj").gameObject;
        rank4Obj = transform.Find("Scroll View/Sprite (3)/rank4Obj").gameObject;
        rank5Obj = transform.Find("Scroll View/Sprite (4)/rank5Obj").gameObject;
        rank6Obj = transform.Find("Scroll View/Sprite (5)/rank6Obj").gameObject;
        rank7Obj = transform.Find("Scroll View/Sprite (6)/rank7Obj").gameObject;
        rank8Obj = transform.Find("Scroll View/Sprite (7)/rank8Obj").gameObject;
        rank9Obj = transform.Find("Scroll View/Sprite (8)/rank9Obj").gameObject;
        rank10Obj = transform.Find("Scroll View/Sprite (9)/rank10Obj").gameObject;
        tip1Txt = transform.Find("Sprite/tip1Txt").GetComponent<UILabel>();
        tip2Txt = transform.Find("Sprite/tip2Txt").GetComponent<UILabel>();

        Lv3Txt = transform.Find("excal1/Lv3Txt").GetComponent<UILabel>();
        // This path ends in a space, so the child object must carry that space in its name to be
        // found.
        Lv3GradeTxt = transform.Find("excal1/Lv3GradeTxt ").GetComponent<UILabel>();
        Lv4Txt = transform.Find("excal1/Lv4Txt").GetComponent<UILabel>();
        Lv5Txt = transform.Find("excal1/Lv5Txt").GetComponent<UILabel>();
        Lv6Txt = transform.Find("excal1/Lv6Txt").GetComponent<UILabel>();

        Lv4GradeTxt = transform.Find("excal1/Lv4GradeTxt").GetComponent<UILabel>();
        Lv5GradeTxt = transform.Find("excal1/Lv5GradeTxt").GetComponent<UILabel>();
        Lv6GradeTxt = transform.Find("excal1/Lv6GradeTxt").GetComponent<UILabel>();     

        // Caps the description width at 296 so the text wraps instead of growing sideways.
        descTxt.maxWidth = 296;
        titleTxt.text = Manager.Language.GetString("WowCityRankPanel.titleTxt");
        descTxt.text = Manager.Language.GetString("WowCityRankPanel.descTxt");
        tip1Txt.text = Manager.Language.GetString("WowCityRankPanel.tip1Txt");
        tip2Txt.text = Manager.Language.GetString("WowCityRankPanel.tip2Txt");
        tip3Txt.text = Manager.Language.GetString("WowCityRankPanel.tip3Txt");
        rankTxt1.text = Manager.Language.GetString("WowCityRankPanel.rankTxt1");
        rankTxt2.text = Manager.Language.GetString("WowCityRankPanel.rankTxt2");
        rankTxt3.text = Manager.Language.GetString("WowCityRankPanel.rankTxt3");
        rankTxt4.text = Manager.Language.GetString("WowCityRankPanel.rankTxt4");

        // Rows are kept in rank order. InitValue fills them by list index, so cityRankList may
        // hold at most ten entries.
        rankTrans = new List<Transform>() { rank1Obj.transform, rank2Obj.transform, rank3Obj.transform, rank4Obj.transform, rank5Obj.transform, rank6Obj.transform, rank7Obj.transform, rank8Obj.transform, rank9Obj.transform, rank10Obj.transform };

        for (int i = 0; i < rankTrans.Count; i++)
        {
            rankTrans[i].gameObject.SetActive(false);
        }
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_cityRankEvent, OnMsg);
        }
        // The request is sent even when Socket is false.
        Socket.Send(CMD.WorldWar_cityRankEvent);
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_cityRankEvent, OnMsg);
        }
    }

    private void OnMsg(JsonData msg) {
        // The list is stored before InitValue reads Data.worldWar.cityRankList.
        Data.worldWar.initCityRnakList(msg["data"]);
        // Both times are inserted into the format strings as they come, without conversion.
        string endTime = msg["data"]["end_time"].ToString();
        string closeTime = msg["data"]["close_time"].ToString();
        balanceTimeTxt.text = string.Format(Manager.Language.GetString("WowCityRankPanel.balanceTimeTxt"), endTime);
        closeTimeTxt.text = string.Format(Manager.Language.GetString("WowCityRankPanel.closeTimeTxt"), closeTime);
        InitValue();
    }

    public void show()
    {
        gameObject.SetActive(true);

        // Activation comes first, so the ranking request starts before the labels are filled.
        Lv3Txt.text = Manager.Language.GetString("WowCityRankPanel.Lv3Txt");
        Lv4Txt.text = Manager.Language.GetString("WowCityRankPanel.Lv4Txt");
        Lv5Txt.text = Manager.Language.GetString("WowCityRankPanel.Lv5Txt");
        Lv6Txt.text = Manager.Language.GetString("WowCityRankPanel.Lv6Txt");

        // The setting is a ';' separated list of "key:value" pairs. Entries 2 to 5 feed the Lv3 to
        // Lv6 labels, so at least six entries are needed, and a pair such as "x:10" shows 10.
        setting_info info = Cache.SettingInfo["wow_siege_rank_point"];
        string[] points = info.value.Split(';');

        Lv3GradeTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.scoreTxt"), (points[2].Split(':'))[1]);
        Lv4GradeTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.scoreTxt"), (points[3].Split(':'))[1]);
        Lv5GradeTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.scoreTxt"), (points[4].Split(':'))[1]);
        Lv6GradeTxt.text = string.Format(Manager.Language.GetString("LeagueBattleWar.scoreTxt"), (points[5].Split(':'))[1]);
    }
    private void InitValue()
    {
        // Every row is hidden first so that rows left over from a longer earlier list stay hidden.
        for (int i = 0; i < rankTrans.Count; i++)
        {
            rankTrans[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < Data.worldWar.cityRankList.Count; i++)
        {
            WorldWarData.CityRankInfo mInfo = Data.worldWar.cityRankList[i];
            UISprite rankImg = rankTrans[i].Find("rankImg").GetComponent<UISprite>();
            UILabel rankLabel = rankTrans[i].Find("rankLabel").GetComponent<UILabel>();
            UILabel unionName = rankTrans[i].Find("unionName").GetComponent<UILabel>();
            UILabel grade = rankTrans[i].Find("grade").GetComponent<UILabel>();
            UISprite rewardImg = rankTrans[i].Find("rewardImg").GetComponent<UISprite>();
            UILabel rewardNum = rankTrans[i].Find("rewardNum").GetComponent<UILabel>();

            // Ranks 1 to 3 show the sprite "rank" plus the rank, and higher ranks show the number
            // instead: rank 2 shows sprite rank2, rank 7 shows the label 7.
            rankImg.spriteName = "rank" + mInfo.rank;
            rankImg.MakePixelPerfect();
            rankLabel.text = mInfo.rank.ToString();
            rankImg.gameObject.SetActive(mInfo.rank <= 3);
            rankLabel.gameObject.SetActive(mInfo.rank > 3);
            unionName.text = mInfo.name;
            grade.text = mInfo.score.ToString();
            // Ranks 1, 2 and 3 each get their own icon, ranks 4 and 5 share icon4, and every rank
            // from 6 on gets icon5.
            rewardImg.spriteName = mInfo.rank == 1 ? "icon1" :
                                    mInfo.rank == 2 ? "icon2" :
                                    mInfo.rank == 3 ? "icon3" :
                                    mInfo.rank <= 5 ? "icon4" : "icon5";
            rewardImg.MakePixelPerfect();
            // The reward row is looked up by rank, and its resource amount is shown as, for
            // example, x50.
            wow_siege_rank_reward mWow_siege_rank_reward = Cache.WowSiegeRankReward[mInfo.rank];
            rewardNum.text = string.Format("x{0}", ResInfo.str2info(mWow_siege_rank_reward.res).num);
            // A row is shown only after all its fields are set.
            rankTrans[i].gameObject.SetActive(true);
        }
    }
}
