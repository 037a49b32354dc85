/*
 * Shows the player's marriage screen: the spouse name, marriage counts and the list of marriage
 * rows. While the panel is enabled it listens for marriage data and marriage notices and requests
 * the data at once; each data reply loads Data.knight's marriage info and rebuilds the list, and
 * each notice asks for the data again. The apply button opens the matching panel only when the
 * player is unmarried and holds a ring.
 */
using LitJson;
using UnityEngine;

public class WorldWarMarriagePanel : BaseMonoBehaviour {
    GameObject AppBtn;
    UILabel descriptionTxt,nameTxt1,nameTxt2;
    UILabel numberTxt, nameTxt;
    WorldWarMarriageScrollView list;
    WorldWarBuyringPanel buyringPanel;
    WorldWarMarryPanel marryPanel;
    WorldWarMarriageItem marriageItem;
	
	
	void Awake ()
	{
		InitPanel ();
	}

	void InitPanel ()
    {
        AppBtn = transform.Find("AppBtn").gameObject;

        descriptionTxt = transform.Find("descriptionTxt").GetComponent<UILabel>();
        nameTxt1 = transform.Find("sprite/nameTxt1").GetComponent<UILabel>();
        nameTxt2 = transform.Find("sprite/nameTxt2").GetComponent<UILabel>();
        numberTxt = transform.Find("Sprite/numberTxt").GetComponent<UILabel>();
        nameTxt = transform.Find("Sprite/nameTxt").GetComponent<UILabel>();
        nameTxt1.text = Manager.Language.GetString("WorldWarMarriagePanel.nameTxt1");
        nameTxt2.text = Manager.Language.GetString("WorldWarMarriagePanel.nameTxt2");
        UIEventListener.Get(AppBtn).onClick = onMouseClick;

        buyringPanel = transform.Find("buyringPanel").GetComponent<WorldWarBuyringPanel>();
        marryPanel = transform.Find("marryPanel").GetComponent<WorldWarMarryPanel>();
        // The row template under the scroll view is hidden so it does not show as a list entry.
        marriageItem = transform.Find("ScrollView/memberItem").GetComponent<WorldWarMarriageItem>();
        list = transform.Find("ScrollView").GetComponent<WorldWarMarriageScrollView>();
        marriageItem.gameObject.SetActive(false);
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == AppBtn)
        {
            // Any state other than 0 blocks a new application, and so does holding no
            // "ring_forever" item.
            if (Data.knight.marryData.state != 0)
            {
                Tip.show(Manager.Language.GetString("WorldWarMarriagePanel.AppBtn.tip.1"),20);
                return;
            }
            if(Data.bag.getItemCount("ring_forever")>0){
                marryPanel.gameObject.SetActive(true);
            }else{
                Tip.show(Manager.Language.GetString("WorldWarMarriagePanel.AppBtn.tip.2"),20);
            }
            
        }
    }
	
	// 每次界面打开的时候调用
	
	public void OnEnable () {
		if (Socket)
		{
			Socket.addCallBack (CMD.Union_marriage,   OnMarriage);
            Socket.addCallBack(CMD.Union_marrynotify, OnPropose);
            
			Socket.Send(CMD.Union_marriage);
		}
	}
	
	// 界面关闭的时候调用
	
	public void OnDisable () {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Union_marriage, OnMarriage);
            Socket.removeCallBack(CMD.Union_marrynotify, OnPropose);
           
        }
	}

    
    /// <summary>
    /// A marriage notice only triggers a fresh data request, and the reply redraws the whole list.
    /// </summary>
    void OnPropose(JsonData msg)
    {
        Socket.Send(CMD.Union_marriage);
    }

    void OnCancel(JsonData msg)
    {
        Socket.Send(CMD.Union_marriage);
    }
    void OnMatch(JsonData msg)
    {
        Socket.Send(CMD.Union_marriage);
    }

    /// <summary>
    /// Updates the single row whose id matches, using the type sent by the server.
    /// </summary>
    void OnMarry(JsonData msg)
    {
        int id = (int)msg["data"]["id"];
        int type=(int)msg["data"]["type"];
        list.marryItem(id,type);
    }

    void OnMarriage(JsonData msg)
    {
        Data.knight.initMarryInfo(msg["data"]);
        show();
    }
    
    public void show()
    {
        nameTxt.text = string.IsNullOrEmpty(Data.knight.marryData.spouse) ? Manager.Language.GetString("WorldWarMarriagePanel.nameTxt") : Data.knight.marryData.spouse;
        // E.g. num 3, max 5 and bonus 2 give "3/(5[00FF00]+2[FFFFFF])", the bonus drawn in green
        // and the rest in white by the NGUI colour tags.
        numberTxt.text = Data.knight.num + "/(" + Data.knight.marryData.max + "[00FF00]+"+Data.knight.marryData.num+"[FFFFFF])";
        setting_info info=Cache.SettingInfo["wow_mary_add_max"];
        // The setting "wow_mary_add_max" supplies the second number of the description.
        descriptionTxt.text = string.Format(Manager.Language.GetString("WorldWarMarriagePanel.descriptionTxt"),Data.knight.marryData.num, info.value);
        list.removeItems();
        for (int i = 0; i < Data.knight.marryData.mList.Count;i++ )
        {
            list.addItem(Data.knight.marryData.mList[i]);
        }
        list.Reposition();
    }

}
