using System;
using UnityEngine;

/// <summary>
/// One day of the festival calendar; state 0 is not yet open, 1 prayed and claimable, 2 missed
/// (made up for gems), 3 claimed. A tap selects the day and opens its reward popup.
/// </summary>
public class ActFestivalCalendarItem : BaseMonoBehaviour
{
    public UILabel dayTxt;
    public GameObject light;
    public GameObject repairSign;
    public GameObject getSign;
    public ActFestivalCalendarPanel calendarPanel;
    public int state;
    public string _date;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        calendarPanel.dailySelect = this;
        calendarPanel.showAwardPanel(state == 2 ? 2 : 1);
    }

    public void show(string date)
    {
        ActivityData.ActFestivalCalendar canlendar = Data.activity.actFestival.canlendar;
        _date = date;
        gameObject.SetActive(true);
        dayTxt.text = Convert.ToInt32(date.Substring(date.LastIndexOf('-') + 1)).ToString();
        if (canlendar.dailyDoneList.Contains(date))
        {
            state = 3;
        }
        else if (canlendar.prayList.ContainsKey(date))
        {
            state = 1;
        }
        else if (string.CompareOrdinal(date, canlendar.today) < 0)
        {
            state = 2;
        }
        else
        {
            state = 0;
        }
        light.SetActive(state == 1);
        repairSign.SetActive(state == 2);
        getSign.SetActive(state == 3);
    }
}
