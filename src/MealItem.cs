/*
 * Shows one meal reward row and, when its button is pressed, sends the claim request with the
 * meal's id. show stores the meal and fills the fixed parts. updateTime works out whether the meal
 * is open and whether it is already claimed, and sets the button and the claimed label from that.
 * show must run before either, because both read _info.
 */
using System;
using UnityEngine;
using LitJson;

/// <summary>
/// One meal reward: a meal opens between its start and end time of day, a timed task once the
/// player has been online its minutes today.
/// </summary>
public class MealItem : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel timeTxt;
    public ItemBox itemBox;
    public UIButton getBtn;
    public GameObject getedTxt;
    public act_meal _info;

    void Awake()
    {
        UIEventListener.Get(getBtn.gameObject).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        JsonData data = new JsonData();
        data["id"] = _info.id;
        Socket.Send(CMD.ActMeal_reward, data);
    }

    public void show(act_meal info)
    {
        _info = info;
        gameObject.SetActive(true);
        gameObject.name = info.id.ToString();
        titleTxt.text = info.name;
        itemBox.show(ResInfo.str2item(info.res), true);
        updateTime();
    }

    public void updateTime()
    {
        bool open;
        if (_info.type == 1)
        {
            string now = StringUtil.ConvertIntDateTime(Data.role.local_time).ToString("HH:mm");
            // The times are compared as "HH:mm" text, with the start included and the end
            // excluded. With 11:00-13:00, 12:30 is open and 13:00 is not.
            open = string.CompareOrdinal(now, _info.start_time) >= 0 && string.CompareOrdinal(now, _info.end_time) < 0;
            timeTxt.text = _info.start_time + "-" + _info.end_time;
        }
        else
        {
            // Example: a meal needing 60 with 45 online gives left = 15, so the button stays
            // disabled and the text shows 15.
            int left = _info.online - Data.activity.mealInfo.online;
            open = left <= 0;
            timeTxt.text = open ? string.Empty : string.Format(Manager.Language.GetString("MealItem.timeTxt"), left);
        }
        bool done = Data.activity.checkMealGet(_info.id);
        // A claimed meal hides the button and shows the claimed label whatever the time. An
        // unclaimed meal keeps the button, enabled only while open.
        getBtn.gameObject.SetActive(!done);
        getBtn.isEnabled = open;
        getedTxt.SetActive(done);
    }
}
