/*
 * Shows the world-war season page, which has two views. The front view lists up to five ranked
 * rows plus the player's own score, and the detail view repeats the explanation text. Awake caches
 * the child objects, wires both buttons, hides the rank rows and calls show, which fills the
 * header labels from season description entries 1 to 5. Enabling the panel registers OnMsg and
 * requests the season info. Each reply stores the rank list in shared data, shows the score and
 * rebuilds the rows through InitValue.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class WowSeasonPanel : BaseMonoBehaviour
{
    private GameObject detBtn;
    private GameObject rank1Obj;
    private GameObject rank2Obj;
    private GameObject rank3Obj;
    private GameObject rank4Obj;
    private GameObject rank5Obj;
    private GameObject rank6Obj;
    private GameObject bg1;
    private GameObject bg2;
    private GameObject returnBtn;
    private GameObject tipsprite;
    private UILabel excalTxt;
    private UILabel titleTxt;
    private UILabel balanceTimeTxt;      //赛季结算时间
    private UILabel awardTimeTxt;        //赛季领取时间
    private UILabel tipTxt;
    private UILabel MsgTxt;
    private UILabel mygrade;             //我的积分
    /// <summary>
    /// Holds the score from the latest reply, shown in the sixth row's grade label.
    /// </summary>
    private int score;      
    private List<ItemBox> itemList;      //物品列表
    
    /// <summary>
    /// Only rows one to five hold ranked entries. The sixth row holds the player's own score and is
    /// left out of this list.
    /// </summary>
    private List<Transform> rankTrans;


    void Awake()
    {
        detBtn = transform.Find("bg/detBtn").gameObject;
        rank1Obj = transform.Find("bg/from/Sprite1/rank1Obj").gameObject;
        rank2Obj = transform.Find("bg/from/Sprite2/rank2Obj").gameObject;
        rank3Obj = transform.Find("bg/from/Sprite3/rank3Obj").gameObject;
        rank4Obj = transform.Find("bg/from/Sprite4/rank4Obj").gameObject;
        rank5Obj = transform.Find("bg/from/Sprite5/rank5Obj").gameObject;
        rank6Obj = transform.Find("bg/from/Sprite6/rank6Obj").gameObject;
        bg1 = transform.Find("bg").gameObject;
        bg2 = transform.Find("bg2").gameObject;
        returnBtn = transform.Find("bg2/returnBtn").gameObject;
        excalTxt = transform.Find("bg/excal/excalTxt").GetComponent<UILabel>();
        titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();
        balanceTimeTxt = transform.Find("balanceTimeTxt").GetComponent<UILabel>();
        awardTimeTxt = transform.Find("awardTimeTxt").GetComponent<UILabel>();
        tipTxt = transform.Find("tipTxt").GetComponent<UILabel>();
        MsgTxt = transform.Find("bg2/Scroll View/MsgTxt").GetComponent<UILabel>();
        mygrade = rank6Obj.transform.Find("grade").GetComponent<UILabel>();  
        

        // Both buttons share one handler, which tells them apart by the clicked object.
        UIEventListener.Get(detBtn).onClick = onClick;
        UIEventListener.Get(returnBtn).onClick = onClick;

        rankTrans = new List<Transform>()
        {
            rank1Obj.transform,
            rank2Obj.transform,
            rank3Obj.transform,
            rank4Obj.transform,
            rank5Obj.transform,
        };

        for (int i = 0; i < rankTrans.Count; i++)
        {
            rankTrans[i].gameObject.SetActive(false);
        }
        // show runs once here, so the config header text and front view are set when the panel is
        // first created.
        show();

    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_getFInfo, OnMsg);
        }
        Socket.Send(CMD.WorldWar_getFInfo, null, null);
    }

    public void OnDisable()
    {

        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_getFInfo, OnMsg);
        }
    }

    private void OnMsg(JsonData msg)
    {
        Data.worldWar.initFInfoActionList(msg["data"]);
        // The score node is cast to int, and concatenating string.Empty turns it into label text.
        score = (int)msg["data"]["score"];     
        mygrade.text = score + string.Empty;

        InitValue();
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == detBtn)
        {
            bg1.gameObject.SetActive(false);
            bg2.gameObject.SetActive(true);

            // Opening the detail view copies the explanation label into the scrollable message
            // label, so both show the same config text.
            MsgTxt.text = excalTxt.text;
        }

        else if (go == returnBtn)
        {
            bg1.gameObject.SetActive(true);
            bg2.gameObject.SetActive(false);

        }

    }




    private void InitValue()
    {
        // All rows are hidden first, so a shorter list than last time leaves no stale rows
        // visible.
        for (int i = 0; i < rankTrans.Count; i++)
        {
            rankTrans[i].gameObject.SetActive(false);
        }

        for (int j = 0; j < Data.worldWar.fInfoactionList.Count; j++)
        {
            WorldWarData.FInfoActionInfo info = Data.worldWar.fInfoactionList[j];

            // Row j shows list entry j, in list order. Its labels and item boxes are looked up by
            // child name on each refresh.
            UISprite rankImg = rankTrans[j].Find("rankImg").GetComponent<UISprite>();
            UILabel rankLabel = rankTrans[j].Find("rankLabel").GetComponent<UILabel>();
            UILabel unionName = rankTrans[j].Find("unionName").GetComponent<UILabel>();
            UILabel grade = rankTrans[j].Find("grade").GetComponent<UILabel>();

            ItemBox itembox1 = rankTrans[j].Find("Grid/ItemBox1").GetComponent<ItemBox>();
            ItemBox itembox2 = rankTrans[j].Find("Grid/ItemBox2").GetComponent<ItemBox>();
            ItemBox itembox3 = rankTrans[j].Find("Grid/ItemBox3").GetComponent<ItemBox>();
            // itemList is rebuilt for each row and holds that row's three boxes, so after the loop
            // it reflects only the last row.
            itemList = new List<ItemBox> { };

            itemList.Add(itembox1);
            itemList.Add(itembox2);
            itemList.Add(itembox3);

            // Reward config keys start at 1, so zero-based row j reads entry j+1; for example, the
            // first row reads entry 1. The reward string is parsed into items, and item m fills
            // box m.
            wow_season_rank_reward singleWasoRewardConfig = Cache.wowseasonrankrewardList[j + 1];
            List<ItemInfo> rewardItems = ResInfo.str2itemList(singleWasoRewardConfig.reward);
            for (int m = 0; m < rewardItems.Count; m++)
            {
                ItemBox box = itemList[m];
                box.show(rewardItems[m], true);
                box.gameObject.SetActive(true);
            }

            // Ranks 1 to 3 use sprites named rank1 to rank3. From rank 4 on, the plain number
            // label is shown instead; for example, rank 4 hides the sprite and shows "4".
            rankImg.spriteName = "rank" + info.rank;
            rankImg.MakePixelPerfect();
            rankLabel.text = info.rank.ToString();
            rankImg.gameObject.SetActive(info.rank <= 3);
            rankLabel.gameObject.SetActive(info.rank > 3);
            unionName.text = info.name;

            grade.text = info.score.ToString();

            wow_siege_rank_reward config = Cache.WowSiegeRankReward[info.rank];

            rankTrans[j].gameObject.SetActive(true);

        }

    }


    public void show()
    {
        gameObject.SetActive(true);
        bg1.gameObject.SetActive(true);
        bg2.gameObject.SetActive(false);

        wow_season_rank_reward singleWasoRewardConfig = Cache.wowseasonrankrewardList[1];

        // Description ids 1 to 5 fill the title, award time, explanation, tip and balance time
        // labels in that order.
        wow_season_desc config1 = Cache.wowseasondescList[1];
        titleTxt.text = config1.desc;


        wow_season_desc config2 = Cache.wowseasondescList[2];
        awardTimeTxt.text = config2.desc;

        wow_season_desc config3 = Cache.wowseasondescList[3];
        excalTxt.text = config3.desc;

        wow_season_desc config4 = Cache.wowseasondescList[4];
        tipTxt.text = config4.desc;

        wow_season_desc config5 = Cache.wowseasondescList[5];
        balanceTimeTxt.text = config5.desc;

    }



}
