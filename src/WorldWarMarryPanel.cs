/*
 * Confirms a marriage match and lets the player buy rings. Opening the panel shows how many
 * "ring_forever" items are held and listens for buy replies, which refresh that count; the add
 * button asks for confirmation with the price from the "wow_ring_price" setting before sending a
 * buy request. OK sends the match request and closes the panel, and close or cancel just hide it.
 */
using LitJson;
using UnityEngine;

public class WorldWarMarryPanel : BaseMonoBehaviour {
    GameObject closeBtn, addBtn,okBtn, cancelBtn;
    UILabel consumeTxt, descTxt, whetherTxt,hintTxt,confirmTxt1,cancelTxt;
	
	
	void Awake ()
	{
		InitPanel ();
	}

	void InitPanel ()
    {
        closeBtn = transform.Find("closeBtn").gameObject;
        addBtn = transform.Find("addBtn").gameObject;
        okBtn = transform.Find("okBtn").gameObject;
        cancelBtn = transform.Find("cancelBtn").gameObject;

        consumeTxt = transform.Find("consumeTxt").GetComponent<UILabel>();
        descTxt = transform.Find("descTxt").GetComponent<UILabel>();
        whetherTxt = transform.Find("whetherTxt").GetComponent<UILabel>();
        hintTxt = transform.Find("Sprite/hintTxt").GetComponent<UILabel>();
        confirmTxt1 = transform.Find("okBtn/confirmTxt1").GetComponent<UILabel>();
        cancelTxt = transform.Find("cancelBtn/cancelTxt").GetComponent<UILabel>();

        whetherTxt.text = Manager.Language.GetString("WorldWarMarryPanel.whetherTxt");
        descTxt.text = Manager.Language.GetString("WorldWarMarryPanel.descTxt");

        hintTxt.text = Manager.Language.GetString("DialogDefaultTitle");
        confirmTxt1.text = Manager.Language.GetString("BtnEnsure");
        cancelTxt.text = Manager.Language.GetString("BtnCancel");

         // The question text stays hidden; only the description and the ring count are shown.
         whetherTxt.gameObject.SetActive(false);
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(addBtn).onClick = onMouseClick;
        UIEventListener.Get(okBtn).onClick = onMouseClick;
        UIEventListener.Get(cancelBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
        else if (go == addBtn)
        {
            setting_info info=Cache.SettingInfo["wow_ring_price"];
            Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("WorldWarMarryPanel.addBtn.Dialog"), info.value), delegate (bool yes) {
                if (yes)
                {
                    Socket.Send(CMD.Union_buyring);
                }
            });
        }
        else if (go == okBtn)
        {
            // The panel closes right after sending, without waiting for the server reply.
            Socket.Send(CMD.Union_match);
            gameObject.SetActive(false);
        }
        else if (go == cancelBtn)
        {
            gameObject.SetActive(false);
        }
    }
	// 每次界面打开的时候调用

	public void OnEnable () {
        // The count is read again on each opening, since the bag may have changed while the panel
        // was hidden.
        consumeTxt.text = Manager.Language.GetString("WorldWarMarryPanel.consumeTxt") +Data.bag.getItemCount( "ring_forever");
        Socket.addCallBack(CMD.Union_buyring,onBuy);
	}

    /// <summary>
    /// Reads the bag count again after each buy reply so the shown ring count follows the purchase.
    /// </summary>
    void onBuy(JsonData msg)
    {
        consumeTxt.text = Manager.Language.GetString("WorldWarMarryPanel.consumeTxt") + Data.bag.getItemCount("ring_forever");
    }
	// 界面关闭的时候调用
	
	public void OnDisable () {
        Socket.removeCallBack(CMD.Union_buyring,onBuy);
	}

    public void show()
    {

    }
}
