/*
 * Displays one red-packet activity entry and makes its single button either claim the packet or
 * start a purchase. show stores the ActivityData.ActRedInfo in info, fills the labels from the
 * cached packet and pay tables, and sets selfCount from the bag. onMouseClick later reads info and
 * selfCount to choose between sending ActRedpacket_reward and calling Manager.pay. InitPanel runs
 * from Awake and must find the child widgets before show is called.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ActRedShowItem : BaseMonoBehaviour
{
    GameObject buyBtn;
    GameObject voucher;
    UILabel getTxt, prizeTxt, desc2Txt, getTxt1, getTxt2;
    UISprite colordiamondSp;
    UILabel countTxt;
    ItemBox itemBox;
    UILabel voucherTxt;
    ActivityData.ActRedInfo info;
    /// <summary>
    /// Count of the required voucher item held in the bag, set in show; a positive value makes the
    /// button claim instead of pay.
    /// </summary>
    long selfCount = 0;
    private void Awake()
    {
        InitPanel();
    }

    private void InitPanel()
    {
        buyBtn = transform.Find("buyBtn").gameObject;
        getTxt = transform.Find("getTxt").GetComponent<UILabel>();
        prizeTxt = transform.Find("buyBtn/prizeTxt").GetComponent<UILabel>();
        desc2Txt = transform.Find("desc/desc2Txt").GetComponent<UILabel>();
        getTxt1 = transform.Find("desc/getTxt1").GetComponent<UILabel>();
        getTxt2 = transform.Find("desc/getTxt2").GetComponent<UILabel>();
        itemBox = transform.Find("showItem").GetComponent<ItemBox>();
        colordiamondSp = transform.Find("desc/colordiamondSp").GetComponent<UISprite>();
        countTxt = transform.Find("showItem/countTxt").GetComponent<UILabel>();
        voucherTxt = transform.Find("buyBtn/voucher/voucherTxt").GetComponent<UILabel>();
        voucher = transform.Find("buyBtn/voucher").gameObject;
        UIEventListener.Get(buyBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == buyBtn)
        {
            // The entry with index 1, or any held voucher, claims directly; every other entry goes
            // to payment at the price of its pay_id.
            if (info.index == 1 || selfCount > 0)
            {
                //抢红包
                JsonData data = new JsonData();
                data["index"] = info.index;
                Socket.Send(CMD.ActRedpacket_reward,data);
            }
            else
            {
                //获取价格:  计算 充值
                pay_info payInfo = Cache.PayInfo[info.pay_id];
                // Throws if pay_id has no entry in Cache.PayInfo, because the lookup result is
                // dereferenced with no null check.
                Manager.pay(payInfo.price, payInfo.name, payInfo);
            }
        }
    }

    public void show(ActivityData.ActRedInfo red)
    {
        // info is kept for onMouseClick, which reads index and pay_id from it, so show has to run
        // before the button is clicked.
        info = red;
        //领取说明
        ResInfo receive = ResInfo.str2info(red.res);
        getTxt1.text = string.Format(Manager.Language.GetString("ActRedShowItem.getTxt1"), receive.num);


        List<ItemInfo> reward = ResInfo.str2itemList(red.res_ex);
        if (reward.Count > 0)
        {
            var getStr = Manager.Language.GetString("ActRedShowItem.getStr");
            for (int i = 0; i < reward.Count; i++)
            {
                // Rewards are joined with a separator after every entry but the last, so two
                // rewards with counts 1 and 2 give the prefix, then the first name x1, then 、,
                // then the second name x2.
                getStr += ItemConstants.getColorNameByQuality(reward[i]) + "x" + reward[i].num + (i == reward.Count - 1 ? "" : "、");
            }
            desc2Txt.text = getStr;
        }
        else
            desc2Txt.gameObject.SetActive(false);

        // A missing packet entry hides the second description line instead of formatting it.
        red_packet red_package = Cache.RedPacketList[red.red_id];
        if (red_package != null)
        {
            ItemInfo itemBase = ResInfo.str2item(red_package.res);
            getTxt2.text = string.Format(Manager.Language.GetString("ActRedShowItem.getTxt2"), red.red_num, itemBase.num);
        }
        else
            getTxt2.gameObject.SetActive(false);

        //购买花费
        pay_info payInfo = Cache.PayInfo[red.pay_id];

        // Default button text, replaced by the price only when no voucher is held and a pay entry
        // exists.
        prizeTxt.text = Manager.Language.GetString("ActRedShowItem.prizeTxt");
        voucherTxt.text = "";
        voucher.SetActive(false);

        ItemInfo itemReq = ResInfo.str2item(info.req);
        if (itemReq != null)
            selfCount = Data.bag.getItemCount(itemReq.sysid);

        if (selfCount > 0)
        {
            // A held voucher with no matching pay entry shows its count without a price.
            voucherTxt.text = $"拥有{payInfo?.price}元红包券x{selfCount}";
            voucher.SetActive(true);
        }
        else if (payInfo != null)
        {
            prizeTxt.text = "￥ [FFFF00]" + payInfo.price + "[-]";
        }
        // When done == 1 the obtained label shows and the button hides, so a finished entry cannot
        // be clicked again.
        getTxt.gameObject.SetActive(red.done == 1);
        buyBtn.gameObject.SetActive(!(red.done == 1));
    }
}
