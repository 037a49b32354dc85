/*
 * One row in the alliance member list. show fills the labels, head icon and position badge from a
 * member's info and decides whether the viewer may edit this member. opreateBtn sets this row as
 * the member panel's selectItem and opens the edit panel with the member's name and position; the
 * edit panel later reads the uid through that selection. goBtn passes the member's coordinates to
 * main.showWorldWarPos, hides the union panel and shows the world war panel.
 */
using System;
using UnityEngine;

public class Wow3UnionMemberItem : BaseMonoBehaviour
{
	public UILabel forceTxt;
	public UILabel exploitTxt;
	public UILabel contributeTxt;
	public UILabel homeTxt;
	public UILabel locateTxt;
	public UILabel numberTxt;
	public UILabel nameTxt;
	private UILabel membTxt1;
	private UILabel membTxt2;
	private UILabel membTxt3;
	private UILabel membTxt4;
	private UILabel membTxt5;
	private UILabel iconTxt;
    public UISprite icon;
    private UISprite icon1;

	public GameObject opreateBtn;
    public GameObject goBtn;

    public Wow3UnionMemberPanel panel;

    public WorldWarData.AllianceMemberInfo _info;

    public int timeIndex;
    public int totalIndex;

    void Awake()
    {
        membTxt1 = transform.Find("forceTxt/Label").GetComponent<UILabel>();
        membTxt2 = transform.Find("exploitTxt/Label").GetComponent<UILabel>();
        membTxt3 = transform.Find("homeTxt/Label").GetComponent<UILabel>();
        membTxt4 = transform.Find("contributeTxt/Label").GetComponent<UILabel>();
        membTxt5 = transform.Find("locateTxt/Label").GetComponent<UILabel>();
        icon1 = transform.Find("icon1").GetComponent<UISprite>();
        iconTxt = transform.Find("icon1/iconTxt").GetComponent<UILabel>();

        membTxt1.text = Manager.Language.GetString("Wow3UnionMemberItem.membTxt1");
        membTxt2.text = Manager.Language.GetString("Wow3UnionMemberItem.membTxt2");
        membTxt3.text = Manager.Language.GetString("Wow3UnionMemberItem.membTxt3");
        membTxt4.text = Manager.Language.GetString("Wow3UnionMemberItem.membTxt4");
        membTxt5.text = Manager.Language.GetString("Wow3UnionMemberItem.membTxt5");

        UIEventListener.Get(opreateBtn).onClick = onClick;
        UIEventListener.Get(goBtn).onClick = onClick;
    }
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == opreateBtn)
        {
            panel.selectItem = this;
            panel.editPanel.show(_info.role_name, _info.pos);
        }
        if (goBtn == go)
        {
            main.showWorldWarPos(_info.x, _info.y);
            main.hideWow3UnionPanel();
            main.showWorldWarPanel();
        }
    }

    /// <summary>
    /// Only hides the row; _info and the labels keep their values.
    /// </summary>
    public void dyshow()
    {
        gameObject.SetActive(false);
    }
    public void show(WorldWarData.AllianceMemberInfo info)
    {
        gameObject.SetActive(true);
        _info = info;
        forceTxt.text =Convert.ToString(info.power);
        // The localized prefix is joined with " {0}" before formatting, so any {0} inside the
        // localized text would also receive the exploit value.
        exploitTxt.text = string.Format(Manager.Language.GetString("Wow3UnionMemberItem.exploitTxt") +" {0}", Convert.ToString(info.exploit));

        // There is no zero check here, unlike the apply row: info.city must be a key of
        // Cache.WowCityMapList.
        wow_city_map city = Cache.WowCityMapList[info.city];
        homeTxt.text = string.Format("{0}", city.name);
        contributeTxt.text = string.Format(Manager.Language.GetString("Wow3UnionMemberItem.contributeTxt"), StringUtil.formatCount(info.point), StringUtil.formatCount(info.week_point));

        locateTxt.text =string.Format("({0},{1})" , info.x, info.y);
        numberTxt.text = info.server;
        nameTxt.text = info.role_name;
        Res.showHeadIcon(icon, info.mod,true);
        // Carefree members get no badge. Other members get a badge whose text depends on pos: pos
        // 1 uses sprite "1icon", while General, Elite and Preparation all use "2icon". A pos
        // matching no case keeps the badge visible with its earlier text and sprite.
        if (info.pos != (int)WorldWarData.Wow3UnionMemberGroup.Carefree)
        {
            iconTxt.gameObject.SetActive(true);
            icon1.gameObject.SetActive(true);
            switch (info.pos)
            {
                case 1: iconTxt.text = Manager.Language.GetString("Wow3UnionMemberItem.iconTxt1"); icon1.spriteName = 1 + "icon"; break;
                case (int)WorldWarData.Wow3UnionMemberGroup.General: iconTxt.text = Manager.Language.GetString("Wow3UnionMemberItem.iconTxt2"); icon1.spriteName = 2 + "icon"; break;
                case (int)WorldWarData.Wow3UnionMemberGroup.Elite: iconTxt.text = Manager.Language.GetString("Wow3UnionMemberItem.iconTxt3"); icon1.spriteName = 2 + "icon"; break;
                case (int)WorldWarData.Wow3UnionMemberGroup.Preparation: iconTxt.text = Manager.Language.GetString("Wow3UnionMemberItem.iconTxt4"); icon1.spriteName = 2 + "icon"; break;
            }
        }
        else
        {
            iconTxt.gameObject.SetActive(false);
            icon1.gameObject.SetActive(false);
        }
        // Edit rights depend on the viewer's own pos. Above 2 never allows edits, 2 allows them
        // only for members above 2, and 1 allows them for every member not at 1. For example,
        // viewer pos 2 and member pos 3 shows the button, while member pos 2 hides it. A viewer
        // pos of 0 or below matches no branch and leaves the button as it was.
        if (Data.worldWar.allianceInfo.pos > 2)
        {
            opreateBtn.gameObject.SetActive(false);
        }
        else if (Data.worldWar.allianceInfo.pos == 2)
        {
            if (info.pos > 2)
            {
                opreateBtn.gameObject.SetActive(true);
            }
            else
            {
                opreateBtn.gameObject.SetActive(false);
            }
        }
        else if (Data.worldWar.allianceInfo.pos == 1)
        {
            if (info.pos != 1)
            {
                opreateBtn.gameObject.SetActive(true);
            }
            else
            {
                opreateBtn.gameObject.SetActive(false);
            }
        }
    }
}
