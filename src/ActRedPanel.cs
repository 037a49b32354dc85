/*
 * Lists the red-packet offers. On enable it registers for the info and reward replies and then
 * requests the info. An info reply replaces the stored list and rebuilds the rows; a reward reply
 * marks the packet with the returned index as done and then rebuilds.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// The red-packet offers, one ActRedShowItem row each; a grabbed packet shows as claimed.
/// </summary>
public class ActRedPanel : DynamicScrollView
{
    public GameObject itemObject;

    void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.ActRedpacket_getinfo, onInfo);
            Socket.addCallBack(CMD.ActRedpacket_reward, onReward);
            Socket.Send(CMD.ActRedpacket_getinfo);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActRedpacket_getinfo, onInfo);
            Socket.removeCallBack(CMD.ActRedpacket_reward, onReward);
        }
    }

    private void onInfo(JsonData msg)
    {
        Data.activity.initActRed(msg["data"]);
        show();
    }

    private void onReward(JsonData msg)
    {
        int index = (int)msg["data"]["index"];
        // Every entry with a matching index is marked, so duplicate indexes are all claimed; an
        // unknown index changes nothing but still rebuilds the rows.
        foreach (ActivityData.ActRedInfo red in Data.activity.redList)
        {
            if (red.index == index)
            {
                red.done = 1;
            }
        }
        show();
    }

    public void show()
    {
        removeItems();
        foreach (ActivityData.ActRedInfo red in Data.activity.redList)
        {
            NGUITools.AddChild(grid.gameObject, itemObject).GetComponent<ActRedShowItem>().show(red);
        }
        Reposition();
    }
}
