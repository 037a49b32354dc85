/*
 * Runs the world war ranking window with two tabs, players and alliances. Each tab has its own
 * scroll list plus a pinned row for the local player or alliance. show sends the request for
 * whichever tab is highlighted, and the reply comes back through OnPlayerRank or OnAllianceRank,
 * which are registered only while the panel is enabled. Each handler fills its pinned row, stores
 * the ranking in Data.worldWar, rebuilds its list and switches the visible widgets to its tab. A
 * tab click either sends a new request or, for the tab recorded in tab, only switches visibility.
 */
using UnityEngine;

public class Wow3RankingPanel : BaseMonoBehaviour {
	UIGrid btnGrid;
	UILabel titleTxt;
	UILabel smalltitleTxt;
	UILabel untitleTxt;
	UILabel tabBtn1Txt1;
	UILabel tabBtn1Txt2;
	UILabel tabBtn2Txt1;
	UILabel tabBtn2Txt2;
	GameObject tabBtn1;
	GameObject tabBtn2;
	GameObject closeBtn;
	GameObject btn1light;

	/// <summary>
	/// list holds the player rows and list1 the alliance rows; the handlers keep exactly one of
	/// them active.
	/// </summary>
	public Wow3RankScrollView list;
	public Wow3UnRankScrollView list1;

	/// <summary>
	/// Pinned row for the local player, filled by OnPlayerRank from the role data and the reply.
	/// </summary>
	public GameObject myWow3RankItem;
	UILabel powerTxt;
	UILabel levelTxt;
	UILabel heroNameTxt;
	UILabel zldTxt;
	UILabel ysTxt;
	UILabel ssTxt;
	UILabel rankTxt;
	UISprite icon;
	GameObject yellowBox;


	/// <summary>
	/// Pinned row for the local alliance, shown only when the last alliance reply had a non-empty
	/// name; otherwise myWow3ApplyItem takes its place.
	/// </summary>
	public GameObject unmyWow3RankItem;
	UILabel unpowerTxt;
	UILabel unlevelTxt;
	UILabel unheroNameTxt;
	UILabel unmemberTxt;
	UILabel untheTxt;
	UILabel unrankTxt;
	GameObject unyellowBox;

	public GameObject myWow3ApplyItem;
	/// <summary>
	/// applyBtn is not looked up in InitPanel, so it must already be assigned when Awake registers
	/// its click handler.
	/// </summary>
	public GameObject applyBtn;



	UILabel unrankTxt1;
	UILabel applyTxt;
	/// <summary>
	/// 个人排名
	/// </summary> 
	int _rank;

	/// <summary>
	/// 所在联盟名称
	/// </summary> 
	string _name;

	/// <summary>
	/// 1:个人；2：联盟
	/// </summary> 
	int tab;

	/// <summary>
	/// 个人信息id
	/// </summary> 
	string uid;

	/// <summary>
	/// 联盟变量id
	/// </summary> 
	string _id;

	void Awake() {
		InitPanel ();
	}

	/// <summary>
	/// Every widget is found by a path below this transform, so these paths must match the prefab
	/// hierarchy. After the lookups, the labels are localized and all clicks are routed to
	/// onMouseClick.
	/// </summary>
	private void InitPanel() {
		btnGrid = transform.Find ("btnGrid").GetComponent<UIGrid>() ;
		titleTxt = transform.Find ("titleTxt").GetComponent<UILabel> ();
		closeBtn = transform.Find ("closeBtn").gameObject;

		smalltitleTxt = transform.Find ("backgrood/smalltitleTxt").GetComponent<UILabel> ();
		untitleTxt = transform.Find ("backgrood/untitleTxt").GetComponent<UILabel> ();

		tabBtn1 = transform.Find ("btnGrid/tabBtn1").gameObject;
		tabBtn2 = transform.Find ("btnGrid/tabBtn2").gameObject;
		btn1light = transform.Find ("btnGrid/tabBtn1/Animation/highLight").gameObject;

		tabBtn1Txt1 = transform.Find ("btnGrid/tabBtn1/Animation/gray/Label").GetComponent<UILabel> ();
		tabBtn1Txt2 = transform.Find ("btnGrid/tabBtn1/Animation/highLight/Label").GetComponent<UILabel> ();
		tabBtn2Txt1 = transform.Find ("btnGrid/tabBtn2/Animation/gray/Label").GetComponent<UILabel> ();
		tabBtn2Txt2 = transform.Find ("btnGrid/tabBtn2/Animation/highLight/Label").GetComponent<UILabel>();

//个人
		powerTxt = transform.Find ("Scroll View/myWow3RankItem/powerTxt").GetComponent<UILabel> ();
		levelTxt = transform.Find ("Scroll View/myWow3RankItem/levelTxt").GetComponent<UILabel> ();
		heroNameTxt = transform.Find ("Scroll View/myWow3RankItem/heroNameTxt").GetComponent<UILabel> ();
		zldTxt = transform.Find ("Scroll View/myWow3RankItem/zldTxt").GetComponent<UILabel> ();
		ysTxt = transform.Find ("Scroll View/myWow3RankItem/ysTxt").GetComponent<UILabel>();
		ssTxt = transform.Find ("Scroll View/myWow3RankItem/ssTxt").GetComponent<UILabel> ();
		rankTxt = transform.Find ("Scroll View/myWow3RankItem/rankTxt").GetComponent<UILabel> ();
		icon = transform.Find ("Scroll View/myWow3RankItem/icon").GetComponent<UISprite>();
		yellowBox = transform.Find ("Scroll View/myWow3RankItem/yellowBox").gameObject;

//联盟排行
		unpowerTxt = transform.Find ("Scroll View1/myWow3UnRankItem/powerTxt").GetComponent<UILabel> ();
		unlevelTxt = transform.Find ("Scroll View1/myWow3UnRankItem/levelTxt").GetComponent<UILabel> ();
		unheroNameTxt = transform.Find ("Scroll View1/myWow3UnRankItem/heroNameTxt").GetComponent<UILabel> ();
		unmemberTxt = transform.Find ("Scroll View1/myWow3UnRankItem/memberTxt").GetComponent<UILabel> ();
		untheTxt = transform.Find ("Scroll View1/myWow3UnRankItem/theTxt").GetComponent<UILabel> ();
		unrankTxt = transform.Find ("Scroll View1/myWow3UnRankItem/rankTxt").GetComponent<UILabel>();
		unyellowBox = transform.Find ("Scroll View1/myWow3UnRankItem/yellowBox").gameObject;

		unrankTxt1 =  transform.Find ("Scroll View1/myWow3ApplyItem/rankTxt").GetComponent<UILabel> ();
		applyTxt = transform.Find ("Scroll View1/myWow3ApplyItem/applyBtn/applyTxt").GetComponent<UILabel>();

		//----------------多语言处理------------------

		smalltitleTxt.text = Manager.Language.GetString ("Wow3RankingPanel.smalltitleTxt");
		untitleTxt.text = Manager.Language.GetString ("Wow3RankingPanel.untitleTxt");
		titleTxt.text = Manager.Language.GetString ("Wow3RankingPanel.titleTxt");
		tabBtn1Txt1.text = Manager.Language.GetString ("Wow3RankingPanel.tabBtn1Txt1");
		tabBtn1Txt2.text = Manager.Language.GetString ("Wow3RankingPanel.tabBtn1Txt1");
		tabBtn2Txt1.text = Manager.Language.GetString ("Wow3RankingPanel.tabBtn2Txt1");
		tabBtn2Txt2.text = Manager.Language.GetString ("Wow3RankingPanel.tabBtn2Txt1");
		unrankTxt1.text = Manager.Language.GetString ("Wow3RankingPanel.unrankTxt1");
		applyTxt.text = Manager.Language.GetString ("Wow3RankingPanel.applyTxt");

		UIEventListener.Get (closeBtn).onClick = onMouseClick;
		UIEventListener.Get (tabBtn1).onClick = onMouseClick;
		UIEventListener.Get (tabBtn2).onClick = onMouseClick;
		UIEventListener.Get (applyBtn).onClick = onMouseClick;

		// icon and unheroNameTxt belong to the pinned rows, so clicking them opens details for the
		// local player or the local alliance.
		UIEventListener.Get (icon.gameObject).onClick = onMouseClick;
		UIEventListener.Get (unheroNameTxt.gameObject).onClick = onMouseClick;
	}

	/// <summary>
	/// All buttons share this handler, and the branch is chosen by comparing the sender with the
	/// cached objects.
	/// </summary>
	private  void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click); 
		if (go == closeBtn) {
			// Hiding this panel triggers OnDisable, which removes the ranking reply callbacks.
			main.showWorldWarPanel ();
			gameObject.SetActive (false);
		} else if (go == tabBtn1) {//玩家排行
			// tab is set only in show. A new request is therefore sent only when the panel was
			// opened on the other tab; otherwise the already loaded player list is made visible
			// again.
			if (tab != 1) {
				Socket.Send (CMD.WorldWar_playerRank);
			} else {
				smalltitleTxt.gameObject.SetActive (true);
				untitleTxt.gameObject.SetActive (false);
				list.gameObject.SetActive (true);
				list1.gameObject.SetActive (false);
				myWow3RankItem.gameObject.SetActive (true);
				unmyWow3RankItem.gameObject.SetActive (false);
				myWow3ApplyItem.gameObject.SetActive (false);
			}
		} else if (go == tabBtn2) {
			if (tab != 2) {
				Socket.Send (CMD.WorldWar_allianceRank);
			} else {
				smalltitleTxt.gameObject.SetActive (false);
				untitleTxt.gameObject.SetActive (true);
				list1.gameObject.SetActive (true);
				list.gameObject.SetActive (false);
				myWow3RankItem.gameObject.SetActive (false);
				// _name comes from the last alliance reply; an empty name means no alliance, so
				// the apply row is offered instead of the pinned alliance row.
				if (_name != string.Empty) {
					unmyWow3RankItem.gameObject.SetActive (true);
					myWow3ApplyItem.gameObject.SetActive (false);
				} else {
					myWow3ApplyItem.gameObject.SetActive (true);
					unmyWow3RankItem.gameObject.SetActive (false);
				}
			}
		} else if (go == applyBtn) {
			gameObject.SetActive (false);
			main.showWow3UnionApplyPanel ();
		} else if (icon.gameObject == go) {
			// uid is the local player's uid, copied in OnPlayerRank.
			main.showWow3InformationPanel(uid,1);
		} else if (unheroNameTxt.gameObject == go) {
			// _id is updated only when the alliance reply carried a non-empty name.
			main.showWow3UnionPanel (_id);
		}
	}
		

	public void OnEnable() {
		// Replies are handled only while the panel is enabled. If Socket is not available at
		// enable time, no callback is registered.
		if (Socket) {
			Socket.addCallBack (CMD.WorldWar_playerRank, OnPlayerRank);
			Socket.addCallBack (CMD.WorldWar_allianceRank, OnAllianceRank);
		}
	}

	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack (CMD.WorldWar_playerRank, OnPlayerRank);
			Socket.removeCallBack (CMD.WorldWar_allianceRank, OnAllianceRank);
		}
	}

	/// <param name="msg">id,name,quality,level,rank,city,field_num,fortress_num,mod,power,heroNum,</param>
	private void OnPlayerRank(LitJson.JsonData msg) {
		// A rank of 0 is shown as a localized text instead of a number; any other rank, such as 5,
		// prints as "5".
		int rank = (int)msg ["data"] ["rank"];
		_rank = rank;
		if (rank == 0) {
			rankTxt.text = Manager.Language.GetString ("Wow3RankingPanel.rankTxt");
		} else {
			rankTxt.text = System.Convert.ToString (rank);
		}
		// Name, level, head icon and uid come from the local role data, while rank, city, counts
		// and power come from the reply.
		uid = Data.role.uid;
		myWow3RankItem.gameObject.SetActive (true);
		yellowBox.gameObject.SetActive (true);
		Res.showHeadIcon (icon, Data.role.mod, true);
		heroNameTxt.text = Data.role.role_name;
		levelTxt.text = System.Convert.ToString (Data.role.level);
		// The reply's city id indexes the city map cache to get the display name.
		wow_city_map map = Cache.WowCityMapList[ (int)msg ["data"] ["city"]];
		ssTxt.text = map.name;
		ysTxt.text = System.Convert.ToString((int)msg ["data"] ["fortress_num"]);
		zldTxt.text = System.Convert.ToString (( int)msg ["data"] ["field_num"]);
		powerTxt.text = System.Convert.ToString ((int)msg ["data"] ["power"]);
		myWow3ApplyItem.gameObject.SetActive (false);
		unmyWow3RankItem.gameObject.SetActive (false);
		smalltitleTxt.gameObject.SetActive (true);
		untitleTxt.gameObject.SetActive (false);
		list1.gameObject.SetActive (false);
		list.gameObject.SetActive (true);
		// The entries are parsed into Data.worldWar first. The scroll list is then cleared,
		// rebuilt from playerRankList in order, and Reposition lays out the new rows.
		Data.worldWar.initPlayerRankList (msg ["data"]);
		list.removeItems ();
		for (int i = 0; i<Data.worldWar.playerRankList.Count; i++) {
			WorldWarData.PlayerRankInfo info = Data.worldWar.playerRankList [i];
			list.addItem (info);
		}
		list.Reposition ();
	}

	private void OnAllianceRank(LitJson.JsonData msg) {
		int rank = (int)msg ["data"] ["rank"];
		// _name is kept for the tab click handler, which uses it to choose between the pinned
		// alliance row and the apply row.
		_name = (string)msg ["data"] ["name"];
		if ((string)msg ["data"] ["name"] != string.Empty) {
			// A rank of 0 shows a localized text instead of a number.
			unrankTxt.text = rank == 0 ? Manager.Language.GetString ("Wow3RankingPanel.unrankTxt") : System.Convert.ToString (rank);
			unmyWow3RankItem.gameObject.SetActive (true);
			unyellowBox.gameObject.SetActive (true);
			unmemberTxt.text = System.Convert.ToString ((int)msg ["data"] ["num"]);
			unheroNameTxt.text = (string)msg ["data"] ["name"];
			unlevelTxt.text = System.Convert.ToString ((int)msg ["data"] ["level"]);
			wow_city_map map = Cache.WowCityMapList[ (int)msg ["data"] ["city"]];
			untheTxt.text = map.name;
			unpowerTxt.text = System.Convert.ToString ((int)msg ["data"] ["power"]);
			// _id is written only here and is read by the unheroNameTxt click.
			_id = (string)msg ["data"] ["id"];
			myWow3ApplyItem.gameObject.SetActive (false);
		} else if ((string)msg ["data"] ["name"] == string.Empty) {
			// An empty name hides the pinned alliance row and shows the apply row, and the earlier
			// pinned values are left as they were.
			myWow3ApplyItem.gameObject.SetActive (true);
			unmyWow3RankItem.gameObject.SetActive (false);
		}
		myWow3RankItem.gameObject.SetActive (false);
		smalltitleTxt.gameObject.SetActive (false);
		untitleTxt.gameObject.SetActive (true);
		list1.gameObject.SetActive (true);
		list.gameObject.SetActive (false);
		Data.worldWar.initAllianceRankList (msg["data"]);
		list1.removeItems ();
		for (int i = 0; i<Data.worldWar.allianceRankList.Count; i++) {
			WorldWarData.AllianceRankInfo info = Data.worldWar.allianceRankList [i];
			// Each alliance row also receives the local alliance's name from the reply.
			list1.addItem (info, (string)msg ["data"] ["name"]);
		}
		list1.Reposition ();
	}
	/// <summary>
	/// The tab whose highlight is active decides which ranking to request and records it in tab.
	/// The panel becomes visible before any reply arrives.
	/// </summary>
	public void show() {
		// Requests are sent before SetActive, and the activation is what runs OnEnable to register
		// the reply callbacks.
		if (btn1light.activeSelf ) {
			Socket.Send (CMD.WorldWar_playerRank);
			tab = 1;
		} else {
			Socket.Send (CMD.WorldWar_allianceRank);
			tab = 2;
		}
		gameObject.SetActive (true);
	}
}
