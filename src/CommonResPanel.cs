/*
 * Keeps a header strip of coin, gold and ticket counts, a clock, a network icon and a power bar up
 * to date. Awake looks up the child widgets by path once. OnEnable binds the three count labels to
 * the role data and starts a one-second clock tick, and OnDisable unbinds them and stops the tick,
 * so updates run only while the panel is active.
 */
using UnityEngine;

public class CommonResPanel : BaseMonoBehaviour
{

    private GameObject addGoldBtn;
    private GameObject addCoinBtn;
    private UILabel timeTxt;
    private UILabel coinTxt;
    private UILabel ticketTxt;
    private UILabel goldTxt;
    private UISprite netState;
    private UISprite powerLine;
    // Use this for initialization
    void Awake()
    {
        InitPanel();
    }
    void InitPanel()
    {
        // Each path must exist under this transform, or the .gameObject or GetComponent call on
        // the missing child throws.
        addGoldBtn = transform.Find("addGoldBtn").gameObject;
        addCoinBtn = transform.Find("addCoinBtn").gameObject;
        timeTxt = transform.Find("timeTxt").GetComponent<UILabel>();
        coinTxt = transform.Find("coinTxt").GetComponent<UILabel>();
        ticketTxt = transform.Find("ticketTxt").GetComponent<UILabel>();
        goldTxt = transform.Find("goldTxt").GetComponent<UILabel>();
        powerLine = transform.Find("power/powerLine").GetComponent<UISprite>();
        netState = transform.Find("netState").GetComponent<UISprite>();
        UIEventListener.Get(addGoldBtn).onClick = this.onMouseClick;
        UIEventListener.Get(addCoinBtn).onClick = this.onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == addGoldBtn)
        {
            Debug.Log(addGoldBtn);
        }
        else if (go == addCoinBtn)
        {
            Debug.Log(addCoinBtn);
        }
    }

    public void OnEnable()
    {
        // Each bind is matched by an unbind in OnDisable with the same key and method, so toggling
        // the panel does not stack subscriptions.
        Data.role.bind("coin", new BaseData.UpdateCallback(updateCoin), true);
        Data.role.bind("gold", new BaseData.UpdateCallback(updateGold), true);
        Data.role.bind("ticket", new BaseData.UpdateCallback(updateTicket), true);
        show();
    }

    public void OnDisable()
    {
        Data.role.unbind("coin", new BaseData.UpdateCallback(updateCoin));
        Data.role.unbind("gold", new BaseData.UpdateCallback(updateGold));
        Data.role.unbind("ticket", new BaseData.UpdateCallback(updateTicket));
        CancelInvoke("updateLocalTime");
    }


    private void show()
    {
        // Cancelling first keeps a single repeating timer when show runs again, and the direct
        // call fills the clock at once instead of after the first second.
        CancelInvoke("updateLocalTime");
        updateLocalTime();
        InvokeRepeating("updateLocalTime", 1f, 1f);
    }

    void updateCoin(object value)
    {
        // Coin is unboxed as long, while gold and ticket are unboxed as int; an unboxing cast must
        // match the boxed type exactly or it throws.
        coinTxt.text = "" + StringUtil.formatCount((long)value);
    }

    void updateGold(object value)
    {

        goldTxt.text = "" + StringUtil.formatCount((int)value);
    }

    void updateTicket(object value)
    {
        ticketTxt.text = "" + StringUtil.formatCount((int)value);
    }

    private void updateLocalTime()
    {
        // hh is the 12-hour hour, t is the first letter of the AM/PM designator and \\M is a
        // literal M, so 3:07 in the afternoon shows as 03:07PM under an English culture.
        timeTxt.text = System.DateTime.Now.ToString("hh:mmt\\M");
        netState.spriteName = main.netState.spriteName;
        powerLine.fillAmount = main.powerLine.fillAmount;
    }

}
