/*
 * Shows the adventure world map with nine area buttons, m1 to m9, under bg1. Awake collects them
 * into maps keyed by area number and hides them. OnEnable reveals areas from the furthest opened
 * one down to 1 and marks the current area with its fight icon. Clicking an area opens
 * WorldSelectPanel for that number.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;

public class WorldPanel : BaseMonoBehaviour
{

    public GameObject backBtn;
    public WorldSelectPanel selectPanel;
    public Hashtable maps;

    public void Awake()
    {
        UIEventListener.Get(backBtn).onClick = onClick;
        maps = new Hashtable();
        string lvStr = GlobalTools.isBanshu ? Manager.Language.GetString("PlayerItem.lvStr") : "Lv.";
        // i runs 1 to 9, matching both the m1..m9 object names and the keys later looked up by
        // showMapState.
        for (int i = 1; i < 10; i++)
        {
            GameObject map = transform.Find("bg1/m" + i).gameObject;
            UIEventListener.Get(map).onClick = onMapClick;
            UILabel levelLabel = map.transform.Find("levelTxt").gameObject.GetComponent<UILabel>();
            // Placeholder range until showMapState writes the area's own level_fit.
            levelLabel.text = "(" + lvStr + 1 + " ~ " + lvStr + 30 + ")";//根据地图改变
            map.SetActive(false);
            maps.Add(i, map);
        }
    }
    public void OnEnable()
    {
        if (Data.adventure.Init)
        {
            main main = Cache.mainList[Data.adventure.openid];
            // Areas above main.area_id are not touched here.
            for (int i = main.area_id; i >= 1; i--)
            {
                if (Data.adventure.nowMain.area_id == i)
                {
                    showMapState(i, 1);
                }
                else
                {
                    showMapState(i, 2);
                }
            }
        }
        if (Socket)
        {
            Socket.addCallBack(CMD.RoleExplore_start, onStartBack);
        }
    }
    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.RoleExplore_start, onStartBack);
        }
    }
    private void onStartBack(JsonData msg)
    {

    }

    private void onMapClick(GameObject go)
    {
        // Drops the leading letter of the object name, so m3 gives area 3.
        int id = System.Convert.ToInt32(go.name.Substring(1));
        selectPanel.show(id);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        main.showIndexPanel();
    }

    /// <summary>
    /// 显示地图状态
    /// </summary>
    /// <param name="areaId">地图编号 1~9</param>
    /// <param name="state"> 1解锁地图 2显示已探索地图</param>
    private void showMapState(int areaId, int state)
    {

        main main = Data.adventure.getAreaInfo(areaId);

        // The boxed int key matches the int keys added in Awake; an area number outside 1 to 9
        // gives null and returns early.
        GameObject map = (GameObject)maps[areaId];
        if (map == null)
        {
            return;
        }
        GameObject fight = map.transform.Find("fight").gameObject;
        UILabel levelLabel = map.transform.Find("levelTxt").gameObject.GetComponent<UILabel>();
        string lvStr = GlobalTools.isBanshu ? Manager.Language.GetString("PlayerItem.lvStr") : "Lv.";
        if (state == 0)
        {
            map.SetActive(false);
        }
        else if (state == 1)
        {
            map.SetActive(true);
            fight.SetActive(true);
            // level_fit is read as "min,max": "10,20" shows as (Lv.10 ~ Lv.20), with the localized
            // prefix instead when isBanshu is set.
            string[] levelArr = StringUtil.Split(main.level_fit, ",");
            levelLabel.text = "(" + lvStr + levelArr[0] + " ~ " + lvStr + levelArr[1] + ")";//根据地图改变
        }
        else
        {
            string[] levelArr = StringUtil.Split(main.level_fit, ",");
            levelLabel.text = "(" + lvStr + levelArr[0] + " ~ " + lvStr + levelArr[1] + ")";//根据地图改变
            map.SetActive(true);
            fight.SetActive(false);
        }
    }
}
