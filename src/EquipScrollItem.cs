/*
 * Draws one row of the equipment selection list. The row shows the item's icon, quality box,
 * coloured name with level, a cpi comparison against the item now on that slot, and its major and
 * minor props merged and sorted high to low. The equip and take-off buttons send socket requests
 * and update Data.equip at once, and clicking the box opens the item info panel. Row 0 also binds
 * a guide step to its equip button and unbinds it on destroy.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class EquipScrollItem : BaseMonoBehaviour {

    public GameObject equipSign;
    public GameObject downBtn;
    public GameObject equipBtn;

    public UISprite box;
    public UISprite icon;
    public UISprite star;
    public UILabel starTxt;
	public UILabel itemName;
	public UILabel scoreTxt;
	public UILabel itemCount;
	public UILabel suitTxt;
	public UILabel propTxt1;
	public UILabel propTxt2;
	public UILabel propTxt3;
	public UILabel propTxt4;
	public UILabel propTxt5;
	public UILabel propTxt6;
	public UILabel propTxt7;
	public UILabel propTxt8;

    /// <summary>
    /// Eight labels filled in order by show, after its sort.
    /// </summary>
    private ArrayList propList;

    private ItemInfo itemInfo;

    private int _nowMajor;

    /// <summary>
    /// Row position in the list; only row 0 binds and unbinds the guide step.
    /// </summary>
    private int _index;


    private UILabel equipBtnTxt;
    private UILabel downBtnTxt;
    public void Awake() {
      equipBtnTxt = equipBtn.transform.Find ("txt").GetComponent<UILabel> ();
      downBtnTxt = downBtn.transform.Find ("txt").GetComponent<UILabel> ();
      equipBtnTxt.text = Manager.Language.GetString ("BtnEquip",string.Empty);
      downBtnTxt.text = Manager.Language.GetString ("BtnDown",string.Empty);
        this.propList = new ArrayList() { propTxt1, propTxt2, propTxt3, propTxt4, propTxt5, propTxt6, propTxt7, propTxt8 };

        UIEventListener.Get(this.downBtn).onClick = this.onClick;
        UIEventListener.Get(this.equipBtn).onClick = this.onClick;
        UIEventListener.Get(box.gameObject).onClick = this.onClick;
    }
    public void OnDestroy() {
        if (_index == 0) {
            main.gameGuide.unbind(equipBtn.gameObject, 24006);
        }
    }

    /// <summary>
    /// Both requests send type (the tab) and pos (the item's equip_type). The local setEquipOn runs
    /// right after sending, without waiting for the reply that EquipPanel.callBackEquip later uses
    /// to reload the data.
    /// </summary>
    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.clickStone);
        if (go == this.downBtn) {//脱掉装备
            JsonData send = new JsonData();
            send["type"] = _nowMajor;
            send["pos"] = itemInfo.baseInfo.equip_type;
            Socket.Send(CMD.RoleTeam_takeoff2, send);
            Data.equip.setEquipOn(itemInfo.baseInfo.equip_type, _nowMajor, null);
        } else if (go == this.equipBtn) {
            JsonData send = new JsonData();
            send["type"] = _nowMajor;
            send["pos"] = itemInfo.baseInfo.equip_type;
            send["itemid"] = itemInfo.id;
            Socket.Send(CMD.RoleTeam_takeon2, send);
            Data.equip.setEquipOn(itemInfo.baseInfo.equip_type, _nowMajor, itemInfo);
        } else if (box.gameObject) {
            main.showEquipInfoPanel(this.itemInfo);
        }
    }
    /// <param name="info">道具信息</param>
    /// <param name="nowMajor">当前选中英雄</param>
    /// <param name="index">第几行</param>
    public void show(ItemInfo info, int nowMajor, int index) {
        _nowMajor = nowMajor;
        this.itemInfo = info;
        // 0 shows only the equip button, 2 shows the sign and the take-off button, and any other
        // positive value shows only the sign.
        int buttonState = Data.equip.isEquip(info.id, nowMajor);
        equipSign.SetActive(buttonState>0);
        equipBtn.SetActive(buttonState == 0);
        downBtn.SetActive(buttonState == 2);
        box.spriteName = ItemConstants.getBoxNameByQuality(info.quality);
        // The colour comes from effect_base plus one, and the level follows. A level 3 item reads
        // "name + 3".
        itemName.text = ItemConstants.getColorNameByQuality(info.baseInfo.name, Convert.ToInt32(info.baseInfo.effect_base) + 1) + " + " + info.level;

        ItemInfo nowEquip = Data.equip.getEquipOn(info.baseInfo.equip_type, nowMajor);

        Res.showItemIcon(icon, info, true);
        starTxt.text = "+" + info.level;

        this._index = index;
        if (_index == 0) {
            main.gameGuide.bind(equipBtn.gameObject, 24006);
        }

        // The difference is 0 when nothing is equipped, which selects the state2 text. For
        // example, 120 against 100 gives green "+20", and 80 against 100 gives red "-20", since
        // the number carries its own sign.
        int diffPower = 0;
        if (nowEquip != null) {
            diffPower = info.cpi - nowEquip.cpi;
        }
        
        if (diffPower > 0) {
          scoreTxt.text = string.Format (Manager.Language.GetString ("EquipScrollItem.scoreTxt.state1"),info.cpi , "[00FF00]+" ,diffPower);
            
        } else if (diffPower < 0) {
          scoreTxt.text = string.Format (Manager.Language.GetString ("EquipScrollItem.scoreTxt.state1"),info.cpi , "[FF0000]" ,diffPower);
        } else {
          scoreTxt.text = string.Format (Manager.Language.GetString ("EquipScrollItem.scoreTxt.state2"),info.cpi );
        }

        // All eight labels are emptied first, so props from a previous show do not remain.
        foreach (UILabel label in propList) {
            label.text = string.Empty;
        }

        Hashtable hash = info.getMajorProps();
        Hashtable allProps =info.getMinorProps();

        // Merges major and minor props into allProps, adding values for keys present in both, e.g. atk
        // 50 + atk 20 = 70.
        foreach (DictionaryEntry each in hash) {
            int v = (int)(allProps.ContainsKey(each.Key) ? allProps[each.Key] : 0);
            v = (int)each.Value + v;
            allProps[each.Key] = v;
        }
        
        int j = 0;
        //给主属性排序
        string[] keys = new string[allProps.Count];
        int[] values = new int[allProps.Count];
        allProps.Keys.CopyTo(keys, 0);
        allProps.Values.CopyTo(values, 0);
        Array.Sort(values, keys);
        Array.Reverse(values);
        Array.Reverse(keys);
        
        // Each prop gets the next label, showing the localized prop name, "+", and the summed
        // value.
        for (int i = 0; i < keys.Length; i++) {

            UILabel label = (UILabel)propList[j];
            label.gameObject.SetActive(true);
            label.text = Manager.Language.GetString("Equip.prop." + keys[i], string.Empty) + "+" + values[i];
            j++;
        }
    }

}
