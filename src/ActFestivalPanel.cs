/*
 * Acts as the festival event's hub screen, switching among its main view and four sub-panels, with
 * at most one visible at a time. Each time it is enabled, it registers reply handlers and requests
 * event info. The info reply fills Data.activity and draws the main view. The exchange, gift and
 * calendar buttons send requests whose replies load that section's data and then open the matching
 * sub-panel. The pray button opens its panel directly.
 */
using UnityEngine;
using LitJson;

public class ActFestivalPanel : BaseMonoBehaviour
{
	private GameObject closeBtn;
	private UILabel girlTxt;
	private UILabel descTxt;
	private UILabel titleTxt;
	private UILabel timeTxt;
	private UILabel prayTxt;
	private UILabel exchangeTxt;
	private GameObject prayBtn;
	private GameObject exchangeBtn;
	private GameObject gifBtn;
	private GameObject calendarBtn;
	private UILabel prayBtTxt;
	private UILabel exchangeBtTxt;
	private UILabel gifBtTxt;
	private UILabel calendarBtTxt;
	private TipSign giftTip;
	private TipSign calendarTip;
	/// <summary>
	/// Public, but InitPanel overwrites it with the mainPanel child, so any inspector value is
	/// replaced.
	/// </summary>
	public GameObject mainPanel;
	/// <summary>
	/// All four sub-panels must be assigned, because hideAllPanels deactivates each one on every
	/// switch.
	/// </summary>
	public ActFestivalCalendarPanel calendarPanel;
	public ActFestivalGiftPanel giftPanel;
	public ActFestivalShopPanel shopPanel;
	public ActFestivalPrayinfoPanel prayPanel;

	void Awake() {
		InitPanel();
	}

	void InitPanel() {
		closeBtn = transform.Find("mainPanel/closeBtn").gameObject;
		girlTxt = transform.Find("mainPanel/girlTxt").GetComponent<UILabel>();
		descTxt = transform.Find("mainPanel/descTxt").GetComponent<UILabel>();
		titleTxt = transform.Find("mainPanel/titleTxt").GetComponent<UILabel>();
		timeTxt = transform.Find("mainPanel/timeTxt").GetComponent<UILabel>();
		prayTxt = transform.Find("mainPanel/prayTxt").GetComponent<UILabel>();
		exchangeTxt = transform.Find("mainPanel/exchangeTxt").GetComponent<UILabel>();
		prayBtn = transform.Find("mainPanel/prayBtn").gameObject;
		exchangeBtn = transform.Find("mainPanel/exchangeBtn").gameObject;
		gifBtn = transform.Find("mainPanel/gifBtn").gameObject;
		calendarBtn = transform.Find("mainPanel/calendarBtn").gameObject;
		prayBtTxt = transform.Find("mainPanel/prayBtn/prayBtTxt").GetComponent<UILabel>();
		exchangeBtTxt = transform.Find("mainPanel/exchangeBtn/exchangeBtTxt").GetComponent<UILabel>();
		gifBtTxt = transform.Find("mainPanel/gifBtn/gifBtTxt").GetComponent<UILabel>();
		calendarBtTxt = transform.Find("mainPanel/calendarBtn/calendarBtTxt").GetComponent<UILabel>();
		mainPanel = transform.Find("mainPanel").gameObject;
		giftTip = transform.Find("mainPanel/gifBtn/tipNum").GetComponent<TipSign>();
		calendarTip = transform.Find("mainPanel/calendarBtn/tipNum").GetComponent<TipSign>();
		prayBtTxt.text = Manager.Language.GetString("ActFestivalPanel.prayBtTxt");
		exchangeBtTxt.text = Manager.Language.GetString("ActFestivalPanel.exchangeBtTxt");
		gifBtTxt.text = Manager.Language.GetString("ActFestivalPanel.gifBtTxt");
		calendarBtTxt.text = Manager.Language.GetString("ActFestivalPanel.calendarBtTxt");
		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(prayBtn).onClick = onMouseClick;
		UIEventListener.Get(exchangeBtn).onClick = onMouseClick;
		UIEventListener.Get(gifBtn).onClick = onMouseClick;
		UIEventListener.Get(calendarBtn).onClick = onMouseClick;
	}

	/// <summary>
	/// Exchange, gift and calendar send a request and wait for the reply handler to switch panels.
	/// The pray button switches immediately.
	/// </summary>
	void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			main.hideActFestivalPanel();
			main.showIndexPanel();
		} else if (go == prayBtn) {
			hideAllPanels();
			prayPanel.gameObject.SetActive(true);
		} else if (go == exchangeBtn) {
			Socket.Send(CMD.ActFestival_shop);
		} else if (go == gifBtn) {
			// Data.role.act_festival stores red-dot flags as bits: bit 0 for gift and bit 1 for
			// calendar. Opening a section clears its bit locally. Example: 3 becomes 2 after the
			// gift button is clicked.
			Data.role.act_festival &= (~1);
			Socket.Send(CMD.ActFestival_gift);
		} else if (go == calendarBtn) {
			Data.role.act_festival &= (~2);
			Socket.Send(CMD.ActFestival_calendar);
		}
	}

	/// <summary>
	/// Registration happens before the request so the getinfo reply is never missed. Since info is
	/// requested on every enable, reopening the panel refreshes its data.
	/// </summary>
	public void OnEnable() {
		if (Socket) {
			Socket.addCallBack(CMD.ActFestival_getinfo, onGetInfo);
			Socket.addCallBack(CMD.ActFestival_calendar, onCalendar);
			Socket.addCallBack(CMD.ActFestival_gift, onGift);
			Socket.addCallBack(CMD.ActFestival_shop, onShop);
			Socket.Send(CMD.ActFestival_getinfo);
		}
	}
	
	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.ActFestival_getinfo, onGetInfo);
			Socket.removeCallBack(CMD.ActFestival_calendar, onCalendar);
			Socket.removeCallBack(CMD.ActFestival_gift, onGift);
			Socket.removeCallBack(CMD.ActFestival_shop, onShop);
		}
	}

	/// <summary>
	/// Loads the event data before show() reads title, desc, times and the bag counts.
	/// </summary>
	void onGetInfo(JsonData msg) {
		Data.activity.initActFestival(msg["data"]);
		show();
	}

	/// <summary>
	/// The calendar, gift and shop handlers all follow one order: store the reply, hide every
	/// panel, then call the sub-panel's show(), which reads the data just stored.
	/// </summary>
	void onCalendar(JsonData msg) {
		Data.activity.initActFestivalCalendar(msg["data"]);
		hideAllPanels();
		calendarPanel.show();
	}

	void onGift(JsonData msg) {
		Data.activity.initActFestivalGift(msg["data"]);
		hideAllPanels();
		giftPanel.show();
	}

	void onShop(JsonData msg) {
		Data.activity.initActFestivalShop(msg["data"]);
		hideAllPanels();
		shopPanel.show();
	}

	public void show() {
		hideAllPanels();
		mainPanel.SetActive(true);
		titleTxt.text = Data.activity.actFestival.title;
		descTxt.text = Data.activity.actFestival.desc;
		timeTxt.text = string.Format(Manager.Language.GetString("ActFestivalPanel.timeTxt"), Data.activity.actFestival.start_time, Data.activity.actFestival.end_time);
		prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
		exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
		// Shift binds tighter than &, so these pass bit 0 and bit 1 of act_festival. Example: 3
		// gives giftTip 1 and calendarTip 2, and 0 gives both 0.
		giftTip.show(Data.role.act_festival>>0&1);
		calendarTip.show(Data.role.act_festival>>0&2);
	}
	
	/// <summary>
	/// Clears every view before another is shown, so only one is active at a time.
	/// </summary>
	void hideAllPanels() {
		mainPanel.SetActive(false);
		calendarPanel.gameObject.SetActive(false);
		giftPanel.gameObject.SetActive(false);
		shopPanel.gameObject.SetActive(false);
		prayPanel.gameObject.SetActive(false);
	}
}
