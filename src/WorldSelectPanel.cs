/*
 * Lists the maps of one adventure area in a grid of ten worldItem slots, and lets the player page
 * between areas, go back, or enter a map. show fills the slots from Data.adventure and records
 * each shown WorldItem in maps by map id. It also requests the area's list from the server, and
 * listCallback matches that reply against maps to set each item's stars. A RoleExplore_start reply
 * switches the current adventure and returns to the index panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class WorldSelectPanel : BaseMonoBehaviour
{

    public GameObject backBtn;
    public UILabel title;
    public UILabel levelTxt;
    public UIGrid grid;
    public UIButton leftBtn;
    public UIButton rightBtn;

    private Hashtable maps;
    private int nowArea;


    public void Awake()
    {
        // Wires exactly worldItem0 to worldItem9; show reuses the same ten slots.
        for (int i = 0; i < 10; i++)
        {
            GameObject item = grid.transform.Find("worldItem" + i).gameObject;
            UIEventListener.Get(item).onClick = onItemClick;
        }

        UIEventListener.Get(leftBtn.gameObject).onClick = onClick;
        UIEventListener.Get(rightBtn.gameObject).onClick = onClick;
        UIEventListener.Get(backBtn).onClick = onClick;
        maps = new Hashtable();
    }

    public void OnEnable()
    {
        if (Socket != null)
        {
            Socket.addCallBack(CMD.RoleExplore_start, callback);
            Socket.addCallBack(CMD.RoleExplore_getlist, listCallback);
        }

    }
    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.RoleExplore_start, callback);
            Socket.removeCallBack(CMD.RoleExplore_getlist, listCallback);
        }
    }

    private void listCallback(JsonData msg)
    {
        // The list's keys are converted to int before the lookup in maps.
        IDictionary list = msg["data"]["list"];
        foreach (System.Collections.DictionaryEntry entry in list)
        {
            WorldItem item = (WorldItem)maps[Convert.ToInt32(entry.Key.ToString())];
            // A null value clears the stars by passing an empty string.
            if (entry.Value != null)
            {
                string answer = entry.Value.ToString();
                item.showStar(answer);
            }
            else
            {
                item.showStar(string.Empty);
            }
        }
    }
    private void callback(JsonData msg)
    {
        Data.adventure.changeCurrent(msg["data"]);
        main.showIndexPanel();
        main.adventrue.show();
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == leftBtn.gameObject)
        {
            main main = CacheData.Instance.mainList[Data.adventure.openid];
            // Left moves up one area and stops at the furthest opened area; right moves down and
            // stops at area 1.
            if(nowArea >= main.area_id)
            {
                Tip.show(Manager.Language.GetString("WorldSelectPanel.Tip1"), 20);
                return;
            }
            show(nowArea + 1);
        }
        else if (go == rightBtn.gameObject)
        {
            if(nowArea <= 1)
            {
                Tip.show(Manager.Language.GetString("WorldSelectPanel.Tip2"), 20);
                return;
            }
            show(nowArea - 1);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void onItemClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        WorldItem item = go.GetComponent<WorldItem>();
        // Picking the map already in progress just closes the panel; any other map goes through
        // checkEnterMap with its id.
        if (item.id == Data.adventure.id)
        {
            gameObject.SetActive(false);
            main.showIndexPanel();
        }
        else
        {
            JsonData info = new JsonData();
            info["id"] = item.id;
            main.adventrue.checkEnterMap(info);
        }
    }

    /// <summary>
    /// 显示地图
    /// </summary>
    /// <param name="areaId">地图序号从1开始</param>
    public void show(int areaId)
    {
        JsonData info = new JsonData();
        info["areaid"] = (JsonData)areaId;
        Socket.Send(CMD.RoleExplore_getlist, info);
        // The request above is sent even for an area with no maps; only the panel contents depend
        // on the local list.
        ArrayList list = Data.adventure.getMapList(areaId);
        int mapCount = list.Count;
        if (list.Count > 0)
        {
            // nowArea changes only when the area has maps, so paging into an empty area shows a
            // tip and keeps the current page.
            nowArea = areaId;
            gameObject.SetActive(true);
            // maps is cleared so a list reply only finds items of the area now shown.
            maps.Clear();
            for (int i = 0; i < 10; i++)
            {
                GameObject item = grid.transform.Find("worldItem" + i).gameObject;
                WorldItem worldItem = item.GetComponent<WorldItem>();
                // Slots past mapCount are hidden, and at most ten maps are shown even if the list
                // is longer.
                if (i >= mapCount)
                {
                    item.SetActive(false);
                }
                else
                {
                    item.SetActive(true);
                    main main = (main)list[i];
                    worldItem.show(main);
                    maps.Add(main.id, worldItem);
                }

            }
            // Reposition lays out the grid again after slots were shown or hidden.
            grid.Reposition();
        }
        else
        {
            Tip.show(String.Format(Manager.Language.GetString("WorldSelectPanel.Tip3"), areaId), 20);
        }
    }

}
