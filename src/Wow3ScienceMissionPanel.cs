/*
 * Shows the science currently being researched and counts its time down once a second. show picks
 * a science whose expire is later than the local time. When the count reaches zero, reduceTime
 * raises that science's level, tells the science panel, and calls show again. That second call
 * either picks the next running science or shows the free text.
 */
using System.Collections.Generic;

/// <summary>
/// The mission bar of the science screen: the science being researched and the time left, which
/// raises its level on the tile when it runs out.
/// </summary>
public class Wow3ScienceMissionPanel : BaseMonoBehaviour
{
    public UILabel missionTxt;
    public UILabel timeTxt;
    public Wow3MainPanel mainPanel;

    private WorldWarData.ScienceInfo mission;

    public void Awake()
    {
        missionTxt.text = Manager.Language.GetString("Wow3ScienceMissionPanel.freeTxt");
        timeTxt.text = string.Empty;
    }

    public void show()
    {
        gameObject.SetActive(true);
        // The old timer is cancelled first so that repeated calls to show never run two
        // countdowns.
        CancelInvoke("reduceTime");
        mission = null;
        // If several sciences are still running, the last one in the Values order wins.
        foreach (WorldWarData.ScienceInfo info in Data.worldWar.scienceList.Values)
        {
            if (info.expire > Data.role.local_time)
            {
                mission = info;
            }
        }
        if (mission == null)
        {
            // Awake is reused to reset both labels to the free state; no timer runs then.
            Awake();
            return;
        }
        missionTxt.text = string.Format(Manager.Language.GetString("Wow3ScienceMissionPanel.missionTxt"), Cache.WowCityScienceList[mission.id].name, mission.level + 1);
        reduceTime();
        InvokeRepeating("reduceTime", 1f, 1f);
    }

    void reduceTime()
    {
        int time = mission.expire - Data.role.local_time;
        timeTxt.text = StringUtil.timeFormat(time);
        if (time <= 0)
        {
            mission.level++;
            // Setting expire to 0 makes the following show skip this science.
            mission.expire = 0;
            mainPanel.sciencePanel.techDoneShow(new List<int> { mission.id });
            show();
        }
    }
}
