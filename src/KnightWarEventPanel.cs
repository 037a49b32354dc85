/*
 * Shows a king war event: a sprite named "event" plus its cid, its reward items parsed from the
 * res string, and a take button while fetch is 0 or a taken label when it is 1. The take button
 * sends the event id with the linked duel panel's type; close hides the panel.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// A king war event: its picture and reward, and the button that takes the reward
/// (KingWar_fetchEventRes).
/// </summary>
public class KnightWarEventPanel : BaseMonoBehaviour
{
    public KnightWarDuelPanel duelPanel;
    public UISprite icon;
    public UIGrid grid;
    public GameObject itemBox;
    public GameObject getBtn;
    public UILabel getTxt;
    public GameObject closeBtn;

    private KingWarData.EventDetail _info;

    void Awake()
    {
        itemBox.SetActive(false);
        // The label text is set once here; show only toggles the label.
        getTxt.text = Manager.Language.GetString("BtnGeted");
        UIEventListener.Get(getBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    public void show(KingWarData.EventDetail info)
    {
        _info = info;
        gameObject.SetActive(true);
        icon.spriteName = string.Format("event{0}", info.cid);
        // Old reward cells are removed at once so that Reposition lays out only the new ones.
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(grid.transform.GetChild(i).gameObject);
        }
        List<ItemInfo> items = ResInfo.str2itemList(info.res);
        for (int i = 0; i < items.Count; i++)
        {
            NGUITools.AddChild(grid.gameObject, itemBox).GetComponent<ItemBox>().show(items[i], true);
        }
        grid.Reposition();
        // A fetch value other than 0 or 1 hides both the button and the label.
        getBtn.SetActive(info.fetch == 0);
        getTxt.gameObject.SetActive(info.fetch == 1);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Taking the reward neither hides the panel nor swaps the button; that waits until show
        // runs again.
        if (go == getBtn)
        {
            JsonData req = new JsonData();
            req["type"] = duelPanel.type;
            req["id"] = _info.id;
            Socket.Send(CMD.KingWar_fetchEventRes, req);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
