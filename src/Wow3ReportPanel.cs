using System.Collections.Generic;
using DG.Tweening;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// Panel with three tabs: all reports, reports where the player attacked, and reports where the
/// player defended. It also routes the server replies for the list, the detail and sharing.
/// </summary>
public class Wow3ReportPanel : BaseMonoBehaviour {
	// tabBtn1
	private UIToggle tabBtn1;
	// tabBtn2
	private UIToggle tabBtn2;
	// tabBtn3
	private UIToggle tabBtn3;
	// ReturnBtn
	private GameObject ReturnBtn;
	// 标题Txt
	private UILabel titleTxt;
	// 标签G文本1
	private UILabel tabGTxt1;
	// 标签H文本1
	private UILabel tabHTxt1;
	// 标签G文本2
	private UILabel tabGTxt2;
	// 标签H文本2
	private UILabel tabHTxt2;
	// 标签G文本3
	private UILabel tabGTxt3;
	// 标签H文本3
	private UILabel tabHTxt3;
	// ReturnTxt
	private UILabel ReturnTxt;
	// ScrollView
	private Wow3ReportScrollView scrollView;
	// 攻击列表
	private List<WorldWarData.ReportInfo> attackList = new List<WorldWarData.ReportInfo>();
	// 防御列表
	private List<WorldWarData.ReportInfo> defendList = new List<WorldWarData.ReportInfo>();
	// 战报结果
	private Wow3ReportResultPanel _resultPanel;
	// select
	public Wow3ReportItem select;
	// 分享ID
	public int shareId;

	private void Awake() {
		// 初始化面板
		InitPanel();
	}
	/// <summary>
	/// Inits the panel.
	/// </summary>
	private void InitPanel() {
		// tabBtn1
		tabBtn1 = transform.Find("tabBtn1").GetComponent<UIToggle>();
		// tabBtn2
		tabBtn2 = transform.Find("tabBtn2").GetComponent<UIToggle>();
		// tabBtn3
		tabBtn3 = transform.Find("tabBtn3").GetComponent<UIToggle>();
		// ReturnBtn
		ReturnBtn = transform.Find("ReturnBtn").gameObject;
		// 标题Txt
		titleTxt = transform.Find("downBg/bgi/Label").GetComponent<UILabel>();
		// 标签G文本1
		tabGTxt1 = transform.Find("tabBtn1/Animation/gray/tabGTxt1").GetComponent<UILabel>();
		// 标签H文本1
		tabHTxt1 = transform.Find("tabBtn1/Animation/highLight/tabHTxt1").GetComponent<UILabel>();
		// 标签G文本2
		tabGTxt2 = transform.Find("tabBtn2/Animation/gray/tabGTxt2").GetComponent<UILabel>();
		// 标签H文本2
		tabHTxt2 = transform.Find("tabBtn2/Animation/highLight/tabHTxt2").GetComponent<UILabel>();
		// 标签G文本3
		tabGTxt3 = transform.Find("tabBtn3/Animation/gray/tabGTxt3").GetComponent<UILabel>();
		// 标签H文本3
		tabHTxt3 = transform.Find("tabBtn3/Animation/highLight/tabHTxt3").GetComponent<UILabel>();
		// ReturnTxt
		ReturnTxt = transform.Find("ReturnBtn/ReturnTxt").GetComponent<UILabel>();
		// ScrollView
		scrollView = transform.Find("scrollView").GetComponent<Wow3ReportScrollView>();
		// 文本
		titleTxt.text = Manager.Language.GetString("Wow3ReportPanel.titleTxt");
		tabGTxt1.text = Manager.Language.GetString("Wow3ReportPanel.tabTxt1");
		tabHTxt1.text = Manager.Language.GetString("Wow3ReportPanel.tabTxt1");
		tabGTxt2.text = Manager.Language.GetString("Wow3ReportPanel.tabTxt2");
		tabHTxt2.text = Manager.Language.GetString("Wow3ReportPanel.tabTxt2");
		tabGTxt3.text = Manager.Language.GetString("Wow3ReportPanel.tabTxt3");
		tabHTxt3.text = Manager.Language.GetString("Wow3ReportPanel.tabTxt3");
		ReturnTxt.text = Manager.Language.GetString("Wow3MainPanel.ReturnTxt");
		UIEventListener.Get(tabBtn1.gameObject).onClick = onMouseClick;
		UIEventListener.Get(tabBtn2.gameObject).onClick = onMouseClick;
		UIEventListener.Get(tabBtn3.gameObject).onClick = onMouseClick;
		UIEventListener.Get(ReturnBtn).onClick = onMouseClick;
	}
	/// <summary>
	/// The on mouse click.
	/// </summary>
	/// <param name="go">Go.</param>
	private void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == tabBtn1.gameObject) {
			// attackList and defendList stay empty until the first list reply runs handleInfo.
			showList(Data.worldWar.reportList);
		} else if (go == tabBtn2.gameObject) {
			showList(attackList);
		} else if (go == tabBtn3.gameObject) {
			showList(defendList);
		} else if (go == ReturnBtn) {
			this.gameObject.SetActive(false);
			main.showWorldWarPanel();
		}
	}
	/// <summary>
	/// The on enable.
	/// </summary>
	public void OnEnable() {
		// Callbacks are paired with OnDisable, so a hidden panel gets no replies. Each enable asks
		// for a fresh list, which later resets the view to the all tab.
		if (Socket) {
			Socket.addCallBack(CMD.WorldWar_getReportList, onReport);
			Socket.addCallBack(CMD.WorldWar_getReportInfo, onReportDetail);
			Socket.addCallBack(CMD.WorldWar_shareReport, onReportShare);
			Socket.addCallBack(CMD.WorldWar_replyCombat, onReportCombat);
			Socket.Send(CMD.WorldWar_getReportList);
		}
	}
	/// <summary>
	/// The on disable.
	/// </summary>
	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.WorldWar_getReportList, onReport);
			Socket.removeCallBack(CMD.WorldWar_getReportInfo, onReportDetail);
			Socket.removeCallBack(CMD.WorldWar_shareReport, onReportShare);
			Socket.removeCallBack(CMD.WorldWar_replyCombat, onReportCombat);
		}
	}
	/// <summary>
	/// The on report.
	/// </summary>
	/// <param name="msg">Message.</param>
	private void onReport(JsonData msg) {
		Data.worldWar.initReportInfo(msg["data"]);
		show();
	}
	/// <summary>
	/// The on report detail.
	/// </summary>
	/// <param name="msg">Message.</param>
	private void onReportDetail(JsonData msg) {
		Data.worldWar.initReportDetail(msg["data"]);
		showResult();
	}
	/// <summary>
	/// Shows the detail of the report in Data.worldWar.reDetail.
	/// </summary>
	public void showResult() {
		// The result panel is created once on the first detail reply and reused after that.
		if (_resultPanel == null) {
			_resultPanel = ToolKit.loadPrefab<Wow3ReportResultPanel>("panles/Wow3ReportResultPanel", transform, "Wow3ReportResultPanel");
		}
		_resultPanel.reportPanel = this;
		_resultPanel.show();
	}
	/// <summary>
	/// The on report share.
	/// </summary>
	/// <param name="msg">Message.</param>
	private void onReportShare(JsonData msg) {
		// The share text uses select, which is set by the row's look button. If no row was clicked
		// first, select is null. The building is named as the row names it: reports of types 2
		// and 3 are on alliance buildings, the others on personal ones.
		wow_city_map cityInfo = Cache.WowCityMapList[Data.worldWar.city];
		JsonData send = new JsonData();
		send["type"] = shareId;
		// The localized share format takes, in this order: report id, role name, city name,
		// building name, x and y.
		send["text"] = "[url=" + string.Format(Manager.Language.GetString("Wow3ReportPanel.share"), 
			Data.worldWar.reDetail.id, 
			Data.role.role_name,
			cityInfo.name,
			select._info.type == 2 || select._info.type == 3 ? Cache.WowAllianceBuildingInfoList[select._info.tileid].name
				: Cache.WowPersonalBuildingInfoList[select._info.tileid].name,
			select._info.x, select._info.y);
		Socket.Send(CMD.WorldWar_chat, send);
		Tip.show(Manager.Language.GetString("Wow3ReportPanel.tip"), 20);
	}
	/// <summary>
	/// The on report combat.
	/// </summary>
	/// <param name="msg">Message.</param>
	private void onReportCombat(JsonData msg) {
	}
	/// <summary>
	/// The show.
	/// </summary>
	public void show() {
		// The split must be rebuilt before showing the list, so the attack and defence tabs match
		// the report list that was just received.
		handleInfo();
		// Only the all tab's toggle is set, so the highlighted tab matches the list shown.
		tabBtn1.value = true;
		showList(Data.worldWar.reportList);
	}
	/// <summary>
	/// The show list.
	/// </summary>
	/// <param name="reportList">Report list.</param>
	private void showList(List<WorldWarData.ReportInfo> reportList) {
		// 清除items
		scrollView.removeItems();
		// 轮询
		for (int i = 0; i < reportList.Count; i ++) {
			// 战报数据
			WorldWarData.ReportInfo info = reportList[i];
			scrollView.addItem(info);
		}
		scrollView.Reposition();
	}
	/// <summary>
	/// The handle attack and defend lists.
	/// </summary>
	private void handleInfo() {
		// New lists are built each time so that repeated replies do not add the same report twice.
		attackList = new List<WorldWarData.ReportInfo>();
		defendList = new List<WorldWarData.ReportInfo>();
		for (int i = 0; i < Data.worldWar.reportList.Count; i ++) {
			WorldWarData.ReportInfo info = Data.worldWar.reportList[i];
			if (info.attack.id == Data.role.uid) {
				attackList.Add(info);
			} else {
				defendList.Add(info);
			}
		}
	}
}
