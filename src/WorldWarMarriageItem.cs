/*
 * Draws one row of the marriage list: the row owner (uid) and an optional partner (target), their
 * names, levels, online status and position badges. show decides which buttons appear from the row
 * state and from whether the current player is the owner or the target, and onMouseClick turns
 * those buttons into server commands. getIconState and getIconStr share one decision tree, one
 * giving the sprite and the other the label of the same button, so they must be changed together.
 * The divorce button's sprite name doubles as its action: the click handler reads it back to
 * choose what to send.
 */
using LitJson;
using UnityEngine;

public class WorldWarMarriageItem : BaseMonoBehaviour {

    GameObject sprite1;
    GameObject sprite2;
    GameObject divorceBtn;
    GameObject ApplicationBtn;
    GameObject lookIcon1;
    GameObject lookIcon2;
    GameObject smallBtn;
    GameObject cancelBtn;

    UILabel ApplicationTxt;
    UILabel cancelTxt;
    UILabel nameTxt1;
    UILabel heroLv1;
    UILabel statusTxt1;
    UILabel heroLv2;
    UILabel nameTxt2;
    UILabel statusTxt2;
    UILabel NotimeTxt;
    UISprite avatar1;
    UISprite avatar2;
        UILabel divorceBtnTxt;

    /// <summary>
    /// Public so the scroll view can find a row by _info.id.
    /// </summary>
    public KnightData.MarryInfo _info;
	
	void Awake()
	{
        sprite1 = transform.Find("Avatar1/posSp").gameObject;
        divorceBtn = transform.Find("divorceBtn").gameObject;
        ApplicationBtn = transform.Find("ApplicationBtn").gameObject;
        lookIcon1 = transform.Find("lookIcon1").gameObject;
        smallBtn = transform.Find("smallBtn").gameObject;
        cancelBtn = transform.Find("cancelBtn").gameObject;

        ApplicationTxt = transform.Find("ApplicationBtn/ApplicationTxt").GetComponent<UILabel>();
        cancelTxt = transform.Find("cancelBtn/cancelTxt").GetComponent<UILabel>();
        nameTxt1 = transform.Find("nameTxt1").GetComponent<UILabel>();
        heroLv1 = transform.Find("heroLv1").GetComponent<UILabel>();
        statusTxt1 = transform.Find("statusTxt1").GetComponent<UILabel>();
        heroLv2 = transform.Find("nameTxt2/heroLv2").GetComponent<UILabel>();
        nameTxt2 = transform.Find("nameTxt2").GetComponent<UILabel>();
        statusTxt2 = transform.Find("nameTxt2/statusTxt2").GetComponent<UILabel>();
        NotimeTxt = transform.Find("NotimeTxt").GetComponent<UILabel>();
        avatar1 = transform.Find("Avatar1").GetComponent<UISprite>();
        avatar2 = transform.Find("nameTxt2/Avatar2").GetComponent<UISprite>();
        sprite2 = transform.Find("nameTxt2/Avatar2/posSp").gameObject;
        lookIcon2 = transform.Find("nameTxt2/lookIcon2").gameObject;

        divorceBtnTxt = transform.Find("divorceBtn/txt").GetComponent<UILabel>();

        cancelTxt= transform.Find("cancelBtn/cancelTxt").GetComponent<UILabel>();

        ApplicationTxt.text = Manager.Language.GetString("WorldWarMarriageItem.ApplicationTxt");
        cancelTxt.text = Manager.Language.GetString("WorldWarMarriageItem.cancelTxt");
        divorceBtnTxt.text = Manager.Language.GetString("WorldWarMarriageItem.divorceBtnTxt");

        UIEventListener.Get(divorceBtn).onClick = onMouseClick;
        UIEventListener.Get(ApplicationBtn).onClick = onMouseClick;
        UIEventListener.Get(lookIcon1).onClick = onMouseClick;
        UIEventListener.Get(lookIcon2).onClick = onMouseClick;
        UIEventListener.Get(smallBtn).onClick = onMouseClick;
        UIEventListener.Get(cancelBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // Proposing sends this row's id to the server.
        if (go == ApplicationBtn)
        {
            JsonData data = new JsonData();
            data["id"] =_info.id;
            Socket.Send(CMD.Union_propose, data);
        }
        else if (go == lookIcon1)
        {
            main.showPlayerInfoPanel(_info.uid);
        }
        else if (go == lookIcon2)
        {
            main.showPlayerInfoPanel(_info.target);
        }
        else if (go == smallBtn)
        {
            // The target of the row cancels; the owner instead sends a marry request of type 2.
            if (_info.target == Data.role.uid)
            {
                Socket.Send(CMD.Union_cancel);
            }
            else
            {
                JsonData data = new JsonData();
                data["type"] = 2;
                Socket.Send(CMD.Union_marry, data);
            }
        }
        else if (go == cancelBtn)
        {
            Socket.Send(CMD.Union_cancel);
        }
        else if (go == divorceBtn)
        {
            // The sprite was set by getIconState in show: "divorce" asks for confirmation before
            // cancelling, and "ring" sends a marry request of type 1. Other sprites do nothing on
            // click.
            if (divorceBtn.GetComponent<UISprite>().spriteName == "divorce")
            {
                Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), Manager.Language.GetString("WorldWarMarriageItem.divorceBtn.Dialog"), delegate(bool yes)
                {
                    if (yes)
                    {
                        Socket.Send(CMD.Union_cancel);
                    }
                });
            }
            else if (divorceBtn.GetComponent<UISprite>().spriteName == "ring")
            {
                JsonData data = new JsonData();
                data["type"] = 1;
                Socket.Send(CMD.Union_marry, data);
            }
        }
    }
	
	// 每次界面打开的时候调用

	public void OnEnable () {

    }
	
	// 界面关闭的时候调用
	
	public void OnDisable () {

        
	}
    
    public void show(KnightData.MarryInfo info)
    {
        _info = info;
        Res.showHeadIcon(avatar1, info.mod1, true);
        // The second avatar and name are shown only when a partner name exists.
        if (!string.IsNullOrEmpty(info.role_name2))
        {
            Res.showHeadIcon(avatar2, info.mod2, true);
        }
        nameTxt2.gameObject.SetActive(!string.IsNullOrEmpty(info.role_name2));
        nameTxt1.text = HeroConstants.getHeroName(info.role_name1,info.quality1);
        nameTxt2.text = HeroConstants.getHeroName(info.role_name2,info.quality2);
        heroLv1.text = info.level1.ToString();
        heroLv2.text = info.level2.ToString();
        
        // Position values 1 to 3 choose a badge sprite and 4 hides the badge; the same rule is
        // repeated for the partner below.
        if (info.pos1 != 4)
        {
            sprite1.SetActive(true);
            UISprite sprite=sprite1.GetComponent<UISprite>();
            if (info.pos1==1){
                sprite.spriteName="dtz";
            } else if(info.pos1==2){
                sprite.spriteName="ftz";
            }else if(info.pos1==3){
                sprite.spriteName="gjqs";
            }
        }
        else
        {
             sprite1.SetActive(false);
        }
        if (info.pos2 != 4)
        {
             sprite2.SetActive(true);
            UISprite sprite=sprite2.GetComponent<UISprite>();
            if (info.pos2==1){
                sprite.spriteName="dtz";
            } else if(info.pos2==2){
                sprite.spriteName="ftz";
            }else if(info.pos2==3){
                sprite.spriteName="gjqs";
            }
        }
        else
        {
           
            sprite2.SetActive(false);
        }

        statusTxt1.text = info.online1 == 1 ? Manager.Language.GetString("WorldWarMarriageItem.statusTxt.1") : Manager.Language.GetString("WorldWarMarriageItem.statusTxt.2");
        statusTxt2.text = info.online2 == 1 ? Manager.Language.GetString("WorldWarMarriageItem.statusTxt.1") : Manager.Language.GetString("WorldWarMarriageItem.statusTxt.2");
     
        // The player counts as "self" only as the row owner; getIconState and getIconStr may also
        // treat the target as self.
        bool self = _info.uid== Data.role.uid;
        UISprite sp = divorceBtn.GetComponent<UISprite>();
        sp.spriteName = getIconState(info.state,self);
        // MakePixelPerfect resizes the button to the new sprite, since the sprites can differ in
        // size.
        sp.MakePixelPerfect();
        UILabel label = divorceBtn.GetComponentInChildren<UILabel>();
		label.text = getIconStr(info.state,self);

        // An owner still waiting for a partner sees the waiting text and a cancel button; anyone
        // else sees the apply button only while the row has no target.
        if (self && string.IsNullOrEmpty(info.target))
        {
            NotimeTxt.text = Manager.Language.GetString("WorldWarMarriageItem.NotimeTxt");
            cancelBtn.SetActive(true);
            ApplicationBtn.SetActive(false);
        }
        else
        {
            NotimeTxt.text = string.Empty;
            cancelBtn.SetActive(false);
            ApplicationBtn.SetActive(string.IsNullOrEmpty(info.target));
        }

  
        // The small button is offered only to the two people in the row, and only while the state
        // is not 2 and no cancel button is shown.
        if (self||info.target==Data.role.uid)
        {
            if (info.state != 2&&!cancelBtn.activeSelf)
            {
                smallBtn.gameObject.SetActive(true);
            }
            else
            {
                smallBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            smallBtn.gameObject.SetActive(false);  
        }
    }

    /// <summary>
    /// Chooses the sprite of the multi-purpose button. When the state is not 1, the target also
    /// counts as self. Example: state 2, the player is the target and a target is set, so the
    /// result is "divorce"; the same row seen by an outsider gives "lover". An owner with no target
    /// gets "marriage", and an outsider with a state other than 1 or 2 gets an empty name.
    /// </summary>
    string getIconState(int state, bool self)
    {
        if (!self && state != 1)
        {
            self = _info.target == Data.role.uid;
        }
        if (self)
        {
            if (!string.IsNullOrEmpty(_info.target))
            {
                return state == 1 ? "ring" : "divorce";
            }
            else
            {
                return "marriage";
            }
        }
        else
        {
            switch (state)
            {
                case 1:
                    return string.IsNullOrEmpty(_info.target) ? "marriage" : "waiting";
                case 2:
                    return "lover";
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Returns the label text for the same cases as getIconState, so sprite and text always match
    /// for a given state and viewer.
    /// </summary>
    string getIconStr(int state, bool self)
    {
        if (!self && state != 1)
        {
            self = _info.target == Data.role.uid;
        }
        if (self)
        {
            if (!string.IsNullOrEmpty(_info.target))
            {
                return state == 1 ? Manager.Language.GetString("WorldWarMarriageItem.getIconStr.1") : Manager.Language.GetString("WorldWarMarriageItem.getIconStr.2");
            }
            else
            {
                return Manager.Language.GetString("WorldWarMarriageItem.getIconStr.3");
            }
        }
        else
        {
            switch (state)
            {
                case 1:
                    return string.IsNullOrEmpty(_info.target) ? Manager.Language.GetString("WorldWarMarriageItem.getIconStr.3") : Manager.Language.GetString("WorldWarMarriageItem.getIconStr.4");
                case 2:
                    return Manager.Language.GetString("WorldWarMarriageItem.getIconStr.5");
                default:
                    return string.Empty;
            }
        }
    }


    /// <summary>
    /// Type 1 sets the state to 2 and redraws the row. Any other type clears the partner name and
    /// target on the stored info only, and the row shows the change on its next show call.
    /// </summary>
    public void showMarry(int type)
    {
        if (type == 1)
        {
            _info.state = 2;
            show(_info);
        }
        else
        {
            _info.role_name2 = string.Empty;
            _info.target = string.Empty;
        }
    }
}
