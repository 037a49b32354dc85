/*
 * Drives the wounded-troop healing screen. show builds one slider per wounded entry, and every
 * slider change reruns showResourceTxt. That method totals the selected count, the cost per
 * resource and the heal time, and sets cureTip, the message that blocks the cure button. The cure
 * button turns the nonzero sliders into a level:count request and sends it after a confirm dialog.
 * OnCure is registered only while the panel is enabled and rebuilds the in-progress heal data from
 * the server reply. showDown sums the troops already healing and runs a one-second countdown to
 * the expiry.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class WorldWarCurePanel : BaseMonoBehaviour {
	private UILabel resourceTxt1;
	private UILabel resourceTxt2;
	private UILabel resourceTxt3;
	private UILabel resourceTxt4;
	private GameObject addBtn1;
	private GameObject addBtn2;
	private GameObject addBtn3;
	private GameObject addBtn4;
	private UILabel numTxt1;
	private UILabel numTxt2;
	private UILabel timeTxt;
    private UILabel cureTimeTxt;
    private UILabel cureNumTxt;
	private GameObject cureBtn;
	private GameObject flashBtn;

    private WorldWarArmyScrollView scrollView;
    private List<WorldWarArmySlider> sliderList;

    private wow_troop_multi wm_info;
    private setting_info troop_recruit_heal_base;

    /// <summary>
    /// When this is non-empty, the cure button only shows this text. showResourceTxt rewrites it on
    /// every refresh.
    /// </summary>
    private string cureTip = string.Empty;

    /// <summary>
    /// Troops already healing, as summed by showDown. This count is subtracted from the heal limit.
    /// </summary>
    private int _cureNum = 0;
    /// <summary>
    /// Total chosen across all sliders, as summed by showResourceTxt. The cure button refuses when
    /// this is zero.
    /// </summary>
    private int _selectNum;
    private WorldWarStatePanel _statePanel;


    /// <summary>
    /// Lets show call Awake directly before the object has ever been active. A later Unity Awake
    /// then returns early instead of looking up widgets and adding click hooks a second time.
    /// </summary>
    private bool initAwake;

	private void Awake() {
		if(initAwake) {
			return;
		}

		resourceTxt1 = transform.Find("upGrid/resourceTxt1").GetComponent<UILabel>();
		resourceTxt2 = transform.Find("upGrid/resourceTxt2").GetComponent<UILabel>();
		resourceTxt3 = transform.Find("upGrid/resourceTxt3").GetComponent<UILabel>();
		resourceTxt4 = transform.Find("upGrid/resourceTxt4").GetComponent<UILabel>();
		addBtn1 = transform.Find("upGrid/resourceTxt1/addBtn1").gameObject;
		addBtn2 = transform.Find("upGrid/resourceTxt2/addBtn2").gameObject;
		addBtn3 = transform.Find("upGrid/resourceTxt3/addBtn3").gameObject;
		addBtn4 = transform.Find("upGrid/resourceTxt4/addBtn4").gameObject;
		numTxt1 = transform.Find("numTxt1").GetComponent<UILabel>();
		numTxt2 = transform.Find("numTxt2").GetComponent<UILabel>();
		timeTxt = transform.Find("timeTxt").GetComponent<UILabel>();
		cureTimeTxt = transform.Find("cureTimeTxt").GetComponent<UILabel>();
		cureNumTxt = transform.Find("cureNumTxt").GetComponent<UILabel>();
		cureBtn = transform.Find("cureBtn").gameObject;
		flashBtn = transform.Find("flashBtn").gameObject;

        scrollView = transform.Find("ScrollView1").GetComponent<WorldWarArmyScrollView>();

		UIEventListener.Get(addBtn1).onClick = onClick;
		UIEventListener.Get(addBtn2).onClick = onClick;
		UIEventListener.Get(addBtn3).onClick = onClick;
		UIEventListener.Get(addBtn4).onClick = onClick;
		UIEventListener.Get(cureBtn).onClick = onClick;
		UIEventListener.Get(flashBtn).onClick = onClick;

		initAwake = true;
	}

	private void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == addBtn1) {

		}else if(go == addBtn2) {

		}else if(go == addBtn3) {

		}else if(go == addBtn4) {

		} else if(go == cureBtn) {
            // A blocking message takes precedence, so over-limit and already-healing states never
            // reach the request.
            if(cureTip != string.Empty) {
                Tip.show(cureTip);
                return;
            }
            string _data = string.Empty;
            string _tip = string.Empty;
            // The request string is "level:count" pairs joined by ';', for example "3:120;5:40".
            // Sliders set to zero are skipped; a separator comes before every pair but the first.
            for(int i = 0; i < sliderList.Count; i++) {
                if(sliderList[i].num != 0) {
                    if(_data == string.Empty) {
                        _data = string.Format("{0}:{1}", sliderList[i].wi_info.level, sliderList[i].num);
                        _tip = string.Format("Lv.{0}{1}: {2}", sliderList[i].wi_info.level, sliderList[i].wm_info.name, sliderList[i].num);
                    } else {
                        _data += string.Format(";{0}:{1}", sliderList[i].wi_info.level, sliderList[i].num);
                        _tip += string.Format("; Lv.{0}{1}: {2}", sliderList[i].wi_info.level, sliderList[i].wm_info.name, sliderList[i].num);
                    }
                }
            }
            // _selectNum comes from the last showResourceTxt pass, so zero means every slider
            // rounded down to zero troops.
            if(_selectNum == 0) {
                Tip.show("[FF0000]请选择治疗士兵");
                return;
            }
			// The lambda captures _data, so the string sent is the one built at click time, even
			// if sliders move while the dialog is open.
			Dialog.show(Manager.Language.GetString("DialogDefaultTitle", string.Empty), string.Format("确定将 {0} 治疗吗?", _tip), (bool yes) => {
				if(yes) {
					JsonData _argument = new JsonData();
					_argument["data"] = _data;
					Socket.Send(CMD.WorldWar_cure, _argument);
				}
			});
		} else if(go == flashBtn) {
			// The state panel is loaded once as a child of this panel and hidden at once; later
			// clicks reuse it and only call show.
			if(_statePanel == null) {
                _statePanel = ToolKit.loadPrefab<WorldWarStatePanel>("panles/WorldWarStatePanel", transform, "WorldWarStatePanel");
                _statePanel.gameObject.SetActive(false);
			}
            _statePanel.show();
        }
	}

    /// <summary>
    /// Adding the callback here and removing it in OnDisable means the cure reply is handled only
    /// while this panel is visible, and callbacks don't stack across reopenings.
    /// </summary>
    private void OnEnable() {
        if(Socket) {
            Socket.addCallBack(CMD.WorldWar_cure, OnCure);
        }
    }

    private void OnDisable() {
        if(Socket) {
            Socket.removeCallBack(CMD.WorldWar_cure, OnCure);
        }
        // Stops the countdown so it doesn't keep writing to the label while the panel is hidden.
        CancelInvoke("reduceTime");
    }

    /// <summary>
    /// Maps the reply's data onto CureInfo. Its list maps troop ids to counts, and each pair is
    /// parsed into a TroopInfo; for example, key "1003" with value 50 becomes id 1003, num 50. A
    /// non-numeric key or value makes Convert.ToInt32 throw.
    /// </summary>
    void OnCure(JsonData msg) {
        Data.worldWar.troopAllInfo.cureInfo = JsonMapper.ToObject<WorldWarData.CureInfo>(msg["data"].ToJson());
        // cureList is replaced rather than appended to, so it holds only the entries from this
        // reply.
        Data.worldWar.troopAllInfo.cureInfo.cureList = new List<WorldWarData.TroopInfo>();
        IDictionary iDictionary = Data.worldWar.troopAllInfo.cureInfo.list;
        IDictionaryEnumerator ide = iDictionary.GetEnumerator();
        while(ide.MoveNext()) {
            object key = ide.Key;
            object value = ide.Value;
            WorldWarData.TroopInfo troop = new WorldWarData.TroopInfo();
            troop.id = System.Convert.ToInt32(key.ToString());
            troop.num = System.Convert.ToInt32(value.ToString());
            Data.worldWar.troopAllInfo.cureInfo.cureList.Add(troop);
        }
        // The limit and busy message in cureTip is recomputed after the count, so pressing cure
        // again shows the busy message.
        showDown();
        showResourceTxt();
    }
    
	/// <summary>
	/// Runs Awake by hand if the panel has never been active, because the widget lookups below must
	/// exist before the first fill.
	/// </summary>
	public void show() {
		if(!initAwake) {
			Awake();
		}

		gameObject.SetActive(true);

        // Shows the total wounded across all entries; for example, entries of 30 and 20 display
        // 50.
        int num = 0;
        for(int i = 0; i < Data.worldWar.troopAllInfo.woundList.Count; i++) {
            num += Data.worldWar.troopAllInfo.woundList[i].num;
        }
        numTxt1.text = StringUtil.formatCount(num);

        // The multiplier row is chosen by the hero's job, and every slider shares it.
        wm_info = Cache.WowTroopMultiList[Data.hero.master.baseInfo.job];

        // Old items are removed and the list rebuilt, so each show starts from the current wound
        // list and hooks onChange only on the new sliders.
        scrollView.removeItems();
        sliderList = new List<WorldWarArmySlider>();

        for(int i = 0; i < Data.worldWar.troopAllInfo.woundList.Count; i++) {
            WorldWarData.TroopInfo troop = Data.worldWar.troopAllInfo.woundList[i];
            wow_troop_info wi_info = Cache.WowTroopInfoList[troop.id];
            // Passes the entry's wounded count. showResourceTxt later scales each slider's _maxNum
            // by its value.
            GameObject go = scrollView.addItem(wi_info, wm_info, 3, troop.num);
            WorldWarArmySlider slider = go.GetComponent<WorldWarArmySlider>();
            sliderList.Add(slider);
            // Every slider move reruns showResourceTxt, so the totals, cost, time and cureTip stay
            // current.
            EventDelegate.Add(slider.slider.onChange, showResourceTxt);
        }

        scrollView.Reposition();
        showDown();
        showResourceTxt();
    }

    /// <summary>
    /// A null cureInfo means nothing is healing: the count stays zero and the timer label shows
    /// zero time.
    /// </summary>
    private void showDown() {
        _cureNum = 0;
        if(Data.worldWar.troopAllInfo.cureInfo != null) {
            for(int i = 0; i < Data.worldWar.troopAllInfo.cureInfo.cureList.Count; i++) {
                _cureNum += Data.worldWar.troopAllInfo.cureInfo.cureList[i].num;
            }
            // Cancelling first keeps repeated calls from show and OnCure from stacking timers. The
            // direct call sets the label before the first one-second tick.
            CancelInvoke("reduceTime");
            reduceTime();
            InvokeRepeating("reduceTime", 1, 1);
        } else {
            CancelInvoke("reduceTime");
            cureTimeTxt.text = StringUtil.timeFormat(0, true, false);
        }
        cureNumTxt.text = StringUtil.formatCount(_cureNum);
    }

    void reduceTime() {
        // Remaining seconds are expire minus local time minus one; for example, expire 1000 at
        // local time 940 shows 59. Once the result goes negative the timer stops and the label
        // keeps its last value.
        int time = Data.worldWar.troopAllInfo.cureInfo.expire - Data.role.local_time - 1;
        if(time >= 0) {
            cureTimeTxt.text = StringUtil.timeFormat(time, true, false);
        } else {
            CancelInvoke("reduceTime");
        }
    }

    private void showResourceTxt() {
        _selectNum = 0;
        for(int i = 0; i < sliderList.Count; i++) {
            // Recomputes each slider's count from its position; Convert.ToInt32 rounds to nearest,
            // with halves going to even. For example, a max of 120 at 0.25 gives 30.
            sliderList[i].num = System.Convert.ToInt32(sliderList[i]._maxNum * sliderList[i].slider.value);
            _selectNum += sliderList[i].num;
        }
        troop_recruit_heal_base = Cache.SettingInfo["troop_recruit_heal_base"];
        // Remaining capacity is the setting minus troops already healing. For example, a limit of
        // 500 with 200 healing and 120 chosen shows 120/300.
        numTxt2.text = string.Format("治疗士兵上限: {0}/{1}", _selectNum, System.Convert.ToInt32(troop_recruit_heal_base.value) - _cureNum);
        // Over-limit is checked first, so it outranks the healing message. Any present cureInfo
        // blocks curing even when under the limit.
        if(_selectNum + _cureNum > System.Convert.ToInt32(troop_recruit_heal_base.value)) {
            cureTip = "[FF0000]治疗士兵超过最大上限";
        } else if(Data.worldWar.troopAllInfo.cureInfo != null) {
            cureTip = "[FF0000]治疗中...\n(倒计时结束才能继续治疗)";
        } else {
            cureTip = string.Empty;
        }
        resourceTxt1.text = string.Format("{0}/{1}", 0, 999);
        resourceTxt2.text = string.Format("{0}/{1}", 0, 999);
        resourceTxt3.text = string.Format("{0}/{1}", 0, 999);
        resourceTxt4.text = string.Format("{0}/{1}", 0, 999);
        addBtn1.SetActive(false);
        addBtn2.SetActive(false);
        addBtn3.SetActive(false);
        addBtn4.SetActive(false);
        // Slots 0 to 3 hold the food, wood, iron and crystal totals shown in resourceTxt1 to
        // resourceTxt4. Other sysids in cure_req are ignored.
        List<int> _itemList = new List<int>() { 0, 0, 0, 0 };
        int _timer = 0;
        for(int i = 0; i < sliderList.Count; i++) {
            List<ItemInfo> itemList = ResInfo.str2itemList(sliderList[i].wi_info.cure_req);
            for(int j = 0; j < itemList.Count; j++) {
                if(itemList[j].sysid == "food") {
                    // Cost is the per-unit requirement times the chosen count; for example, 5 food
                    // each for 30 troops adds 150.
                    _itemList[0] += itemList[j].num * sliderList[i].num;
                } else if(itemList[j].sysid == "wood") {
                    _itemList[1] += itemList[j].num * sliderList[i].num;
                } else if(itemList[j].sysid == "iron") {
                    _itemList[2] += itemList[j].num * sliderList[i].num;
                } else if(itemList[j].sysid == "crystal") {
                    _itemList[3] += itemList[j].num * sliderList[i].num;
                }
            }
            // Heal time adds up linearly across sliders; for example, 30 troops at 4 seconds each
            // add 120.
            _timer += sliderList[i].num * sliderList[i].wi_info.cure_second_req;
        }
        resourceTxt1.text = string.Format("{0}/{1}", _itemList[0], 999);
        resourceTxt2.text = string.Format("{0}/{1}", _itemList[1], 999);
        resourceTxt3.text = string.Format("{0}/{1}", _itemList[2], 999);
        resourceTxt4.text = string.Format("{0}/{1}", _itemList[3], 999);
        timeTxt.text = StringUtil.timeFormat(_timer, true, false);
    }
}
