/*
 * Row for one owned troop level. It wraps a WorldWarArmySlider and has a fire button that asks for
 * confirmation before sending a dismiss request.
 */
using UnityEngine;
using LitJson;

public class WorldWarRecruitItem : BaseMonoBehaviour
{
	WorldWarArmySlider slider;
	GameObject fireBtn;
	
	bool initAwake = false;
	void Awake()
	{
		if (initAwake)
			return;
		slider = transform.Find("sliderItem").GetComponent<WorldWarArmySlider>();
		fireBtn = transform.Find("fireBtn").gameObject;
		
		UIEventListener.Get(fireBtn).onClick = onClick;
		initAwake = true;
	}
	void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == fireBtn)
		{
			// The prompt and the payload read the slider when the button is clicked. The payload
			// is the level and count joined by a colon: level 2 with 30 selected sends "2:30".
			Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format("确定将 Lv{0}{1}: {2} 解雇吗?", slider.wi_info.level, slider.wm_info.name, slider.num), delegate(bool yes) {
				if (yes)
				{
					JsonData send = new JsonData();
					send["data"] = string.Format("{0}:{1}", slider.wi_info.level, slider.num);
					Socket.Send(CMD.WorldWar_dismiss, send);
				}
				return;
			});
		}
	}
	public void show(wow_troop_info wiInfo, wow_troop_multi wmInfo, int type, int maxNum = 0)
	{
		if (!initAwake)
			Awake();
		gameObject.SetActive(true);
		slider.show(wiInfo, wmInfo, type, maxNum);
	}
}
