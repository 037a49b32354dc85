/*
 * Shows a confirmation dialog for conscripting or resetting the soldiers of one unit, with the
 * wood, food and iron it will cost. show stores the unit, count and callback, then picks the
 * unit's cost list from one of five conscription cost settings by weapon type. It fills the
 * description and prints each resource cost scaled by 0.8 times the count. Setup runs once, from
 * Awake or from the first show: it finds the child widgets, sets the fixed button texts and reads
 * the cost settings. Confirming runs the stored callback and hides the dialog; close and cancel
 * only hide it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Wow3RecTipPanel : BaseMonoBehaviour
{
    private GameObject closeBtn;
    private GameObject okBtn;
    private GameObject cancelBtn;
    private UILabel descTxt;    //描述文本
    private UILabel woodTxt;    //木材数量显示文本
    private UILabel foodTxt;    //食物数量显示文本
    private UILabel ironTxt;    //铁矿数量显示文本
    private UILabel titleTxt;   //标题文本
    private UILabel okTxt;      //确定按钮显示文本
    private UILabel cancelTxt;  //取消按钮显示文本
    private UILabel labelTxt1;

    //配置表
    private setting_info wow_conscription_cost_1;
    private setting_info wow_conscription_cost_2;
    private setting_info wow_conscription_cost_3;
    private setting_info wow_conscription_cost_4;
    private setting_info wow_conscription_cost_5;
    /// <summary>
    /// Rebuilt by GetCostList on every show and read only by showRes, so it always holds the costs
    /// of the unit last shown.
    /// </summary>
    private List<ItemInfo> costList;    //消费项列表

    private int _num;           //征召士兵数量
    private WorldWarData.NewTroopHeroInfo _troInfo;  //兵种信息
    private System.Action action;     //回调函数
    /// <summary>
    /// Set only after InitPanel and initCostList have both run, so a second Awake, whether from
    /// Unity or from show, returns early and does not add the click handlers again.
    /// </summary>
    private bool initAwake = false;

    void Awake()
    {
        if(initAwake == true)
        {
            return;
        }
        InitPanel();
        initCostList();
        initAwake = true;
    }

    void InitPanel()
    {
        descTxt = transform.Find("descTxt").GetComponent<UILabel>();
        closeBtn = transform.Find("closeBtn").gameObject;
        okBtn = transform.Find("okBtn").gameObject;
        cancelBtn = transform.Find("cancelBtn").gameObject;
        labelTxt1 = transform.Find("labelTxt1").GetComponent<UILabel>();
        woodTxt = transform.Find("woodTxt").GetComponent<UILabel>();
        foodTxt = transform.Find("foodTxt").GetComponent<UILabel>();
        ironTxt = transform.Find("ironTxt").GetComponent<UILabel>();
        titleTxt = transform.Find("yellowLight/titleTxt").GetComponent<UILabel>();
        okTxt = transform.Find("okBtn/okTxt").GetComponent<UILabel>();
        cancelTxt = transform.Find("cancelBtn/cancelTxt").GetComponent<UILabel>();
        titleTxt.text = Manager.Language.GetString("DialogDefaultTitle", "");
        okTxt.text = Manager.Language.GetString("BtnEnsure", "");
        cancelTxt.text = Manager.Language.GetString("BtnCancel", "");
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(okBtn).onClick = onMouseClick;
        UIEventListener.Get(cancelBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            this.gameObject.SetActive(false);
        }
        else if (go == okBtn)
        {
            // Runs the callback given to the latest show, before the panel is hidden.
            action();
            this.gameObject.SetActive(false);
        }
        else if (go == cancelBtn)
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示征召确定框
    /// </summary>
    /// <param name="info">兵种信息。</param>
    /// <param name="num">数量。</param>
    /// <param name="type">类型  1:征召    2:重置士兵</param>
    public void show(WorldWarData.NewTroopHeroInfo info, int num, int type, System.Action callBack)
    {
        // Unity runs Awake only when the object first becomes active, so show runs the setup
        // itself if it is called on a panel that has never been active.
        if (!initAwake)
        {
            Awake();
        }
        _troInfo = info;
        _num = num;
        action = callBack;
        // The panel is activated before the costs are read; initAwake is already true here, so any
        // Awake that Unity triggers now returns at once.
        this.gameObject.SetActive(true);
        GetCostList();
        // A type other than 1 or 2 leaves descTxt with the text from the previous show.
        if (type == 1)
        {
            descTxt.text = string.Format(Manager.Language.GetString("Wow3RecTipPanel.descTxt.1", ""), HeroConstants.getHeroName(info.hInfo), num);
        }
        else if (type == 2)
        {
            // The reset text gets the unit's name for both of its format arguments.
            descTxt.text = string.Format(Manager.Language.GetString("Wow3RecTipPanel.descTxt.2", ""), HeroConstants.getHeroName(info.hInfo), HeroConstants.getHeroName(info.hInfo));
        }
        showRes();
    }

    void showRes()
    {
        // Each cost is multiplied by 0.8 per soldier. Example: with num 10 the ratio is 8, so a
        // wood cost of 150 shows as 1200. Convert.ToInt32 rounds a fractional product to the
        // nearest whole number.
        float ratio = _num * 0.8f;
        // A resource missing from the unit's costs costs nothing.
        woodTxt.text = foodTxt.text = ironTxt.text = StringUtil.formatCount(0);
        for (int i = 0; i < costList.Count; i++)
        {
            ItemInfo item = costList[i];
            // Only wood, food and iron are shown, and any other sysid is skipped. If a resource
            // appears more than once, the last entry sets the label.
            if (item.sysid == "wood")
            {
                woodTxt.text = StringUtil.formatCount(Convert.ToInt32(item.num * ratio));
            }
            else if (item.sysid == "food")
            {
                foodTxt.text = StringUtil.formatCount(Convert.ToInt32(item.num * ratio));
            }
            else if (item.sysid == "iron")
            {
                ironTxt.text = StringUtil.formatCount(Convert.ToInt32(item.num * ratio));
            }
        }
    }

    //初始化消费兵种表
    void initCostList()
    {
        // The raw settings are read once during setup and kept, and GetCostList parses the one it
        // needs on each show.
        wow_conscription_cost_1 = Cache.SettingInfo["wow_conscription_cost_1"];
        wow_conscription_cost_2 = Cache.SettingInfo["wow_conscription_cost_2"];
        wow_conscription_cost_3 = Cache.SettingInfo["wow_conscription_cost_3"];
        wow_conscription_cost_4 = Cache.SettingInfo["wow_conscription_cost_4"];
        wow_conscription_cost_5 = Cache.SettingInfo["wow_conscription_cost_5"];
    }

    /// <summary>
    /// weapon_type 1 to 5 picks the matching cost setting; any other type leaves an empty list and
    /// every label shows 0.
    /// </summary>
    void GetCostList()
    {
        // The list is emptied first, so a weapon_type outside 1 to 5 gives no costs rather than
        // those of the previous unit.
        costList = new List<ItemInfo>();
        switch (_troInfo.hInfo.baseInfo.weapon_type)
        {
            case 1:
                costList = ResInfo.str2itemList(wow_conscription_cost_1.value);
                break;
            case 2:
                costList = ResInfo.str2itemList(wow_conscription_cost_2.value);
                break;
            case 3:
                costList = ResInfo.str2itemList(wow_conscription_cost_3.value);
                break;
            case 4:
                costList = ResInfo.str2itemList(wow_conscription_cost_4.value);
                break;
            case 5:
                costList = ResInfo.str2itemList(wow_conscription_cost_5.value);
                break;
            default:
                break;
        }
    }
}
