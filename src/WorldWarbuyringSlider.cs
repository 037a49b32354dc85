/*
 * A single count slider. Its public num is _maxNum times the slider value, rounded to an integer.
 * show sets the range and resets the slider to zero. The add and sub buttons nudge the value by
 * 0.01, and both they and slider drags refresh the two count labels.
 */
using UnityEngine;

public class WorldWarbuyringSlider : BaseMonoBehaviour {
	private UILabel numTxt1;
	private UILabel numTxt2;
	private GameObject addBtn;
	private GameObject subBtn;
	public UISlider slider;

	public int num;
	public wow_troop_info wi_info;
	public wow_troop_multi wm_info;
	private int _type;
	public int _maxNum;

	/// <summary>
	/// Lets show run Awake itself before the object has ever been active. Later calls return early,
	/// so the handlers are added only once.
	/// </summary>
	private bool initAwake;

	private void Awake() {
		if(initAwake) {
			return;
		}

		numTxt1 = transform.Find("numTxt1").GetComponent<UILabel>();
		numTxt2 = transform.Find("numTxt2").GetComponent<UILabel>();
		subBtn = transform.Find("subBtn").gameObject;
		addBtn = transform.Find("addBtn").gameObject;
		slider = transform.Find("sliderBack").GetComponent<UISlider>();

		UIEventListener.Get(addBtn).onClick = onClick;
		UIEventListener.Get(subBtn).onClick = onClick;
		EventDelegate.Add(slider.onChange, showNumTxt);
		initAwake = true;
	}

	private void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == addBtn) {
			// Each step is one percent of the range, so with _maxNum 200 each click moves num by
			// 2. The bound is checked on the value before the step.
			if(slider.value < 1) {
				slider.value += 0.01f;
				showNumTxt();
			}
		}else if(go == subBtn) {
			if(slider.value > 0) {
				slider.value -= 0.01f;
				showNumTxt();
			}
		}
	}

	private void showNumTxt() {
		// Rounded to nearest; for example, _maxNum 150 at 0.2 gives 30.
		num = System.Convert.ToInt32(_maxNum * slider.value);
		numTxt1.text = StringUtil.formatCount(num);
		numTxt2.text = StringUtil.formatCount(_maxNum);
	}

	public void show(wow_troop_info wiInfo, wow_troop_multi wmInfo, int type, int maxNum = 0) {
		if(!initAwake) {
			Awake();
		}

		gameObject.SetActive(true);
		wi_info = wiInfo;
		wm_info = wmInfo;
		_type = type;
		slider.value = 0;
		_maxNum = maxNum;
		// Type 1 ignores the maxNum argument and takes its limit from the troop_recruit_max_base
		// setting.
		if(type == 1) {
			setting_info troop_recruit_max_base = Cache.SettingInfo["troop_recruit_max_base"];
			_maxNum = System.Convert.ToInt32(troop_recruit_max_base.value);
		}
		showNumTxt();
	}

	/// <summary>
	/// Overload without troop rows: wi_info and wm_info keep whatever they held before, and type 1
	/// gets no special limit here.
	/// </summary>
	public void show(int type, int maxNum = 0) {
		if(!initAwake) {
			Awake();
		}

		gameObject.SetActive(true);
		_type = type;
		slider.value = 0;
		_maxNum = maxNum;
		showNumTxt();
	}

}
