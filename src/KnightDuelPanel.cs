/*
 * Drives a knockout bracket screen for a team tournament. Awake caches the bracket's name slots,
 * winner lines, replay markers and roster slots by child path. OnEnable registers socket handlers
 * and requests the tournament info, and each server reply reloads Data.knightDuel before the panel
 * redraws from it. show() resets every line and marker to hidden or gray, then lights them round
 * by round, while showMembers fills the fifteen roster slots. A one-second repeating call
 * refreshes the countdown while the state is 0, and OnDisable removes the handlers and cancels
 * that call.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using DG.Tweening;

public class KnightDuelPanel : BaseMonoBehaviour
{
	public GameObject closeBtn;
	public GameObject changeBtn;
	public GameObject onceBtn;
	public GameObject boxBtn;
	public GameObject good1Btn;
	public GameObject good2Btn;
	public GameObject roundLight;
	public GameObject memberObj;

	public UIGrid mGrid;

	/// <summary>
	/// Eight first-round name slots each for the upper and lower halves; show() writes upper match
	/// i into slots 2i and 2i+1, and lower match i into downList[2(i-4)] and downList[2(i-4)+1].
	/// </summary>
	private List<Transform> upList;
	private List<Transform> downList;
	/// <summary>
	/// Winner lines, two per match: 16 for round one, 8 for round two and 4 for round three. A
	/// match at index i lights entry 2i when win is 0 and entry 2i+1 otherwise.
	/// </summary>
	private List<GameObject> line1List;
	private List<GameObject> line2List;
	private List<GameObject> line3List;
	/// <summary>
	/// Six labels: entries 0 to 3 show round-two pairings and entries 4 and 5 show round-three
	/// pairings.
	/// </summary>
	private List<UILabel> vsTxtList;
	/// <summary>
	/// Replay markers per round (8, 4 and 2 entries). A marker is gray when its match has no combat
	/// id, and its GameObject name is set to that id for the click handler to read back.
	/// </summary>
	private List<UISprite> bo1List;
	private List<UISprite> bo2List;
	private List<UISprite> bo3List;
    /// <summary>
    /// Roster slots keyed 1 to 15, looked up by MemberInfo.pos in showMembers.
    /// </summary>
    private Dictionary<int, Transform> memberList;

	/// <summary>
	/// Name slots of the final match.
	/// </summary>
	private Transform leftTeam;
	private Transform rightTeam;
	/// <summary>
	/// Replay marker of the final, shown only once that match is done.
	/// </summary>
	private UISprite redPlay;

	private KnightDuelMemberPanel changePanel;
	private KnightDuelAwardPanel awardPanel;

	public UILabel cdTxt;
	public UILabel timeTxt;
	public UILabel stateTxt;
	public UILabel rewardTxt;
	private setting_info union_tournament_sign_time;

	private UILabel moduletitleTxt;
	private UILabel submitnotesTxt;
    private UILabel manualTxt;
    private UILabel automaticTxt;
    private UILabel viewrewardsTxt;
    private UILabel videotapeTxt;

	/// <summary>
	/// Each path must exist under this panel, since GetComponent is called on the Find result
	/// without a check.
	/// </summary>
	private void InitPanel()
	{
		moduletitleTxt = transform.Find("bg/moduletitleTxt").GetComponent<UILabel>();
		submitnotesTxt = transform.Find("bg/submitnotesTxt").GetComponent<UILabel>();
		manualTxt = transform.Find("bg/changeBtn/manualTxt").GetComponent<UILabel>();
		automaticTxt = transform.Find("bg/onceBtn/automaticTxt").GetComponent<UILabel>();
		viewrewardsTxt = transform.Find("bg/box/viewrewardsTxt").GetComponent<UILabel>();
		videotapeTxt = transform.Find("bg/Sprite (2)/videotapeTxt").GetComponent<UILabel>();

		InitDefaultUIlabel();
	}

	private void InitDefaultUIlabel()
	{
		moduletitleTxt.text = Manager.Language.GetString("KnightDuelPanel.moduletitleTxt");
		submitnotesTxt.text = Manager.Language.GetString("KnightDuelPanel.submitnotesTxt");
		manualTxt.text = Manager.Language.GetString("KnightDuelPanel.manualTxt");
		automaticTxt.text = Manager.Language.GetString("KnightDuelPanel.automaticTxt");
		viewrewardsTxt.text = Manager.Language.GetString("KnightDuelPanel.viewrewardsTxt");
		videotapeTxt.text = Manager.Language.GetString("KnightDuelPanel.videotapeTxt");
	}

	/// <summary>
	/// InitPanel runs first so the static labels are filled before the bracket references are
	/// gathered.
	/// </summary>
	public void Awake()
	{
		InitPanel();
        UIEventListener.Get(closeBtn).onClick = onClick;
		UIEventListener.Get(changeBtn).onClick = onClick;
		UIEventListener.Get(onceBtn).onClick = onClick;
		UIEventListener.Get(boxBtn).onClick = onClick;
		UIEventListener.Get(good1Btn).onClick = onClick;
		UIEventListener.Get(good2Btn).onClick = onClick;

		memberObj.SetActive(false);

		upList = new List<Transform>();
		downList = new List<Transform>();

		line1List = new List<GameObject>();
		line2List = new List<GameObject>();
		line3List = new List<GameObject>();

		vsTxtList = new List<UILabel>();
		bo1List = new List<UISprite>();
		bo2List = new List<UISprite>();
		bo3List = new List<UISprite>();
        memberList = new Dictionary<int, Transform>();

		// Loop i = 1 to 8. For i up to 4 it adds round-three lines and round-two markers: i = 1, 2
		// come from upLine and i = 3, 4 from downLine, renumbered, so i = 3 finds
		// bg/downLine/line31. Every i adds both first-round slots plus a round-two line and a
		// round-one marker, so i = 5 finds bg/downLine/line21 and bg/downLine/bo1.
		for (int i = 1; i <= 8; i++)
		{
			if(i <= 4)
			{
				line3List.Add (i <= 2 ? transform.Find("bg/upLine/line3" + i).gameObject : transform.Find("bg/downLine/line3" + (i - 2)).gameObject);
				bo2List.Add(i <= 2 ? transform.Find("bg/upLine/bo2" + (i)).GetComponent<UISprite>() : transform.Find("bg/downLine/bo2" + (i - 2)).GetComponent<UISprite>());
			}
			upList.Add(transform.Find("bg/KnightBtn" + (i)));
			downList.Add(transform.Find("bg/KnightBtn2" + (i)));
			line2List.Add(i <= 4 ? transform.Find("bg/upLine/line2" + (i)).gameObject : transform.Find("bg/downLine/line2" + (i - 4)).gameObject);
			bo1List.Add(i <= 4 ? transform.Find("bg/upLine/bo" + i).GetComponent<UISprite>() : transform.Find("bg/downLine/bo" + (i - 4)).GetComponent<UISprite>());
		}

		// Sixteen round-one lines: 1 to 8 from upLine, then 9 to 16 map to downLine line1 to
		// line8.
		for (int i = 1; i <= 16; i++) 
		{
			line1List.Add(i <= 8 ? transform.Find("bg/upLine/line" + i).gameObject : transform.Find("bg/downLine/line" + (i - 8)).gameObject);
		}

		for (int i = 1; i <= 6; i++) 
		{
			vsTxtList.Add(transform.Find("bg/vs" + i + "Txt").GetComponent<UILabel>());
		}

		redPlay = transform.Find("bg/redPlay").GetComponent<UISprite>();
		leftTeam = transform.Find("bg/KnightBtn101");
		rightTeam = transform.Find("bg/KnightBtn102");
		// Index 0 is the upper semifinal marker and index 1 the lower one, matching race3List
		// order in show().
		bo3List.Add(transform.Find("bg/upLine/bo31").GetComponent<UISprite>());
		bo3List.Add(transform.Find("bg/downLine/bo31").GetComponent<UISprite>());

		// Slots are activated before the grid is repositioned so the layout includes all fifteen.
		for (int i = 1; i <= 15; i++) 
		{
			Transform item = transform.Find("bg/Sprite/Grid/MemberBtn" + i);
			memberList.Add(i, item);
			item.gameObject.SetActive(true);
		}

		mGrid.Reposition();

		// Both settings values are formatted into their localized templates once here and are not
		// refreshed while the panel stays alive.
		union_tournament_sign_time = Cache.SettingInfo["union_tournament_sign_time"];
		timeTxt.text = string.Format(Manager.Language.GetString("KnightDuelPanel.timeTxt"), union_tournament_sign_time.value);
		setting_info union_tournament_multi = Cache.SettingInfo["union_tournament_multi"];
		rewardTxt.text = string.Format(Manager.Language.GetString("KnightDuelPanel.rewardTxt"), union_tournament_multi.value);

		// Placeholder names at font size 22 go into all sixteen first-round slots; show()
		// overwrites only the slots that have a match.
		for (int i = 0; i < upList.Count; i++)
		{
			UILabel nameTxt = upList[i].Find("nameTxt").GetComponent<UILabel>();
			nameTxt.text = Manager.Language.GetString("KnightDuelPanel.label");
			nameTxt.fontSize = 22;
			nameTxt = downList[i].Find("nameTxt").GetComponent<UILabel>();
			nameTxt.text = Manager.Language.GetString("KnightDuelPanel.label");
			nameTxt.fontSize = 22;
		}
		leftTeam.Find("nameTxt").GetComponent<UILabel>().text = Manager.Language.GetString("LandWarFirstPanel.shortTxt");
		rightTeam.Find("nameTxt").GetComponent<UILabel>().text = Manager.Language.GetString("LandWarFirstPanel.shortTxt");
	}

	/// <summary>
	/// All six buttons share this handler, and the branch is chosen by comparing the clicked object
	/// with each button.
	/// </summary>
	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);

		if (changeBtn == go)
		{
			// Only members whose union_pos is 3 or lower may open the roster-change panel;
			// everyone else gets a tip.
			if (Data.role.union_pos <= 3)
			{
				// The member panel is loaded on every permitted click, whereas the award panel
				// below is loaded once and then reused.
				changePanel = ToolKit.loadPrefab<KnightDuelMemberPanel>("panles/KnightDuelMemberPanel", transform, "KnightDuelMemberPanel");
				changePanel.gameObject.SetActive(true);
			}
			else
			{
                Tip.show(Manager.Language.GetString("KnightDuelPanel.Tip"));
			}
		}
		else if (closeBtn == go)
		{
            main.hideKnightDuelPanel();
			main.showKnightPanel();
		}
		else if (onceBtn == go)
		{
			// The reply arrives in onAutoInfo.
			Socket.Send(CMD.UnionRace_auto);
		}
		else if (boxBtn == go)
		{
			// Clearing the reward flag here keeps the glow off when show() next checks reward ==
			// 1.
			Data.knightDuel.reward = 0;
			roundLight.SetActive(false);
			if(awardPanel == null)
			{
				awardPanel = ToolKit.loadPrefab<KnightDuelAwardPanel>("panles/KnightDuelAwardPanel", transform, "KnightDuelAwardPanel");
			}
			awardPanel.gameObject.SetActive(true);
		}
		else if (good1Btn == go)
		{
			// A gray button sends nothing. onAgreeInfo grays both buttons after a reply, so
			// pressing again has no effect.
			if(!good1Btn.GetComponent<UISprite>().isGray)
			{
				Socket.Send(CMD.UnionRace_agree);
			}
		}
		else if (good2Btn == go)
		{
			if(!good2Btn.GetComponent<UISprite>().isGray)
			{
				Socket.Send(CMD.UnionRace_agree);
			}
		}
	}

	public void OnEnable()
	{
		// Handlers are registered before the info request is sent, so the reply can reach onInfo.
		if (Socket)
		{
			Socket.addCallBack(CMD.UnionRace_getinfo, onInfo);
			Socket.addCallBack(CMD.UnionRace_getlist, onListInfo);
			Socket.addCallBack(CMD.UnionRace_auto, onAutoInfo);
			Socket.addCallBack(CMD.UnionRace_save, onSaveInfo);
			Socket.addCallBack(CMD.UnionRace_agree, onAgreeInfo);
			Socket.addCallBack(CMD.UnionRace_getrewardlist, onRewardListInfo);
			Socket.addCallBack(CMD.UnionRace_reward, onRewardInfo);

			Socket.Send(CMD.UnionRace_getinfo);
			// union_race is reset to 0 every time the panel is enabled.
			Data.role.union_race = 0;
		}
	}

	public void OnDisable()
	{
		// These removals mirror the seven registrations in OnEnable, so reopening the panel does
		// not stack handlers.
		if (Socket)
		{
			Socket.removeCallBack(CMD.UnionRace_getinfo, onInfo);
			Socket.removeCallBack(CMD.UnionRace_getlist, onListInfo);
			Socket.removeCallBack(CMD.UnionRace_auto, onAutoInfo);
			Socket.removeCallBack(CMD.UnionRace_save, onSaveInfo);
			Socket.removeCallBack(CMD.UnionRace_agree, onAgreeInfo);
			Socket.removeCallBack(CMD.UnionRace_getrewardlist, onRewardListInfo);
			Socket.removeCallBack(CMD.UnionRace_reward, onRewardInfo);
		}

		// Runs even without a socket and stops the repeating showCdTime started in show().
		CancelInvoke();
	}

	private void onRewardInfo(JsonData msg)
	{
	}

	private void onRewardListInfo(JsonData msg)
	{
	}

	/// <summary>
	/// Grays both agree buttons on any agree reply, with no check of the message content.
	/// </summary>
	private void onAgreeInfo(JsonData msg)
	{
		good1Btn.GetComponent<UISprite>().isGray = true;
		good2Btn.GetComponent<UISprite>().isGray = true;
	}

	/// <summary>
	/// Reloads the data but refreshes only the state text and the roster; the bracket drawn by
	/// show() is left as it was.
	/// </summary>
	private void onSaveInfo(JsonData msg)
	{
		Data.knightDuel.initData(msg["data"]);
		Data.knightDuel.initInfo();
		checkSelectState();
		showMembers();
	}

	/// <summary>
	/// Same refresh as onSaveInfo, preceded by a tip.
	/// </summary>
	private void onAutoInfo(JsonData msg)
	{
		Tip.show(Manager.Language.GetString("KnightDuelPanel.Tip2"));
		Data.knightDuel.initData(msg["data"]);
		Data.knightDuel.initInfo();
		checkSelectState();
		showMembers();
	}

	private void onListInfo(JsonData msg)
	{

	}

	/// <summary>
	/// 获得军团约战信息
	/// </summary>
	/// <param name="msg"></param>
	private void onInfo(JsonData msg)
	{
		// Full refresh: the data is rebuilt from msg["data"] before the roster and the bracket
		// both read it.
		Data.knightDuel.initData(msg["data"]);
		Data.knightDuel.initInfo();
		showMembers();
		show();
	}

	/// <summary>
	/// Starts by hiding or graying every line, label and marker, so anything missing from the new
	/// data stays blank rather than keeping an earlier result.
	/// </summary>
	private void show()
	{
		//先隐藏
		for (int i = 0; i < vsTxtList.Count; i++)
		{
			vsTxtList[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < line1List.Count; i++)
		{
			line1List[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < line2List.Count; i++)
		{
			line2List[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < line3List.Count; i++)
		{
			line3List[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < bo1List.Count; i++)
		{
			bo1List[i].isGray = true;
		}

		for (int i = 0; i < bo2List.Count; i++)
		{
			bo2List[i].isGray = true;
		}

		for (int i = 0; i < bo3List.Count; i++)
		{
			bo3List[i].isGray = true;
		}

		redPlay.gameObject.SetActive(false);
		//开始数据

		//第一轮数据
		if (Data.knightDuel.race1List.Count!=0)
		{
			// Matches 0 to 3 fill the upper slots and 4 to 7 the lower ones; for example, i = 5
			// writes to downList[2] and downList[3].
			for (int i = 0; i < Data.knightDuel.race1List.Count; i++)
			{
				if (i <= 3)
				{
					showTeamUnit(Data.knightDuel.race1List[i], upList[i * 2], upList[i * 2 + 1], false);
				}
				else
				{
					showTeamUnit(Data.knightDuel.race1List[i], downList[(i - 4) * 2], downList[(i - 4) * 2 + 1], false);
				}

 				KnightDuelData.RaceInfo info = Data.knightDuel.race1List[i];

                bo1List[i].isGray = string.IsNullOrEmpty(info.combatid);
				// Only finished matches get a winner line and a replay handler. For example, match
				// 3 with win 1 lights line1List[7].
				if (info.done == 1)
				{
					if (info.win == 0)
					{
						line1List[i * 2].SetActive(true);
					}
					else
					{
						line1List[i * 2 + 1].SetActive(true);
					}
				
                    bo1List[i].name = info.combatid;

                    // The handler is registered again on each show(). It reads the id from the
                    // clicked object's name and ignores clicks while the marker is gray.
                    IndexPanel.RegistUIButton(bo1List[i].gameObject, (go) =>
                    {
                        UISprite sprite = go.GetComponent<UISprite>();
                        if (!sprite.isGray)
                        {
                            JsonData req = new JsonData();
                            req["id"] = go.name;
                            Socket.Send(CMD.Arena_combatlog, req);
                        }
                    });
				}
			}
		}
		//第二轮
		if (Data.knightDuel.race2List.Count != 0)
		{
			for (int i = 0; i < Data.knightDuel.race2List.Count; i++)
			{
				KnightDuelData.RaceInfo info = Data.knightDuel.race2List[i];
                bo2List[i].isGray = string.IsNullOrEmpty(info.combatid);
                if (info.done == 1)
                {
                    if (info.win == 0)
                    {
                        line2List[i * 2].SetActive(true);
                    }
                    else
                    {
                        line2List[i * 2 + 1].SetActive(true);
                    }

                    bo2List[i].name = info.combatid;

                    IndexPanel.RegistUIButton(bo2List[i].gameObject, (go) =>
                    {
                        UISprite sprite = go.GetComponent<UISprite>();
                        if (!sprite.isGray)
                        {
                            JsonData req = new JsonData();
                            req["id"] = go.name;
                            Socket.Send(CMD.Arena_combatlog, req);
                        }
                    });
                }
				// The pairing text uses an NGUI colour tag for " vs ", and checkKong replaces
				// empty names with a placeholder.
				vsTxtList[i].gameObject.SetActive(true);
				vsTxtList[i].text = checkKong(info.left) + "[ffff00] vs [-]" + checkKong(info.right);
			}
		}
		//第三轮
		if (Data.knightDuel.race3List.Count != 0)
		{
			for (int i = 0; i < Data.knightDuel.race3List.Count; i++)
			{
				KnightDuelData.RaceInfo info = Data.knightDuel.race3List[i];
                bo3List[i].isGray = string.IsNullOrEmpty(info.combatid);
                if (info.done == 1)
                {
                    if (info.win == 0)
                    {
                        line3List[i * 2].SetActive(true);
                    }
                    else
                    {
                        line3List[i * 2 + 1].SetActive(true);
                    }

                    bo3List[i].name = info.combatid;

                    IndexPanel.RegistUIButton(bo3List[i].gameObject, (go) =>
                    {
                        UISprite sprite = go.GetComponent<UISprite>();
                        if (!sprite.isGray)
                        {
                            JsonData req = new JsonData();
                            req["id"] = go.name;
                            Socket.Send(CMD.Arena_combatlog, req);
                        } 
                    });
                }
                // Round-three pairings use labels 4 and 5, after the four round-two labels.
                vsTxtList[4 + i].gameObject.SetActive(true);
				vsTxtList[4 + i].text = checkKong(info.left) + "[ffff00] vs [-]" + checkKong(info.right);
			}
		}
		//第四轮
		if (Data.knightDuel.race4List.Count != 0)
		{
			for (int i = 0; i < Data.knightDuel.race4List.Count; i++)
			{
				KnightDuelData.RaceInfo info = Data.knightDuel.race4List[i];
                // The final's replay handler has no gray check; the marker is only visible once
                // the match is done.
                redPlay.gameObject.SetActive(info.done == 1);
                redPlay.name = info.combatid;
                IndexPanel.RegistUIButton(redPlay.gameObject, (g) =>
                {
                    JsonData req = new JsonData();
                    req["id"] = g.name;
                    Socket.Send(CMD.Arena_combatlog, req);
                });
                // info.left goes into rightTeam and info.right into leftTeam, and win badges are
                // shown only once the final is done.
                showTeamUnit(info, rightTeam, leftTeam, info.done == 1);
			}
		}

		checkSelectState();

		roundLight.SetActive(Data.knightDuel.reward == 1);

		// The label updates at once, then every second after a one-second delay while the state is
		// 0.
		showCdTime();

		if (Data.knightDuel.state == 0)
		{
			InvokeRepeating("showCdTime", 1, 1);
		}

		// With race5 data present, only one agree button shows, chosen by the final's result (win
		// 1 shows good1, win 0 shows good2). Each is gray whenever agree is not 1.
		if (Data.knightDuel.race5.Length != 0)
		{
			good1Btn.SetActive(Data.knightDuel.race4List[0].win == 1);
			good2Btn.SetActive(Data.knightDuel.race4List[0].win == 0);
			good1Btn.GetComponent<UISprite>().isGray = Data.knightDuel.agree != 1;
            good2Btn.GetComponent<UISprite>().isGray = Data.knightDuel.agree != 1;
		}
		else
		{
			good1Btn.SetActive(false);
			good2Btn.SetActive(false);
		}
	}

	/// <summary>
	/// A null or empty name becomes a localized placeholder; any other value is returned unchanged.
	/// </summary>
	private string checkKong(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
            value = Manager.Language.GetString("KnightDuelPanel.value");
		}
		return value;
	}

	/// <summary>
	/// Chooses the state text for states 0, 1 and 2; any other state leaves the label as it was. In
	/// state 0 the name in last is formatted into the text when present.
	/// </summary>
	private void checkSelectState()
	{
		if (Data.knightDuel.state == 0)
		{
			if (!string.IsNullOrEmpty(Data.knightDuel.last))
			{
                stateTxt.text = string.Format(Manager.Language.GetString("KnightDuelPanel.stateTxt"), Data.knightDuel.last);
			}
			else
			{
                stateTxt.text = Manager.Language.GetString("KnightDuelPanel.stateTxt2");
			}
		}
		else if (Data.knightDuel.state == 1)
		{
            stateTxt.text = Manager.Language.GetString("KnightDuelPanel.stateTxt3");
		}
		else if (Data.knightDuel.state == 2)
		{
            stateTxt.text = Manager.Language.GetString("KnightDuelPanel.stateTxt4");
		}

	}



	/// <summary>
	/// Remaining time is next_time minus local_time, clamped at 0; for example, 1000 minus 940
	/// gives 60 seconds. A next_time of 0 or below stops all invokes on this object and shows a
	/// fixed text.
	/// </summary>
	private void showCdTime()
	{
		if (Data.knightDuel.state == 0)
		{
			if (Data.knightDuel.next_time <= 0)
			{
				CancelInvoke();
                cdTxt.text = Manager.Language.GetString("KnightDuelPanel.cdTxt");
			}
			else
			{
				int cd = Data.knightDuel.next_time - Data.role.local_time;
				cd = cd < 0 ? 0 : cd;

                cdTxt.text =string.Format(Manager.Language.GetString("KnightDuelPanel.cdTxt2"), StringUtil.timeFormat(cd, true, false));
			}
		}
		else if (Data.knightDuel.state == 1)
		{
            cdTxt.text = Manager.Language.GetString("KnightDuelPanel.cdTxt3");
		}
		else if (Data.knightDuel.state == 2)
		{
            cdTxt.text = Manager.Language.GetString("KnightDuelPanel.cdTxt4");
		}
	}

    /// <summary>
    /// Resets all fifteen slots to empty first, then fills by pos. Each pos must be a key from 1 to
    /// 15, or the dictionary lookup throws.
    /// </summary>
    public void showMembers()
    {
        foreach (var item in memberList)
        {
            showMember(null, item.Value);
        }

        for (int i = 0; i < Data.knightDuel.memberList.Count; i++)
        {
            KnightDuelData.MemberInfo member = Data.knightDuel.memberList[i];
            showMember(member, memberList[member.pos]);
        }
    }

	/// <summary>
	/// A self value of 1 colours the left name green and 2 colours the right name green. Empty
	/// names get an uncoloured placeholder. Win badges are only touched when showWin is true, so
	/// otherwise they keep their current state.
	/// </summary>
	private void showTeamUnit(KnightDuelData.RaceInfo info, Transform unit1, Transform unit2, bool showWin = false)
	{
		UILabel nameTxt1 = unit1.Find("nameTxt").GetComponent<UILabel>();
		UILabel nameTxt2 = unit2.Find("nameTxt").GetComponent<UILabel>();
		string color1 = info.self == 1 ? "[00ff00]" : "[ffffff]";
		string color2 = info.self == 2 ? "[00ff00]" : "[ffffff]";
		nameTxt1.text = string.IsNullOrEmpty(info.left) ? Manager.Language.GetString("LandWarFirstPanel.shortTxt") : color1 + info.left;
		nameTxt2.text = string.IsNullOrEmpty(info.right) ? Manager.Language.GetString("LandWarFirstPanel.shortTxt") : color2 + info.right;
		if(showWin)
		{
			UISprite winSp1 = unit1.Find("winSp").GetComponent<UISprite>();
			UISprite winSp2 = unit2.Find("winSp").GetComponent<UISprite>();
			winSp1.gameObject.SetActive(info.win == 0);
			winSp2.gameObject.SetActive(info.win != 0);
		}
	}

	/// <summary>
	/// A null member hides the weapon sprite and shows a placeholder name.
	/// </summary>
	private void showMember(KnightDuelData.MemberInfo info, Transform unit)
	{
		UILabel nameTxt = unit.Find("nameTxt").GetComponent<UILabel>();
		UISprite majorSp = unit.Find("majorSp").GetComponent<UISprite>();
		if (info == null)
		{
			majorSp.gameObject.SetActive(false);
			nameTxt.text = Manager.Language.GetString("KnightDuelPanel.nameTxt");
		}
		else
		{
			majorSp.gameObject.SetActive(true);
			nameTxt.text = HeroConstants.getHeroName(info.name,info.quality);
			majorSp.spriteName = HeroConstants.getMajor(info.weapon_type);
		}
	}
}
