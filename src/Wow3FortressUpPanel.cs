/*
 * Shows the fortress's current and next-level troop and durability values, the upgrade cost set
 * against the player's wood, rock and iron, and the upgrade time, then sends an upgrade request
 * for the fortress's map coordinates. Awake caches the labels and sets the localized titles once.
 * show must be called each time the panel opens; it fills every value from
 * Cache.WowFortressLevelList, indexed by the fort level, and from the player's stock in Data.role,
 * and it decides whether the upgrade button can be clicked. Clicking sends the request; no reply
 * handler is registered in this class.
 */
using UnityEngine;
using LitJson;
using System;
using System.Collections.Generic;

public class Wow3FortressUpPanel : BaseMonoBehaviour
{
    UILabel troopTxt;
    UILabel durTxt;
    GameObject upBtn;
    UILabel troopCurrentTxt;
    UILabel troopNextTxt;
    UILabel durCurrentTxt;
    UILabel durNextTxt;
    UILabel titleTxt;
    UILabel woodTitleTxt;
    UILabel woodMsgTxt;
    UILabel ironTitleTxt;
    UILabel ironMsgTxt;
    UILabel stoneTitleTxt;
    UILabel stoneMsgTxt;
    UILabel timeTxt;
    UILabel upBtnTxt;

    void Awake()
    {
        InitPanel();
    }

    void InitPanel()
    {


        // Each path must match the prefab hierarchy. If a child is missing, Find returns null and
        // the GetComponent call throws during Awake.
        troopTxt = transform.Find("troopTxt").GetComponent<UILabel>();
        durTxt = transform.Find("durTxt").GetComponent<UILabel>();
        upBtn = transform.Find("upBtn").gameObject;
        troopCurrentTxt = transform.Find("troopTxt/troopCurrentTxt").GetComponent<UILabel>();
        troopNextTxt = transform.Find("troopTxt/troopNextTxt").GetComponent<UILabel>();
        durCurrentTxt = transform.Find("durTxt/durCurrentTxt").GetComponent<UILabel>();
        durNextTxt = transform.Find("durTxt/durNextTxt").GetComponent<UILabel>();
        titleTxt = transform.Find("bg/title/titleTxt").GetComponent<UILabel>();
        woodTitleTxt = transform.Find("bg/wood/woodTitleTxt").GetComponent<UILabel>();
        woodMsgTxt = transform.Find("bg/wood/woodMsgTxt").GetComponent<UILabel>();
        ironTitleTxt = transform.Find("bg/iron/ironTitleTxt").GetComponent<UILabel>();
        ironMsgTxt = transform.Find("bg/iron/ironMsgTxt").GetComponent<UILabel>();
        stoneTitleTxt = transform.Find("bg/stone/stoneTitleTxt").GetComponent<UILabel>();
        stoneMsgTxt = transform.Find("bg/stone/stoneMsgTxt").GetComponent<UILabel>();
        timeTxt = transform.Find("time/timeBg/timeTxt").GetComponent<UILabel>();
        upBtnTxt = transform.Find("upBtn/upBtnTxt").GetComponent<UILabel>();


        woodTitleTxt.text = Manager.Language.GetString("Resource.wood");
        ironTitleTxt.text = Manager.Language.GetString("Resource.iron");
        stoneTitleTxt.text = Manager.Language.GetString("Resource.rock");
        troopTxt.text = Manager.Language.GetString("Wow3FortressUpPanel.troopTxt");
        durTxt.text = Manager.Language.GetString("Wow3FortressUpPanel.durTxt");
        titleTxt.text = Manager.Language.GetString("Wow3FortressUpPanel.titleTxt");
        upBtnTxt.text = Manager.Language.GetString("Wow3FortressUpPanel.upBtnTxt");

        // Only upBtn is registered with onMouseClick here, so the go check there matches this
        // button.
        UIEventListener.Get(upBtn).onClick = onMouseClick;

    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == upBtn)
        {
            Debug.Log(upBtn);
            JsonData send = new JsonData();
            // The fort coordinates are read at click time and identify which fortress the server
            // should upgrade.
            send["x"] = Data.worldWar.fort.x;
            send["y"] = Data.worldWar.fort.y;
            Socket.Send(CMD.WorldWar_upfortress, send);
        }
    }


    public void OnEnable()
    {
    }
    public void OnDisable()
    {
    }
    public void show()
    {
        gameObject.SetActive(true);
        // enabled starts true and is ANDed down by the max-level branch and by each resource the
        // player lacks. The button stays clickable only if no check clears it.
        bool enabled = true;
        string cost = string.Empty;
        // Below level 4 a next row exists at level+1. For example, level 2 reads rows 2 and 3, and
        // row 3's cost and cd describe the upgrade. At level 4 or above the else branch runs
        // instead, shows MAX and leaves cost empty.
        if (Data.worldWar.fort.level < 4)
        {
            wow_fortress_level fortLevel = Cache.WowFortressLevelList[Data.worldWar.fort.level];
            wow_fortress_level nextfortLevel = Cache.WowFortressLevelList[Data.worldWar.fort.level + 1];
            troopCurrentTxt.text = fortLevel.value1.ToString();
            troopNextTxt.text = nextfortLevel.value1.ToString();
            durCurrentTxt.text = string.Format("+{0}",
              fortLevel.value2);
            durNextTxt.text = string.Format("+{0}",
               nextfortLevel.value2);
            // The cost shown and checked is the next level's, not the current one's.
            cost = nextfortLevel.cost;
            // nextfortLevel.cd is converted to a float and formatted as the duration of the
            // upgrade.
            timeTxt.text = StringUtil.timeFormat(Convert.ToSingle(nextfortLevel.cd), true, false);
        }
        else
        {
            wow_fortress_level fortLevel = Cache.WowFortressLevelList[Data.worldWar.fort.level];
            troopCurrentTxt.text = fortLevel.value1.ToString();
            troopNextTxt.text = "MAX";
            durCurrentTxt.text = string.Format("+{0}",
                fortLevel.value2);
            durNextTxt.text = "MAX";
            // At max level the time label shows a zero duration, and the button is forced off.
            timeTxt.text = StringUtil.timeFormat(Convert.ToSingle(0), true, false);
            enabled = false;
        }
        // Each resource line first defaults to a zero requirement over the gold-coloured stock.
        // This way a resource missing from the cost still shows a line.
        woodMsgTxt.text = string.Format("{0}/[DFCC32FF]{1}[-]", 0, StringUtil.formatCount(Data.role.wood));

        stoneMsgTxt.text = string.Format("{0}/[DFCC32FF]{1}[-]", 0, StringUtil.formatCount(Data.role.rock));

        ironMsgTxt.text = string.Format("{0}/[DFCC32FF]{1}[-]", 0, StringUtil.formatCount(Data.role.iron));


        // The cost string becomes key/amount pairs. Only the keys wood, rock and iron are matched
        // below, and any other key is ignored.
        List<ResInfo> resList = ResInfo.str2list(cost);

        for (int i = 0; i < resList.Count; i++)
        {
            ResInfo res = resList[i];
            if (res.key == "wood")
            {
                // The requirement goes before the slash, and the stock turns red when the
                // requirement exceeds it. For example, a cost of 500 against 300 wood shows 500
                // over a red 300 and clears enabled.
                woodMsgTxt.text = string.Format("{0}/{1}{2}[-]", res.num, res.num > Data.role.wood ? "[FF0000]" : "[DFCC32FF]", StringUtil.formatCount(Data.role.wood));
                // The comparison is inclusive, so a cost exactly equal to the stock keeps the
                // button enabled.
                enabled &= res.num <= Data.role.wood;
            }
            else if (res.key == "rock")
            {
                stoneMsgTxt.text = string.Format("{0}/{1}{2}[-]", res.num, res.num > Data.role.rock ? "[FF0000]" : "[DFCC32FF]", StringUtil.formatCount(Data.role.rock));
                enabled &= res.num <= Data.role.rock;
            }
            else if (res.key == "iron")
            {
                ironMsgTxt.text = string.Format("{0}/{1}{2}[-]", res.num, res.num > Data.role.iron ? "[FF0000]" : "[DFCC32FF]", StringUtil.formatCount(Data.role.iron));
                enabled &= res.num <= Data.role.iron;
            }

        }
        // The button state is applied once, after every cost entry has been checked.
        upBtn.GetComponent<UIButton>().isEnabled = enabled;



    }



}
