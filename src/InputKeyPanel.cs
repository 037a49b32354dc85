/*
 * Shows the player's invite code for copying, the invite rewards and a field for redeeming a gift
 * code. OnEnable registers the ActGift callbacks, builds the description and reward boxes once
 * from the invite settings, and calls show. onInfo fills in the player's code and invite count
 * from the reply. onClick either sends the typed code with ActGift_fetch or copies the player's
 * code to the clipboard.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using LitJson;

public class InputKeyPanel : BaseMonoBehaviour
{
    public UIInput cdkeyTxt;
    public UIButton copyBtn;
    public UIGrid grid;
    /// <summary>
    /// invite_reward also marks whether setup has run: while it is null, OnEnable reloads both
    /// settings and rebuilds the reward boxes.
    /// </summary>
    setting_info invite_reward, invite_level;
    public ItemBox item1;
    public ItemBox item2;
    public ItemBox item3;
    public ItemBox item4;
    public ItemBox item5;
    public ItemBox item6;
    ArrayList itemList;
    public UIButton keyBtn;
    public UIInput keyTxt;
    public UILabel descTxt, getTxt;
    UILabel copyBtnTxt,keyBtnTxt;
    public void Awake()
    {
        copyBtnTxt = copyBtn.transform.Find("txt").GetComponent<UILabel>();
        keyBtnTxt = keyBtn.transform.Find("txt").GetComponent<UILabel>();
        copyBtnTxt.text = Manager.Language.GetString("InputKeyPanel.copyBtnTxt");
        keyBtnTxt.text = Manager.Language.GetString("InputKeyPanel.keyBtnTxt");
        UIEventListener.Get(keyBtn.gameObject).onClick = onClick;
        UIEventListener.Get(copyBtn.gameObject).onClick = onClick;
        cdkeyTxt.defaultText = Manager.Language.GetString("InputKeyPanel.cdkeyTxt");
        // Submitting the code field sets it back to the player's own invite code, so the copy
        // button still copies that code.
        EventDelegate.Add(keyTxt.onSubmit, () => { keyTxt.value = Data.activity.inviteInfo.code; }, true);
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.ActGift_getinfo, onInfo);
            Socket.addCallBack(CMD.ActGift_fetch, onReward);
            if (invite_reward == null)
            {
                invite_reward = Cache.SettingInfo["invite_reward"];
                invite_level = Cache.SettingInfo["invite_level"];
                var levelName = "Lv.";
                descTxt.text = string.Format( Manager.Language.GetString("InputKeyPanel.descTxt"), levelName,invite_level.value);
                if (itemList == null)
                    itemList = new ArrayList() { item1, item2, item3, item4, item5, item6 };
                for (int k = 0; k < itemList.Count; k++)
                {
                    var box = (ItemBox)itemList[k];
                    box.gameObject.SetActive(false);
                }
                var rewards = ResInfo.str2itemList(invite_reward.value);
                for (int j = 0; j < rewards.Count; j++)
                {
                    var box = (ItemBox)itemList[j];
                    box.show(rewards[j], true);
                    box.gameObject.SetActive(true);
                }
            }
            show();
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActGift_getinfo, onInfo);
            Socket.removeCallBack(CMD.ActGift_fetch, onReward);
        }
    }

    void onInfo(JsonData msg)
    {
        Data.activity.initInviteInfo(msg["data"]);
        keyTxt.defaultText = Data.activity.inviteInfo.code;
        keyTxt.value = Data.activity.inviteInfo.code;
        setting_info max = Cache.SettingInfo["invite_num_max"];

        // The invite count and the invite_num_max setting fill the two placeholders, for example
        // count 2 and max 10.
        getTxt.text = string.Format(Manager.Language.GetString("InputKeyPanel.getTxt"), Data.activity.inviteInfo.count,max.value);
    }

    void onReward(JsonData msg)
    {
        // The reply is not read, so every ActGift_fetch reply shows the same tip.
        Tip.show(Manager.Language.GetString("InputKeyPanel.onReward.tip"), 20);
    }

    public void show()
    {

    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (keyBtn.gameObject == go)
        {
            //领取礼包
            JsonData data = new JsonData();
            // The typed gift code is sent under the key id, and the field is cleared right after
            // sending, without waiting for the reply.
            data["id"] = cdkeyTxt.value;
            Socket.Send(CMD.ActGift_fetch, data);
            cdkeyTxt.value = "";
        }
        else
        {
            //复制
            ClipboardTools.CopyToClipboard(keyTxt.value);
            Tip.show(Manager.Language.GetString("InputKeyPanel.onClick.tip"), 20);
        }
    }
}
