/*
 * Shows the meal activity: on enable it asks the server for meal info, then lists the entries
 * whose day range covers the current server day. Entries of type 1 are all listed, while type 2
 * entries are ordered by id and only the first unclaimed one is listed. While enabled, a 60-second
 * repeating timer adds one to the online counter and tells the list to refresh its times. A reward
 * reply updates only the claimed entry and, for type 2, passes along the entry whose id is one
 * higher.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class MealPanel : BaseMonoBehaviour
{
    public UILabel descTxt;
    public MealScrollView list;
    private setting_info act_meal_desc;

    private UILabel title;
    private UILabel defaultTxt;

    /// <summary>
    /// Sorts entries by ascending id; both objects must be act_meal or the casts throw.
    /// </summary>
    internal class OrderCompare : IComparer
    {
        public int Compare(object x, object y)
        {
            act_meal aX = (act_meal)x;
            act_meal aY = (act_meal)y;
            return aX.id - aY.id;

        }
    }

    private void Awake()
    {
        title = transform.Find("titleTxt").GetComponent<UILabel>();
        defaultTxt = transform.Find("timeTxt").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("MealPanel.title");
        defaultTxt.text = Manager.Language.GetString("MealPanel.defaultTxt");
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.ActMeal_reward, this.onReward);
            Socket.addCallBack(CMD.ActMeal_getinfo, this.onInfo);

            // The description is read and unescaped only once per panel; Regex.Unescape turns
            // escape sequences in the setting text into real characters.
            if (this.act_meal_desc == null)
            {
                this.act_meal_desc = Cache.SettingInfo["act_meal_desc"];
                descTxt.text = Regex.Unescape(act_meal_desc.value);
            }
            Socket.Send(CMD.ActMeal_getinfo);


            //图标消失
            Data.role.act_meal = 0;
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            this.CancelInvoke();
            Socket.removeCallBack(CMD.ActMeal_reward, this.onReward);
            Socket.removeCallBack(CMD.ActMeal_getinfo, this.onInfo);
        }
    }

    private void onInfo(JsonData msg)
    {
        Data.activity.initMeal(msg["data"]);
        // 如果在 60 秒内返回的？扣 60 秒
        this.CancelInvoke();
        // The immediate updateTime call below adds the unit back, so an online value of 5 stays 5
        // after this reply and becomes 6 after the first 60-second tick.
        Data.activity.mealInfo.online--;
        this.show();
        this.updateTime();

        this.InvokeRepeating("updateTime", 60, 60);
    }

    private void updateTime()
    {
        Data.activity.mealInfo.online++;
        this.list.updateTime();
    }

    private void onReward(JsonData msg)
    {
        // 计算新奖励
        int id = Convert.ToInt32(msg["data"]["id"].ToString());

        // Scans every cached entry; if several share an id, the last one the Hashtable iteration
        // reaches wins.
        Hashtable allList = Cache.ActMealList;

        act_meal meal = null;
        // 找到目前的
        foreach (DictionaryEntry element in allList)
        {
            act_meal amItem = (act_meal)element.Value;
            if (amItem.id == id)
            {
                meal = amItem;
            }
        }
        act_meal next = null;
        // 找下一个
        if (meal != null && meal.type == 2)
        {
            foreach (DictionaryEntry element in allList)
            {
                act_meal amItem = (act_meal)element.Value;
                if (amItem.id == id + 1)
                {
                    next = amItem;
                }
            }
        }

        // 更新部分
        this.list.showUpdate(meal, next);
    }

    public void show()
    {
        Hashtable allList = Cache.ActMealList;

        this.list.removeItems();

        ArrayList mission = new ArrayList();
        // An entry is listed only if the server day lies within its start_day and end_day, both
        // inclusive.
        foreach (DictionaryEntry element in allList)
        {
            act_meal amItem = (act_meal)element.Value;
            if (Data.role.server_day >= amItem.start_day && Data.role.server_day <= amItem.end_day)
            {
                if (amItem.type == 1)
                {
                    this.list.addItem(amItem);
                }
                else if (amItem.type == 2)
                {
                    mission.Add(amItem);
                }
            }
        }

        //   时间任务
        mission.Sort(new OrderCompare());
        // Stops at the first unclaimed entry; with ids 3, 4 and 5 where 3 is claimed, only 4 is
        // listed, and if all are claimed none is.
        for (int i = 0; i < mission.Count; i++)
        {
            act_meal item = (act_meal)mission[i];
            if (!Data.activity.checkMealGet(item.id))
            {
                list.addItem(item);
                break;
            }
        }

        this.list.Reposition();
    }
    /// <summary>
    /// Only plays the click sound.
    /// </summary>
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
    }
}
