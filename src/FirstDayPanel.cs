/*
 * Shows the first-recharge reward, its countdown and a button that either opens recharge or claims
 * the reward. OnEnable registers the socket callbacks, fills the reward boxes once from the
 * act_first_pay_reward setting and calls show. show requests the state and disables the button
 * until onInfo answers. onInfo stores the state, sets up the button and starts a one-second
 * countdown, and onReward marks the reward as taken. OnDisable removes both callbacks and stops
 * the countdown.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using LitJson;

public class FirstDayPanel : BaseMonoBehaviour
{
    /// <summary>
    /// Null until the first enable; the null check keeps the reward boxes from being rebuilt on
    /// later enables.
    /// </summary>
    setting_info act_first_pay_reward;
    public UILabel cdTxt;
    public UIButton getBtn;
    public UILabel getTxt;
    public UIGrid grid;
    public ItemBox item1;
    public ItemBox item2;
    public ItemBox item3;
    public ItemBox item4;
    public ItemBox item5;
    public ItemBox item6;
    public ItemBox item7;
    public ItemBox item8;
    ArrayList itemList;
    UILabel title, timeTxt;
    public void Awake()
    {
        title = transform.Find("titleTxt").GetComponent<UILabel>();
        timeTxt = transform.Find("timeTxt").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("FirstDayPanel.title");
        timeTxt.text = Manager.Language.GetString("FirstDayPanel.timeTxt");
        getTxt.text= Manager.Language.GetString("BtnGeted");
        UIEventListener.Get(getBtn.gameObject).onClick = onClick;
    }

    public void OnEnable()
    {
        if (Socket)
        {

            Socket.addCallBack(CMD.ActFirstPay_getinfo, onInfo);
            Socket.addCallBack(CMD.ActFirstPay_reward, onReward);
            if (act_first_pay_reward == null)
            {
                act_first_pay_reward = Cache.SettingInfo["act_first_pay_reward"];
                if (itemList == null)
                    itemList = new ArrayList() { item1, item2,item3,item4,item5,item6,item7,item8 };
                // Every box is hidden first, so only as many boxes as there are rewards, at most
                // eight, become visible.
                for (int k = 0; k < itemList.Count; k++)
                {
                    var box = (ItemBox)itemList[k];
                    box.gameObject.SetActive(false);
                }
                var rewards = ResInfo.str2itemList(act_first_pay_reward.value);
                for (int j = 0; j < itemList.Count && j < rewards.Count; j++)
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
            Socket.removeCallBack(CMD.ActFirstPay_getinfo, onInfo);
            Socket.removeCallBack(CMD.ActFirstPay_reward, onReward);
            CancelInvoke("showCD");
        }
    }

    void onInfo(JsonData msg)
    {
        Data.activity.initFirstInfo(msg["data"]);
        //接受到数据 显示
        getBtn.isEnabled = true;
        UILabel btnLab = getBtn.GetComponentInChildren<UILabel>();
        // State 1 labels the button for claiming and makes onClick send the reward request; state
        // 2 hides the button and shows getTxt instead.
        btnLab.text = Data.activity.firstInfo.state == 1 ? Manager.Language.GetString("FirstDayPanel.btTxt.1") : Manager.Language.GetString("FirstDayPanel.btTxt.2");
        getBtn.gameObject.SetActive(Data.activity.firstInfo.state != 2);
        getTxt.gameObject.SetActive(!getBtn.gameObject.activeSelf);
        CancelInvoke("showCD");
        showCD();
        // Earlier repeats are cancelled, then showCD runs at once and every second after, so
        // repeated onInfo replies do not stack timers.
        InvokeRepeating("showCD", 1f, 1f);
    }

    void onReward(JsonData msg)
    {
        // State is set to 2 locally without reading msg, giving the same display onInfo gives for
        // a taken reward.
        Data.activity.firstInfo.state = 2;
        getBtn.isEnabled = false;
        cdTxt.gameObject.SetActive(false);
        cdTxt.text = "";
        getBtn.gameObject.SetActive(false);
        getTxt.gameObject.SetActive(!getBtn.gameObject.activeSelf);
    }

    public void show()
    {
        Socket.Send(CMD.ActFirstPay_getinfo);
        getBtn.isEnabled = false;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (Data.activity.firstInfo.state != 1)
            main.showRechargePanel();
        else
            Socket.Send(CMD.ActFirstPay_reward);
    }

    void showCD()
    {
        // Once expire is earlier than local_time, the expired text shows, and CancelInvoke with no
        // name stops every pending Invoke on this component, which ends the countdown.
        if (Data.activity.firstInfo.expire < Data.role.local_time)
        {
            cdTxt.text = Manager.Language.GetString("FirstDayPanel.cdTxt.1");
            CancelInvoke();
        }
        else
        {
            var left = Data.activity.firstInfo.expire - Data.role.local_time;
            cdTxt.text =string.Format(Manager.Language.GetString("FirstDayPanel.cdTxt.2"), StringUtil.timeFormat(left, true, true));
        }
    }
}
