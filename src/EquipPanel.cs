/*
 * Runs an equipment screen with five tabs (types 1 to 5) that share five slot buttons, a hero
 * avatar list, summed stat labels and bonus text. Awake caches labels and wires clicks. OnEnable
 * registers socket callbacks and sends RoleTeam_getinfo, and that reply reloads Data.equip and
 * redraws tab 1. A slot click opens SelectEquipPanel for that slot and tab. The take-on or
 * take-off reply then goes through callBackEquip, which reloads data, may open the award panel,
 * and redraws. showMajorEquip and showEquipWelfare keep _nowMajor and equipBonus current, and
 * OnDisable undoes what OnEnable registered.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

public class EquipPanel : BaseMonoBehaviour {
    public GameObject backBtn;
    public GameObject mergyBtn;
    public UIToggle btn1;
    public UIToggle btn2;
    public UIToggle btn3;
    public UIToggle btn4;
    public UIToggle btn5;

    public GameObject equip1;
    public GameObject equip2;
    public GameObject equip3;
    public GameObject equip4;
    public GameObject equip5;
    public TipSign equipTip1;
    public TipSign equipTip2;
    public TipSign equipTip3;
    public TipSign equipTip4;
    public TipSign equipTip5;

    public UISprite majorImg;
    public UITexture majorBg;
    public UISprite majorTxt;
    public UISprite majorTxt2;

    public SelectEquipPanel selectPanel;
    public AvatarGrid avatarList;

    /// <summary>
    /// The five slot objects in fixed order. Slot i is matched to the i-th entry of
    /// Cache.getEquipIndexList in showMajorEquip, which also renames the slot to that entry's
    /// equip_type so later lookups can use the slot's name.
    /// </summary>
    private ArrayList eqipList;
    /// <summary>
    /// Maps tab type 1..5 to that tab's badge, read by position in showMajorEquip.
    /// </summary>
    private Hashtable tipList;
    public GameObject noHeroTip;

    /// <summary>
    /// Current tab type, 1..5. It is set in Start and showMajorEquip, and read by onEquipClick,
    /// showEquipWelfare and callBackEquip.
    /// </summary>
    private int _nowMajor;

    public GameObject equipWelfareBtn;
    public HeroExpWelfarePanel equipWelfarePanel;

    public HeroExpAwardPanel equipAwardPanel;

    /// <summary>
    /// Bonus entry for the current tab's team. showEquipWelfare rewrites it, so inside
    /// callBackEquip it still holds the value from before the latest equip change until the closing
    /// redraw.
    /// </summary>
    private new_equip_bonus equipBonus;

    public UILabel cpiTxt;
    public UILabel hpTxt;
    public UILabel atkTxt;
    public UILabel defTxt;
    public UILabel speedTxt;
    public UILabel zhunTxt;
    public UILabel dodgeTxt;
    public UILabel baoTxt;
    public UILabel renTxt;

    public UILabel equipWelfareTxt;
    public UILabel equipWelfareBonusTxt;

    //界面默认文本
    private UILabel title;
    private UILabel hpDefaultTxt;
    private UILabel atkDefaultTxt;
    private UILabel defDefaultTxt;
    private UILabel speedDefaultTxt;
    private UILabel zhunDefaultTxt;
    private UILabel dodgeDefaultTxt;
    private UILabel baoDefaultTxt;
    private UILabel renDefaultTxt;
    private UILabel defaultTxt1;
    private UILabel tabBtnTxth1;
    private UILabel tabBtnTxtg1;
    private UILabel tabBtnTxth2;
    private UILabel tabBtnTxtg2;
    private UILabel tabBtnTxth3;
    private UILabel tabBtnTxtg3;
    private UILabel tabBtnTxth4;
    private UILabel tabBtnTxtg4;
    private UILabel tabBtnTxth5;
    private UILabel tabBtnTxtg5;
    private UILabel defaultTxt2;

    /// <summary>
    /// Looks up labels by fixed child paths, so a renamed node makes Find return null and the
    /// GetComponent call fail. It must run before InitDefaultUIlabel, which writes into these
    /// fields.
    /// </summary>
    private void InitPanel() {
      title = transform.Find("bgUp/title").GetComponent<UILabel>();
      hpDefaultTxt = transform.Find("bgUp/Grid1/hpDefaultTxt").GetComponent<UILabel>();
      atkDefaultTxt = transform.Find("bgUp/Grid1/atkDefaultTxt").GetComponent<UILabel>();
      defDefaultTxt = transform.Find("bgUp/Grid1/defDefaultTxt").GetComponent<UILabel>();
      speedDefaultTxt = transform.Find("bgUp/Grid1/speedDefaultTxt").GetComponent<UILabel>();
      zhunDefaultTxt = transform.Find("bgUp/Grid1/zhunDefaultTxt").GetComponent<UILabel>();
      dodgeDefaultTxt = transform.Find("bgUp/Grid1/dodgeDefaultTxt").GetComponent<UILabel>();
      baoDefaultTxt = transform.Find("bgUp/Grid1/baoDefaultTxt").GetComponent<UILabel>();
      renDefaultTxt = transform.Find("bgUp/Grid1/renDefaultTxt").GetComponent<UILabel>();
      defaultTxt1 = transform.Find("bgUp/defaultTxt1").GetComponent<UILabel>();
      tabBtnTxth1 = btn1.transform.Find("Animation/highLight/Label").GetComponent<UILabel>();
      tabBtnTxth2 = btn2.transform.Find("Animation/highLight/Label").GetComponent<UILabel>();
      tabBtnTxth3 = btn3.transform.Find("Animation/highLight/Label").GetComponent<UILabel>();
      tabBtnTxth4 = btn4.transform.Find("Animation/highLight/Label").GetComponent<UILabel>();
      tabBtnTxth5 = btn5.transform.Find("Animation/highLight/Label").GetComponent<UILabel>();
      tabBtnTxtg1 = btn1.transform.Find("Animation/gray/Label").GetComponent<UILabel>();
      tabBtnTxtg2 = btn2.transform.Find("Animation/gray/Label").GetComponent<UILabel>();
      tabBtnTxtg3 = btn3.transform.Find("Animation/gray/Label").GetComponent<UILabel>();
      tabBtnTxtg4 = btn4.transform.Find("Animation/gray/Label").GetComponent<UILabel>();
      tabBtnTxtg5 = btn5.transform.Find("Animation/gray/Label").GetComponent<UILabel>();
      defaultTxt2 = transform.Find("bgUp/defaultTxt2").GetComponent<UILabel>();
      InitDefaultUIlabel();
    }

    private void InitDefaultUIlabel(){
      title.text = Manager.Language.GetString ("EquipPanel.hpDefaultTxt",string.Empty);
      hpDefaultTxt.text = Manager.Language.GetString ("Equip.prop.hp", string.Empty);
      atkDefaultTxt.text = Manager.Language.GetString ("Equip.prop.atk", string.Empty);
      defDefaultTxt.text = Manager.Language.GetString ("Equip.prop.def", string.Empty);
      speedDefaultTxt.text = Manager.Language.GetString ("Equip.prop.speed", string.Empty);
      zhunDefaultTxt.text = Manager.Language.GetString ("Equip.prop.hit", string.Empty);
      dodgeDefaultTxt.text = Manager.Language.GetString ("Equip.prop.dodge", string.Empty);
      baoDefaultTxt.text = Manager.Language.GetString ("Equip.prop.crit", string.Empty);
      renDefaultTxt.text = Manager.Language.GetString ("Equip.prop.tenacity", string.Empty);
      defaultTxt1.text = Manager.Language.GetString ("EquipPanel.defaultTxt1",string.Empty);
      // A tab's highlighted and grayed labels get the same text: the "EquipPanel.equip" format
      // with the localized type name as its argument. showEquipWelfare reuses this format for the
      // current tab.
      tabBtnTxth1.text = string.Format(Manager.Language.GetString("EquipPanel.equip", string.Empty),Manager.Language.GetString ("Equip.type.1",string.Empty));
      tabBtnTxtg1.text = tabBtnTxth1.text;
      tabBtnTxth2.text = string.Format(Manager.Language.GetString("EquipPanel.equip", string.Empty),Manager.Language.GetString ("Equip.type.2",string.Empty));
      tabBtnTxtg2.text = tabBtnTxth2.text;
      tabBtnTxth3.text = string.Format(Manager.Language.GetString("EquipPanel.equip", string.Empty),Manager.Language.GetString ("Equip.type.3",string.Empty));
      tabBtnTxtg3.text = tabBtnTxth3.text;
      tabBtnTxth4.text = string.Format(Manager.Language.GetString("EquipPanel.equip", string.Empty),Manager.Language.GetString ("Equip.type.4",string.Empty));
      tabBtnTxtg4.text = tabBtnTxth4.text;
      tabBtnTxth5.text = string.Format(Manager.Language.GetString("EquipPanel.equip", string.Empty),Manager.Language.GetString ("Equip.type.5",string.Empty));
      tabBtnTxtg5.text = tabBtnTxth5.text;
      defaultTxt2.text = Manager.Language.GetString ("EquipPanel.defaultTxt2",string.Empty);
    }

    /// <summary>
    /// InitPanel runs first so the labels exist before any handler can fire. The tip badges are
    /// keyed 1..5 to match the type numbers used everywhere else.
    /// </summary>
    public void Awake() {
        InitPanel ();
        this.tipList = new Hashtable();
        tipList.Add(1,equipTip1);
        tipList.Add(2,equipTip2);
        tipList.Add(3,equipTip3);
        tipList.Add(4,equipTip4);
        tipList.Add(5,equipTip5);

        this.eqipList = new ArrayList() { equip1, equip2, equip3, equip4, equip5 };

        // All slots share one handler, which tells them apart by the clicked object's name.
        foreach (GameObject equip in eqipList) {
            UIEventListener.Get(equip).onClick = this.onEquipClick;
        }
        UIEventListener.Get(backBtn).onClick = this.onBtnClick;
        UIEventListener.Get(mergyBtn).onClick = this.onBtnClick;
        UIEventListener.Get(equipWelfareBtn).onClick = this.onBtnClick;

        UIEventListener.Get(btn1.gameObject).onClick = this.onToggleClick;
        UIEventListener.Get(btn2.gameObject).onClick = this.onToggleClick;
        UIEventListener.Get(btn3.gameObject).onClick = this.onToggleClick;
        UIEventListener.Get(btn4.gameObject).onClick = this.onToggleClick;
        UIEventListener.Get(btn5.gameObject).onClick = this.onToggleClick;

        // Slot boxes start hidden, so empty slots show nothing until showMajorEquip has equipment
        // data.
        for (int i = 0; i < eqipList.Count; i++) {
            GameObject game = (GameObject)eqipList[i];
            UISprite box = game.transform.Find("box").GetComponent<UISprite>();
            box.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Maps the clicked toggle to type 1..5. Any other object only plays the sound.
    /// </summary>
    private void onToggleClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (btn1.gameObject == go) {
            showMajorEquip(1);
        } else if (btn2.gameObject == go) {
            showMajorEquip(2);
        } else if (btn3.gameObject == go) {
            showMajorEquip(3);
        } else if (btn4.gameObject == go) {
            showMajorEquip(4);
        } else if (btn5.gameObject == go) {
            showMajorEquip(5);
        }

    }

    /// <summary>
    /// Three buttons share this handler. Anything other than the merge or welfare button falls to
    /// the last branch, which is how backBtn returns to the index panel.
    /// </summary>
    private void onBtnClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (mergyBtn == go) {
            BaseMonoBehaviour.main.showMergePanel1();
        } else if (equipWelfareBtn == go) {
            // Sums bonus_rate over all five teams, where a missing team or bonus entry adds
            // nothing. For example, rates 5 and 10 with three empty teams give 15. The panel
            // receives this total plus the current tab's equipBonus.
            int bonusRate = 0;
            for (int pos = 1; pos <= 5; pos++) {
                EquipData.List team = (EquipData.List)Data.equip.teamList[pos];
                if (team != null) {
                    new_equip_bonus bonus = Cache.NewEquipBonusList[team.bonus];
                    if (bonus != null) {
                        bonusRate += bonus.bonus_rate;
                    }
                }
            }

            equipWelfarePanel.show(equipBonus, bonusRate);

        } else {
            BaseMonoBehaviour.main.showIndexPanel();
        }
    }

    /// <summary>
    /// The slot's name is the equip_type assigned in showMajorEquip, so the select panel lists
    /// items for that slot and the current tab. The slot's badge is then shown with a count of 0.
    /// </summary>
    private void onEquipClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.clickStone);
        selectPanel.show(go.name, _nowMajor);

        TipSign tipSign = go.transform.Find("tipNum").GetComponent<TipSign>();
        tipSign.show(0, true);

    }

    /// <summary>
    /// Callbacks are registered before the request is sent, so the getinfo reply has a handler.
    /// With no Socket, nothing is registered or bound.
    /// </summary>
    public void OnEnable() {
        if (Socket != null) {
            Socket.addCallBack(CMD.RoleTeam_getinfo, callBack);
            Socket.addCallBack(CMD.RoleTeam_takeon2, callBackEquip);
            Socket.addCallBack(CMD.RoleTeam_takeoff2, callBackEquip);
            Socket.Send(CMD.RoleTeam_getinfo);
            // showCpi runs whenever Data.equip reports a "cpi" change.
            Data.equip.bind("cpi", this.showCpi);
            main.gameGuide.bind(this.equip1, 24005);
            main.gameGuide.bind(this.backBtn, 24007);
        }
    }

    /// <summary>
    /// Unity runs Start after the first OnEnable, so tab 1 is selected here by default. Every
    /// getinfo reply selects tab 1 again anyway.
    /// </summary>
    public void Start() {
        this._nowMajor = 1;
        this.btn1.value = true;
    }

    /// <summary>
    /// Mirrors OnEnable one for one, and also hides every slot badge so none stays visible while
    /// the panel is off.
    /// </summary>
    public void OnDisable() {
        if (Socket != null) {
            Socket.removeCallBack(CMD.RoleTeam_getinfo, callBack);
            Socket.removeCallBack(CMD.RoleTeam_takeon2, callBackEquip);
            Socket.removeCallBack(CMD.RoleTeam_takeoff2, callBackEquip);
            Data.equip.unbind("cpi", this.showCpi);
            for (int i = 0; i < eqipList.Count; i++) {
                GameObject game = (GameObject)eqipList[i];
                TipSign tip = game.transform.Find("tipNum").GetComponent<TipSign>();
                tip.hide();
            }
            main.gameGuide.unbind(this.equip1, 24005);
            main.gameGuide.unbind(this.backBtn, 24007);
        }
    }

    /// <summary>
    /// Redraws everything for one tab. avatarList.show returns how many heroes it listed, and 0
    /// shows noHeroTip. Art names are built from the type, so type 3 uses "type3", "equipsbg3",
    /// "plusword3" and "equipword3".
    /// </summary>
    public void showMajorEquip(int type) {
        int length = avatarList.show(type);
        noHeroTip.SetActive(length == 0);

        _nowMajor = type;
        majorImg.spriteName = "type" + type;
        majorBg.mainTexture = Res.getUIBg("equipsbg" + type);
        majorTxt.spriteName = "plusword" + type;
        majorTxt2.spriteName = "equipword" + type;
        cpiTxt.text = Data.equip.getCpiInfo(type) + "";

        // Each index entry sets slot i's case sprite to equip_type plus "Case" and renames the
        // slot's GameObject to that equip_type. That name is later the key for getEquipOn,
        // checkTipHash and the select panel.
        ArrayList indexTypeList = Cache.getEquipIndexList(type);

        for (int i = 0; i < indexTypeList.Count; i++) {
            GameObject game = (GameObject)eqipList[i];
            UISprite Sprite = game.GetComponent<UISprite>();
            equip_index info = (equip_index)indexTypeList[i];
            Sprite.spriteName = info.equip_type + "Case";
            Sprite.name = info.equip_type;
        }

        // Stats, badges and icons need loaded data. Before the first getinfo reply, only the tab
        // art, cpi text and welfare text change.
        if (Data.equip.Init) {
            ItemInfo.Major effectInfo = Data.equip.getEffectInfo(type);
            hpTxt.text = StringUtil.format(effectInfo.hp);
            atkTxt.text = StringUtil.format(effectInfo.atk);
            defTxt.text = StringUtil.format(effectInfo.def);
            speedTxt.text = StringUtil.format(effectInfo.speed);
            zhunTxt.text = StringUtil.format(effectInfo.hit);
            dodgeTxt.text = StringUtil.format(effectInfo.dodge);
            baoTxt.text = StringUtil.format(effectInfo.crit);
            renTxt.text = StringUtil.format(effectInfo.tenacity);
            // clearEquipTip for this tab is called before any tab's tip counts are read.
            Data.equip.clearEquipTip(type);
            Hashtable checkTipHash = null;
            // Each other tab's badge shows its tip count. The current tab's badge is hidden, and
            // its hash is kept to drive the per-slot badges below.
            for (int pos = 1; pos <= 5; pos++) {
                Hashtable tipHash = Data.equip.checkEuipTip(pos);
                TipSign tipSign = (TipSign)tipList[pos];
                if (pos != this._nowMajor) {
                    tipSign.show(tipHash.Count, true);
                } else {
                    checkTipHash = tipHash;
                    tipSign.hide();
                }
            }
            // Each slot's box is hidden first and shown again only when an item is equipped for
            // that slot name in this tab, so a slot emptied since the last draw goes blank. A
            // level 4 item shows "+4".
            for (int i = 0; i < eqipList.Count; i++) {
                GameObject game = (GameObject)eqipList[i];
                MergyEqipItem icon = game.transform.Find("box").GetComponent<MergyEqipItem>();
                icon.gameObject.SetActive(false);
                ItemInfo info = Data.equip.getEquipOn(game.name, type);
                if (info != null) {
                    icon.gameObject.SetActive(true);
                    Res.showItemIcon(icon.icon, info, true);
                    icon.box.spriteName = ItemConstants.getBoxNameByQuality(info.quality);
                    icon.star.gameObject.SetActive(true);
                    icon.starTxt.text = "+" + info.level;
                }
                TipSign tipSign = game.transform.Find("tipNum").GetComponent<TipSign>();
                // The hash maps a slot name to its count. Slots without an entry lose their badge.
                // If checkTipHash stays null, the slot badges keep their previous state.
                if (checkTipHash != null) {
                    if (checkTipHash.ContainsKey(game.name)) {
                        int num = (int)checkTipHash[game.name];
                        tipSign.show(num, true);
                    } else {
                        tipSign.hide();
                    }
                }
            }
        }
        //装备合计文本
        showEquipWelfare();

    }

    /// <summary>
    /// Clears equipBonus first, so a tab with no team or no bonus entry leaves it null and the
    /// bonus text shows 0.
    /// </summary>
    private void showEquipWelfare(){
      equipBonus = null;
      EquipData.List team = (EquipData.List)Data.equip.teamList[_nowMajor];
      if (team != null) {
        equipBonus = Cache.NewEquipBonusList[team.bonus];
      }
      equipWelfareTxt.text = string.Format(Manager.Language.GetString("EquipPanel.equip", string.Empty),Manager.Language.GetString ("Equip.type."+_nowMajor, string.Empty));
      if(equipBonus != null){
        equipWelfareBonusTxt.text = string.Format(Manager.Language.GetString ("EquipPanel.equipWelfareBonusTxt",string.Empty),equipBonus.bonus_rate);
      }else{
        equipWelfareBonusTxt.text = string.Format(Manager.Language.GetString ("EquipPanel.equipWelfareBonusTxt",string.Empty),0);
      }
    }
    //计量
    public void showCpi(object value) {
        // The bound value is cast to int and animated by DynamicCountLabel. showMajorEquip writes
        // cpiTxt.text directly instead.
        DynamicCountLabel cpi = cpiTxt.gameObject.GetComponent<DynamicCountLabel>();
        cpi.showCount((int)value);
    }
    /// <summary>
    /// Reply to RoleTeam_getinfo. It closes the selector, reloads equip data (initData before
    /// init), and forces tab 1 both on the toggle and in the drawn content.
    /// </summary>
    private void callBack(JsonData msg) {
        selectPanel.hide();
        Data.equip.initData(msg["data"]);
        Data.equip.init();
        btn1.value = true;
        showMajorEquip(1);
    }

    /// <summary>
    /// Reply to take-on and take-off. equipBonus has not been refreshed yet, so it still holds the
    /// current tab's bonus from before this change, and the comparisons below detect a gain.
    /// </summary>
    private void callBackEquip(JsonData msg) {
        selectPanel.hide();
        Data.equip.initData(msg["data"]);
        Data.equip.init();
        EquipData.List team = (EquipData.List)Data.equip.teamList[_nowMajor];
        // First bonus for this team. The award panel gets the new entry and the summed rate over
        // all teams.
        if (equipBonus == null && team != null && team.bonus > 0) {
            int bonusRate = 0;
            for (int pos = 1; pos <= 5; pos++) {
                EquipData.List t = (EquipData.List)Data.equip.teamList[pos];
                if (t != null) {
                    new_equip_bonus bonus = Cache.NewEquipBonusList[t.bonus];
                    if (bonus != null) {
                        bonusRate += bonus.bonus_rate;
                    }
                }
            }
            new_equip_bonus bonus1 = Cache.NewEquipBonusList[team.bonus];
            equipAwardPanel.show(bonus1, bonusRate);
        } else if (equipBonus != null && team != null && equipBonus.id < team.bonus) {
            int bonusRate = 0;
            for (int pos = 1; pos <= 5; pos++) {
                EquipData.List t = (EquipData.List)Data.equip.teamList[pos];
                if (t != null) {
                    new_equip_bonus bonus = Cache.NewEquipBonusList[t.bonus];
                    if (bonus != null) {
                        bonusRate += bonus.bonus_rate;
                    }
                }
            }
            new_equip_bonus bonus1 = Cache.NewEquipBonusList[team.bonus];
            equipAwardPanel.show(bonus1, bonusRate);
        }
        // The redraw refreshes equipBonus, so the next equip reply compares against this state.
        showMajorEquip(_nowMajor);
    }
}
