using UnityEngine;
using LitJson;

/// <summary>
/// Shield panel: uses one "shield_8h" item and shows the time left while a shield is on.
/// </summary>
public class WorldWarShieldPanel : BaseMonoBehaviour {

	// 保护罩进度条
	private UIProgressBar progress;
	// 保护罩进度条说明
	private UILabel progressTxt;
	// 保护罩剩余冷却时间
	private UILabel cdTxt;
	// 没有保护罩文字提示
	private UILabel unTxt;
	// 保护罩图标
	private UISprite item;
	// 保护罩数量
	private UILabel numTxt;
	// 名称
	private UILabel nameTxt;
	// 描述
	private UILabel descTxt;
	// 使用按钮
	private GameObject startBtn;

	private bool initAwake;

	void Awake () {

		if (initAwake) {
			return;
		}

		progress = transform.Find ("progress").GetComponent<UIProgressBar> ();
		progressTxt = transform.Find ("progress/Label").GetComponent<UILabel> ();
		cdTxt = transform.Find ("cdTxt").GetComponent<UILabel> ();
		unTxt = transform.Find ("unTxt").GetComponent<UILabel> ();
		item = transform.Find ("item").GetComponent<UISprite> ();
		numTxt = transform.Find ("item/numTxt").GetComponent<UILabel> ();
		nameTxt = transform.Find ("item/nameTxt").GetComponent<UILabel> ();
		descTxt = transform.Find ("item/descTxt").GetComponent<UILabel> ();
		startBtn = transform.Find ("startBtn").gameObject;

		UIEventListener.Get (startBtn).onClick = this.onClick;

		initAwake = true;
	}

	private void onClick (GameObject go) {

		SoundUtils.PlaySFX (SoundUtils.effect.click);

		if (go == startBtn) {

			// A use request is sent only when no shield is stored; an active shield ignores the
			// button.
			if (Data.worldWar.troopAllInfo.shield == null) {

				JsonData jd = new JsonData ();
				jd ["itemid"] = "shield_8h";
				Socket.Send (CMD.WorldWar_shield, jd);
			}
		}
	}

	private void OnEnable () {

		if (Socket != null) {
			Socket.addCallBack (CMD.WorldWar_shield, OnShield);
		}
	}

	private void OnDisable () {

		if (Socket != null) {
			Socket.removeCallBack (CMD.WorldWar_shield, OnShield);
		}
	}

	private void OnShield (JsonData msg) {

		// The reply's data replaces the stored shield and the panel redraws from it.
		Data.worldWar.troopAllInfo.shield = msg ["data"];
		show ();
	}

	public void show () {

		if (!initAwake) {
			Awake ();
		}

		gameObject.SetActive (true);

		if (Data.worldWar.troopAllInfo.shield != null) {

			unTxt.gameObject.SetActive (false);
			cdTxt.gameObject.SetActive (false);
			progress.gameObject.SetActive (true);

			// Cancel before restarting so repeated show calls keep a single one-second timer; the
			// first tick runs after the restart, so a shield that has run out cancels it.
			CancelInvoke ("reduceTime");
			InvokeRepeating ("reduceTime", 1, 1);
			reduceTime ();

		} else {

			unTxt.gameObject.SetActive (true);
			cdTxt.gameObject.SetActive (false);
			progress.gameObject.SetActive (false);
		}

		ItemInfo ii = ResInfo.str2item ("shield_8h");
		nameTxt.text = ii.baseInfo.name;
		descTxt.text = ii.baseInfo.desc;
		// The item count is read on every show, so it refreshes after a shield is used.
		numTxt.text = string.Format ("剩余数量:{0}", Data.bag.getItemCount ("shield_8h"));
	}

	// 减少保护罩剩余时间
	private void reduceTime () {

		int expire = (int)Data.worldWar.troopAllInfo.shield ["expire"];

		int timeLeft = expire - Data.role.local_time;

		if (timeLeft >= 0) {

			// 8小时保护时间倒计时
			progressTxt.text = string.Format ("效果结束时间      {0}", StringUtil.timeFormat (timeLeft, false, false));
			// 28800 is eight hours in seconds; e.g. 14400 seconds left fills half the bar.
			progress.value = timeLeft / 28800f;

		} else {

			// The shield has run out: it is dropped and the panel redraws without it, so the use
			// button sends again.
			CancelInvoke ("reduceTime");
			Data.worldWar.troopAllInfo.shield = null;
			show ();
		}
	}
}
