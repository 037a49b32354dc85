/*
 * Renders one row of a world-war report list from a ReportInfo and, when its look button is
 * clicked, asks the server for that report's detail. show() runs the Awake setup itself if Unity
 * has not yet done so. It then works out whether the viewer is the attacker. From that side and
 * the report type it picks which labels to fill, which result sprite to show and which side goes
 * on the left. The owning reportPanel must be assigned before a click, because the click stores
 * this row in reportPanel.select before sending the request.
 */
using DG.Tweening;
using System.Text;
using LitJson;
using UnityEngine;

public class Wow3ReportItem : BaseMonoBehaviour {
	// 位置Txt
	private UILabel posTxt;
	// 类型Txt
	private UILabel typeTxt;
	// 胜负Sp
	private UISprite resultSp;
	// 时间Txt
	private UILabel timeTxt;
	// 查看按钮
	private GameObject lookBtn;
	// 次数Txt
	private UILabel timesTxt;
	// 联盟Txt
	private UILabel allianceTxt;
	// 玩家Txt
	private UILabel playerTxt;
	// 查看Txt
	private UILabel lookTxt;
	// 英雄左边
	private Transform heroLeft;
	// 英雄右边
	private Transform heroRight;
	// info
    public WorldWarData.ReportInfo _info;
	// reportPanel
	public Wow3ReportPanel reportPanel;
	// 是否是攻击方
	private bool isAttack;
	// 是否初始化awake
	private bool initAwake;


    private void Awake() {
		// initAwake lets show() call Awake early without the lookups and the click registration
		// running a second time.
		if (initAwake) {
			return;
		}
		InitPanel();
		initAwake = true;
    }
	/// <summary>
	/// Inits the panel.
	/// </summary>
	private void InitPanel() {
		// 位置Txt
		posTxt = transform.Find("posTxt").GetComponent<UILabel>();
		// 类型Txt
		typeTxt = transform.Find("typeTxt").GetComponent<UILabel>();
		// 胜负Sp
		resultSp = transform.Find("resultSp").GetComponent<UISprite>();
		// 时间Txt
		timeTxt = transform.Find("timeTxt").GetComponent<UILabel>();
		// 查看按钮
		lookBtn = transform.Find("lookBtn").gameObject;
		// 次数Txt
		timesTxt = transform.Find("timesTxt").GetComponent<UILabel>();
		// 联盟Txt
		allianceTxt = transform.Find("allianceTxt").GetComponent<UILabel>();
		// 玩家Txt
		playerTxt = transform.Find("playerTxt").GetComponent<UILabel>();
		// 查看Txt
		lookTxt = transform.Find("lookBtn/lookTxt").GetComponent<UILabel>();
		lookTxt.text = Manager.Language.GetString("Wow3ReportItem.lookTxt");
		// 英雄左边
		heroLeft = transform.Find("heroLeft");
		// 英雄右边
		heroRight = transform.Find("heroRight");
		UIEventListener.Get(lookBtn).onClick = onMouseClick;
	}
	/// <summary>
	/// The on mouse click.
	/// </summary>
	/// <param name="go">Go.</param>
	private void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == lookBtn) {
			// Store this row before sending, so the panel's later share reply can read this row's
			// type, tile and coordinates.
			reportPanel.select = this;
			JsonData send = new JsonData();
			send["id"] = _info.id;
            Socket.Send(CMD.WorldWar_getReportInfo, send);
		}
	}
	/// <summary>
	/// The show player.
	/// </summary>
	private void showPlayer() {
		posTxt.gameObject.SetActive(false);
		allianceTxt.gameObject.SetActive(true);
		playerTxt.gameObject.SetActive(true);
		// 攻击
		if (isAttack) {
			// The attacker sees the defender's names, and the defender sees the attacker's. An
			// empty alliance name falls back to a localized placeholder.
			allianceTxt.text = string.IsNullOrEmpty(_info.defend.alliance) ? Manager.Language.GetString("Wow3ReportPanel.allianceTxt") : _info.defend.alliance;
			playerTxt.text = _info.defend.name;
			// 防御
		} else {
			allianceTxt.text = string.IsNullOrEmpty(_info.attack.alliance) ? Manager.Language.GetString("Wow3ReportPanel.allianceTxt") : _info.attack.alliance;
			playerTxt.text = _info.attack.name;
		}
	}
	/// <summary>
	/// The show city.
	/// </summary>
	private void showCity() {
		posTxt.gameObject.SetActive(true);
		allianceTxt.gameObject.SetActive(false);
		playerTxt.gameObject.SetActive(false);
		// tileid is used as a key into the alliance building table. showLand uses the same key
		// against the personal building table.
		wow_alliance_building_info info = Cache.WowAllianceBuildingInfoList[_info.tileid];
		posTxt.text = string.Format ("{0}[FFFF00]Lv.{1}", info.name, info.level);
	}
	/// <summary>
	/// The show land.
	/// </summary>
	private void showLand() {
		posTxt.gameObject.SetActive(true);
		allianceTxt.gameObject.SetActive(false);
		playerTxt.gameObject.SetActive(false);
		wow_personal_building_info info = Cache.WowPersonalBuildingInfoList[_info.tileid];
		posTxt.text = string.Format ("{0}[FFFF00]Lv.{1}", info.name, info.level);
	}
	/// <summary>
	/// Show the specified info.
	/// </summary>
	/// <param name="info">Info.</param>
	public void show(WorldWarData.ReportInfo info) {
		if (!initAwake) {
			Awake();
		}
		_info = info;
		this.gameObject.SetActive (true);
		// 是否攻击
		isAttack = (info.attack.id == Data.role.uid);
		// Type 2 with grab 1 shows the player. Type 2 with grab 0, and type 3, show the alliance
		// building. Types 4, 5, 6 and 12 show the player. For other types, grab 1 shows the player
		// and grab 0 shows the personal building. Any other grab value leaves the labels as they
		// were.
		if (info.type == 2 || info.type == 3) {
			if (info.type == 2 && info.grab == 1) {
				showPlayer();
			} else {
				showCity();
			}
		} else if (info.type == 4 || info.type == 5 || info.type == 6 || info.type == 12) {
			showPlayer();
		} else if (info.grab == 1) {
			showPlayer();
		} else if (info.grab == 0) {
			showLand(); 
		}
		// 判断胜负
		switch (info.win) {
			// 0 前面赢 攻击胜，防御败
		case 0:
			resultSp.spriteName = isAttack ? "winmark": "losemark";
			break;
			// 1 后面赢 攻击败，防御胜
		case 1:
			resultSp.spriteName = isAttack ? "losemark": "winmark";
			break;
			// 2 平局
		case 2:
			resultSp.spriteName = "tied";
			break;
		// Win values other than 0, 1 and 2 leave the sprite unchanged.
		default:
			break;
		}
		// 类型Txt
		typeTxt.text = isAttack ? Manager.Language.GetString("Wow3ReportItem.typeTxt.1") : Manager.Language.GetString("Wow3ReportItem.typeTxt.2");
		// 是否攻击
		if (isAttack) {
			// The viewer's own side is always drawn on the left, and the opponent's on the right.
			showHero(heroLeft, info.attack);
			showHero(heroRight, info.defend);
		} else {
			showHero(heroLeft, info.defend);
			showHero(heroRight, info.attack);
		}
		// 时间
		System.DateTime startTime = StringUtil.ConvertIntDateTime(info.time);
		// The integer time is converted by StringUtil and printed as, for example, 2000-01-02
		// 03:04:05.
		timeTxt.text = startTime.ToString("yyyy-MM-dd HH:mm:ss");
		// 次数
		timesTxt.text = string.Format(Manager.Language.GetString("Wow3ReportItem.timesTxt"), info.count);
	}
	/// <summary>
	/// The show hero.
	/// </summary>
	/// <param name="hero">Hero.</param>
	/// <param name="info">Info.</param>
	private void showHero(Transform hero, WorldWarData.ReportBase info) {
		// 英雄名称
		UILabel heroNameTxt = hero.Find("heroNameTxt").GetComponent<UILabel>();
		// 头像
		BaseAvatar avatar = hero.Find("Avatar").GetComponent<BaseAvatar>();
		// 数量Txt
		UILabel numTxt = hero.Find("numTxt").GetComponent<UILabel>();
		// 无数量Txt
		UILabel noneTxt = hero.Find("noneTxt").GetComponent<UILabel>();
		noneTxt.text = Manager.Language.GetString("Wow3ReportItem.noneAvatar");
		noneTxt.gameObject.SetActive(false);
		avatar.gameObject.SetActive(true);
		// Only the opponent's slot can switch to the none text. For example, an attacker viewing a
		// type 6 report sees the none text on the right and no avatar there, while the left avatar
		// stays visible.
		if (isAttack && hero == heroRight) {
			noneTxt.gameObject.SetActive(_info.type == 6);
			avatar.gameObject.SetActive(_info.type != 6);
		} else if (!isAttack && hero == heroLeft) {
			noneTxt.gameObject.SetActive(_info.type == 6);
			avatar.gameObject.SetActive(_info.type != 6);
		}
		// The avatar is filled even when it was just hidden, so its data stays current.
		avatar.show(info.mod);
		heroNameTxt.text = HeroConstants.getHeroName(info.leader, info.quality);
		numTxt.text = string.Format("{0} {1}", Manager.Language.GetString("Wow3ArmyPanel.troopsTxt"), info.total);
	}
}
