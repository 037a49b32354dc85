/*
 * Lets the player send troops on vacation or end a vacation. show rebuilds one slider row per
 * entry of availableList, picks rest or cancel mode from whether vacationInfo exists, and runs a
 * one-second countdown while troops rest. Each slider change runs showResourceTxt, which
 * recomputes the selected count and sets vacationTip when the selection plus resting troops
 * exceeds troop_max_battle_base_unit. Both buttons confirm through a dialog and send
 * CMD.WorldWar_vacation, and OnVacation, registered only while enabled, rewrites the shared troop
 * lists from the reply and calls show again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class WorldWarRestPanel : BaseMonoBehaviour {

	// 休假剩余时间
	private UILabel restTimeTxt;
	// 休假中土兵数
	private UILabel restNumTxt;
	// 休假中提示
	private UILabel restingTxt;
	// 当前包括休假军队士兵总数
	private UILabel numTxt;
	// 休息时间描述
	private UILabel timeTxt;
	// 休息按钮
	private GameObject restBtn;
	// 取消按钮
	private GameObject cancelBtn;
	// 军队滚动栏
	private WorldWarArmyScrollView scrollView;
	// 兵种信息
	private wow_troop_multi wm_info;
	// 城市驻军拖条list
	private List<WorldWarArmySlider> sliderList;
	// 已经休假士兵数
	private int _vacationNum = 0;
	// 选择土兵数
	private int _selectNum = 0;
	// 错误提示
	private string vacationTip = string.Empty;
	// 类型
	private int type;

	/// <summary>
	/// show calls Awake itself when this is false, so the lookups exist even if show runs before
	/// Unity wakes the object; the guard keeps them from running twice.
	/// </summary>
	private bool initAwake;

	void Awake () {

		if (initAwake) {
			return;
		}

		restTimeTxt = transform.Find ("restTimeTxt").GetComponent<UILabel> ();
		restNumTxt = transform.Find ("restNumTxt").GetComponent<UILabel> ();
		restingTxt = transform.Find ("restingTxt").GetComponent<UILabel> ();
		numTxt = transform.Find ("numTxt").GetComponent<UILabel> ();
		timeTxt = transform.Find ("timeTxt").GetComponent<UILabel> ();
		restBtn = transform.Find ("restBtn").gameObject;
		cancelBtn = transform.Find ("cancelBtn").gameObject;
		scrollView = transform.Find ("ScrollView1").GetComponent<WorldWarArmyScrollView> ();

		UIEventListener.Get (restBtn).onClick = this.onClick;
		UIEventListener.Get (cancelBtn).onClick = this.onClick;

		initAwake = true;
	}
		

	private void onClick (GameObject go) {

		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if (go == restBtn) {

			// vacationTip is empty only when the last showResourceTxt found the selection within
			// the limit, so an over-limit selection shows the tip instead of sending.
			if (vacationTip == string.Empty) {

				string vacationData = string.Empty;
				// 拼接文字
				string vacationName = string.Empty;

				// Builds the payload as level:count pairs joined by semicolons, plus a readable
				// list for the dialog, from sliders with a nonzero count; for example, level 3
				// with 10 and level 5 with 4 give 3:10;5:4.
				for (int i = 0; i < sliderList.Count; i++) {
					
					if (sliderList [i].num != 0) {

						if (vacationData == string.Empty) {
							vacationData = string.Format ("{0}:{1}", sliderList [i].wi_info.level, sliderList [i].num);
							vacationName = string.Format ("Lv.{0}{1}: {2}", sliderList [i].wi_info.level, sliderList [i].wm_info.name, sliderList [i].num);
						} else {
							vacationData += string.Format (";{0}:{1}", sliderList [i].wi_info.level, sliderList [i].num);
							vacationName += string.Format ("; Lv.{0}{1}: {2}", sliderList [i].wi_info.level, sliderList [i].wm_info.name, sliderList [i].num);
						}
					}
				}

				// _selectNum comes from showResourceTxt, so with every slider at zero nothing is
				// sent and a tip appears instead.
				if (_selectNum == 0) {
					Tip.show ("[FF0000]请选择休息士兵", 20);
				} else {
					Dialog.show (Manager.Language.GetString ("DialogDefaultTitle", string.Empty), string.Format ("确定将 {0} 休息吗?", vacationName), (yes) => {
						if (yes) {
							JsonData jd = new JsonData ();
							jd ["type"] = 1;
							jd ["data"] = vacationData;
							Socket.Send (CMD.WorldWar_vacation, jd);
						}
					}, 0);
				}

			} else {

				Tip.show (vacationTip, 20);
			}
				
		} else if (go == cancelBtn) {

			Dialog.show (Manager.Language.GetString ("DialogDefaultTitle", string.Empty), "确定要解除休假吗", (yes) => {
				if (yes) {
					JsonData jd = new JsonData ();
					jd ["type"] = 2;
					jd ["data"] = string.Empty;
					Socket.Send (CMD.WorldWar_vacation, jd);
				}
			}, 0);
		}
	}
		

	private void OnEnable () {

		if (Socket != null) {
			Socket.addCallBack (CMD.WorldWar_vacation, OnVacation);
		}
	}

	private void OnDisable () {

		if (Socket != null) {
			Socket.removeCallBack (CMD.WorldWar_vacation, OnVacation);
		}
	}

	private void OnVacation (JsonData msg) {

		// Type 1 replaces vacationInfo with the parsed reply and converts its list into TroopInfo
		// entries; type 2 clears it, which makes show switch back to the rest button.
		type = (int)msg ["data"] ["type"];

		if (type == 1) {

			Data.worldWar.troopAllInfo.vacationInfo = JsonMapper.ToObject<WorldWarData.VacationInfo> (msg ["data"].ToJson ());
			Data.worldWar.troopAllInfo.vacationInfo.vacationList = new List<WorldWarData.TroopInfo> ();
			IDictionary newVacation = Data.worldWar.troopAllInfo.vacationInfo.list;

			foreach (DictionaryEntry entry in newVacation) {

				object key = entry.Key;
				object curVal = entry.Value;

				WorldWarData.TroopInfo ti = new WorldWarData.TroopInfo ();

				ti.id = Convert.ToInt32 (key.ToString());
				ti.num = Convert.ToInt32 (curVal.ToString());

				Data.worldWar.troopAllInfo.vacationInfo.vacationList.Add (ti);
			}

		} else if (type == 2) {

			Data.worldWar.troopAllInfo.vacationInfo = null;
		}
			
		// availableList is rebuilt from data.troop for either reply type, so the sliders drawn
		// next match the server's remaining troops.
		Data.worldWar.troopAllInfo.availableList = new List<WorldWarData.TroopInfo> ();
		IDictionary newAvailable = msg ["data"] ["troop"];

		foreach (DictionaryEntry entry in newAvailable) {

			object key = entry.Key;
			object curVal = entry.Value;

			WorldWarData.TroopInfo ti = new WorldWarData.TroopInfo ();

			ti.id = Convert.ToInt32 (key.ToString());
			ti.num = Convert.ToInt32 (curVal.ToString());

			Data.worldWar.troopAllInfo.availableList.Add (ti);
		}

		show ();
	}

	public void show () {

		if (!initAwake) {
			Awake ();
		}

		gameObject.SetActive (true);

		wm_info = Cache.WowTroopMultiList [Data.hero.master.baseInfo.job];
		scrollView.removeItems ();
		sliderList = new List<WorldWarArmySlider> ();

		for (int i = 0; i < Data.worldWar.troopAllInfo.availableList.Count; i++) {

			WorldWarData.TroopInfo ti = Data.worldWar.troopAllInfo.availableList [i];
			wow_troop_info wiInfo = Cache.WowTroopInfoList [ti.id];
			GameObject itemObj = scrollView.addItem (wiInfo, wm_info, 4, ti.num);
			WorldWarArmySlider s = itemObj.GetComponent<WorldWarArmySlider> ();
			sliderList.Add (s);
			// Every slider change recalculates the totals, so _selectNum and vacationTip follow
			// each slider move.
			EventDelegate.Add (s.slider.onChange, showResourceTxt);
		}

		scrollView.Reposition ();

		setting_info si = Cache.SettingInfo ["troop_vacation_hour"];

		// The setting is in hours and timeFormat takes seconds; for example, a value of 8 gives
		// 28800.
		timeTxt.text = StringUtil.timeFormat (Convert.ToInt32 (si.value) * 3600, false, false);

		_vacationNum = 0;

		if (Data.worldWar.troopAllInfo.vacationInfo != null) {

			type = 1;

			cancelBtn.SetActive (true);
			restBtn.SetActive (false);

			numTxt.gameObject.SetActive (false);
			timeTxt.gameObject.SetActive (false);
			restingTxt.gameObject.SetActive (true);

			for (int i = 0; i < Data.worldWar.troopAllInfo.vacationInfo.vacationList.Count; i++) {

				_vacationNum += Data.worldWar.troopAllInfo.vacationInfo.vacationList [i].num;
			}
				
			// Cancelling first keeps a single repeating timer across repeated show calls, and the
			// direct call fills the label at once rather than after a second.
			CancelInvoke ("reduceTime");
			reduceTime ();
			InvokeRepeating ("reduceTime", 1, 1);

		} else {

			type = 2;

			cancelBtn.SetActive (false);
			restBtn.SetActive (true);

			numTxt.gameObject.SetActive (true);
			timeTxt.gameObject.SetActive (true);
			restingTxt.gameObject.SetActive (false);

			CancelInvoke ("reduceTime");
			restTimeTxt.text = "00:00:00";
		}

		restNumTxt.text = StringUtil.formatCount (_vacationNum);
		showResourceTxt ();
	}

	// 刷新军队士兵总数
	private void showResourceTxt () {

		setting_info si = Cache.SettingInfo ["troop_max_battle_base_unit"];

		_selectNum = 0;

		for (int i = 0; i < sliderList.Count; i++) {

			// The slider value is a fraction from 0 to 1 of the row's maximum, rounded by
			// Convert.ToInt32; for example, 0.5 of 37 is 18.5, which rounds to the even 18.
			sliderList [i].num = Convert.ToInt32 (sliderList [i]._maxNum * sliderList [i].slider.value);
			_selectNum += sliderList [i].num;
		}

		// The limit shown is the configured maximum minus troops already resting; with a maximum
		// of 1000 and 300 resting, the right side reads 700.
		numTxt.text = string.Format ("{0}/{1}", StringUtil.formatCount (_selectNum), Convert.ToInt32 (si.value) - _vacationNum);

		if ((_selectNum + _vacationNum) > Convert.ToInt32 (si.value)) {

			vacationTip = "[FF0000]休假士兵超过最大上限";

		} else {

			vacationTip = string.Empty;
		}
	}

	// 减少休假时间
	private void reduceTime () {

		// Seconds left are expire minus the role's local time, less one; once this drops below
		// zero the timer stops and the label keeps its last value.
		int time = Data.worldWar.troopAllInfo.vacationInfo.expire - Data.role.local_time - 1; 

		if (time >= 0) {

			restTimeTxt.text = StringUtil.timeFormat (time, false, false);

		} else {

			CancelInvoke ("reduceTime");
		}
	}
}
