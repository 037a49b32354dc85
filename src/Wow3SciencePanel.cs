/// <summary>
/// 世界大战——科技界面
/// </summary>
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Science (tech) screen of the world-war mode. It gathers the detail items from six grids and the
/// troop slots under downGrid, listens for world-war socket replies while it is enabled, and
/// redraws items and troop slots from the shared Data.worldWar state.
/// </summary>
public class Wow3SciencePanel : BaseMonoBehaviour
{
	public Transform Grid1;
	public Transform Grid2;
	public Transform Grid3;
	public Transform Grid4;
	public Transform Grid5;
	public Transform Grid6;
	public GameObject item4567;
	public UIToggle tabBtn1;
	public UIToggle tabBtn2;
	public UIToggle tabBtn3;
	public UILabel listTxt;
	public UILabel cd4567Txt;
	public Transform downGrid;

	/// <summary>
	/// Troop slot widgets, in the order mainItem1..mainItemN; index i shows troopList[i] in
	/// showTroop.
	/// </summary>
	List<Wow3MainItem> mainList;
	/// <summary>
	/// Every detail item from Grid1 to Grid6, in grid order and then child order; handlers look
	/// items up by their id, not by position.
	/// </summary>
	List<Wow3ScienceDetailItem> itemList;

	/// <summary>
	/// Jump target read by showScience. 0 selects the first tab and hides kuang; any other value
	/// except -1 highlights the matching item; -1 means do nothing. It is reset to -1 after each
	/// showScience, so a jump applies once.
	/// </summary>
	public int skipId = 0;

	/// <summary>
	/// Highlight frame that is moved under the target item, and hidden again when any item is
	/// clicked.
	/// </summary>
	public GameObject kuang;

	public Wow3MainPanel mainPanel;

	UILabel tabBtn1GTxt;
	UILabel tabBtn1HTxt;
	UILabel tabBtn2GTxt;
	UILabel tabBtn2HTxt;
	UILabel tabBtn3GTxt;
	UILabel tabBtn3HTxt;

	UILabel defaultTxt1;
	UILabel armyTxt1;
	UILabel armyTxt2;
	UILabel resTxt1;
	UILabel resTxt2;
	UILabel baseTxt1;
	UILabel baseTxt2;

	void Awake()
	{
		// These lookups use fixed child paths, so renaming or moving these nodes in the prefab
		// breaks Awake.
		tabBtn1GTxt = transform.Find("tabBtn1/Animation/gray/Label").GetComponent<UILabel>();
		tabBtn2GTxt = transform.Find("tabBtn2/Animation/gray/Label").GetComponent<UILabel>();
		tabBtn3GTxt = transform.Find("tabBtn3/Animation/gray/Label").GetComponent<UILabel>();
		tabBtn1HTxt = transform.Find("tabBtn1/Animation/highLight/Label").GetComponent<UILabel>();
		tabBtn2HTxt = transform.Find("tabBtn2/Animation/highLight/Label").GetComponent<UILabel>();
		tabBtn3HTxt = transform.Find("tabBtn3/Animation/highLight/Label").GetComponent<UILabel>();

		defaultTxt1 = transform.Find("BG/Sprite1/Label").GetComponent<UILabel>();
		armyTxt1 = transform.Find("armyPanel/item1/title").GetComponent<UILabel>();
		armyTxt2 = transform.Find("armyPanel/item2/title").GetComponent<UILabel>();
		resTxt1 = transform.Find("resPanel/item1/title").GetComponent<UILabel>();
		resTxt2 = transform.Find("resPanel/item2/title").GetComponent<UILabel>();
		baseTxt1 = transform.Find("basePanel/item1/title").GetComponent<UILabel>();
		baseTxt2 = transform.Find("basePanel/item2/title").GetComponent<UILabel>();

		// Gray and highlight labels get the same key, so a tab's text stays the same whichever
		// toggle state is shown.
		tabBtn1GTxt.text = Manager.Language.GetString("Wow3SciencePanel.tab1Txt");
		tabBtn2GTxt.text = Manager.Language.GetString("Wow3SciencePanel.tab2Txt");
		tabBtn3GTxt.text = Manager.Language.GetString("Wow3SciencePanel.tab3Txt");
		tabBtn1HTxt.text = Manager.Language.GetString("Wow3SciencePanel.tab1Txt");
		tabBtn2HTxt.text = Manager.Language.GetString("Wow3SciencePanel.tab2Txt");
		tabBtn3HTxt.text = Manager.Language.GetString("Wow3SciencePanel.tab3Txt");

		defaultTxt1.text = Manager.Language.GetString("Wow3SciencePanel.defaultTxt1");
		armyTxt1.text = Manager.Language.GetString("Wow3SciencePanel.armyTxt1");
		armyTxt2.text = Manager.Language.GetString("Wow3SciencePanel.armyTxt2");
		resTxt1.text = Manager.Language.GetString("Wow3SciencePanel.resTxt1");
		resTxt2.text = Manager.Language.GetString("Wow3SciencePanel.resTxt2");
		baseTxt1.text = Manager.Language.GetString("Wow3SciencePanel.baseTxt1");
		baseTxt2.text = Manager.Language.GetString("Wow3SciencePanel.baseTxt2");

		itemList = new List<Wow3ScienceDetailItem>();
		// Each child of a grid must carry a Wow3ScienceDetailItem, or a null is added to itemList
		// and later access to .id fails.
		for (int i = 0; i < Grid1.childCount; i++)
		{
			Wow3ScienceDetailItem item = Grid1.GetChild(i).GetComponent<Wow3ScienceDetailItem>();
			itemList.Add(item);
		}
		for (int i = 0; i < Grid2.childCount; i++)
		{
			Wow3ScienceDetailItem item = Grid2.GetChild(i).GetComponent<Wow3ScienceDetailItem>();
			itemList.Add(item);
		}
		for (int i = 0; i < Grid3.childCount; i++)
		{
			Wow3ScienceDetailItem item = Grid3.GetChild(i).GetComponent<Wow3ScienceDetailItem>();
			itemList.Add(item);
		}
		for (int i = 0; i < Grid4.childCount; i++)
		{
			Wow3ScienceDetailItem item = Grid4.GetChild(i).GetComponent<Wow3ScienceDetailItem>();
			itemList.Add(item);
		}
		for (int i = 0; i < Grid5.childCount; i++)
		{
			Wow3ScienceDetailItem item = Grid5.GetChild(i).GetComponent<Wow3ScienceDetailItem>();
			itemList.Add(item);
		}
		for (int i = 0; i < Grid6.childCount; i++)
		{
			Wow3ScienceDetailItem item = Grid6.GetChild(i).GetComponent<Wow3ScienceDetailItem>();
			itemList.Add(item);
		}
		for (int i = 0; i < itemList.Count; i++)
		{
			// All detail items share one handler, which tells them apart by the component on the
			// clicked object.
			UIEventListener.Get(itemList[i].gameObject).onClick = onItemClick;
		}

		// item4567 opens a separate popup; showScience also uses it as the highlight target for
		// ids 4 to 7.
		UIEventListener.Get(item4567).onClick = onClick;

		mainList = new List<Wow3MainItem>();
		// The loop runs from 1 to childCount inclusive because children are found by name, for
		// example mainItem1 to mainItem4 when there are four children.
		for (int i = 1; i <= downGrid.childCount; i++)
		{
			Wow3MainItem mainItem = downGrid.transform.Find(string.Format("mainItem{0}", i)).GetComponent<Wow3MainItem>();
			mainList.Add(mainItem);
		}

		for (int i = 0; i < mainList.Count; i++)
		{
			// Locked slots ignore clicks. An unlocked slot requests conscription info for its
			// troop id, and the reply arrives in onConscriptInfo, which opens the army panel.
			UIEventListener.Get(mainList[i].gameObject).onClick = delegate (GameObject go)
			{
				Wow3MainItem mainItem = go.GetComponent<Wow3MainItem>();
				if (!mainItem.isLock)
				{
					JsonData send = new JsonData();
					send["troopid"] = mainItem._info.id;
					Socket.Send(CMD.WorldWar_conscriptinfo, send);
				}
			};
		}
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == item4567)
		{
			kuang.gameObject.SetActive(false);
			mainPanel.showPopupPanel(go.transform.position);
		}
	}

	private void onItemClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		kuang.gameObject.SetActive(false);
		Wow3ScienceDetailItem item = go.GetComponent<Wow3ScienceDetailItem>();
		// The popup is placed at the clicked item's world position and is told which science id to
		// show.
		mainPanel.showPopupAllPanel(item.id, go.transform.position);
	}

	void OnEnable()
	{
		// Callbacks exist only while the panel is enabled and are paired with OnDisable. The tech
		// request starts a chain: onTech, then showScience, which sends WorldWar_troop, then
		// OnTroop, then showTroop.
		if (Socket)
		{
			Socket.addCallBack(CMD.WorldWar_tech, onTech);
			Socket.addCallBack(CMD.WorldWar_upgradeTech, onUpgradeTech);
			Socket.addCallBack(CMD.WorldWar_troop, OnTroop);
			Socket.addCallBack(CMD.WorldWar_conscriptinfo, onConscriptInfo);
			Socket.addCallBack(CMD.WorldWar_conscriptdone, onConscriptDone);
			Socket.addCallBack(CMD.WorldWar_finish, onFinish);
			Socket.Send(CMD.WorldWar_tech, null);
		}
	}

	void OnDisable()
	{
		if (Socket)
		{
			Socket.removeCallBack(CMD.WorldWar_tech, onTech);
			Socket.removeCallBack(CMD.WorldWar_upgradeTech, onUpgradeTech);
			Socket.removeCallBack(CMD.WorldWar_troop, OnTroop);
			Socket.removeCallBack(CMD.WorldWar_conscriptinfo, onConscriptInfo);
			Socket.removeCallBack(CMD.WorldWar_conscriptdone, onConscriptDone);
			Socket.removeCallBack(CMD.WorldWar_finish, onFinish);
		}
	}

	private void onFinish(JsonData msg)
	{
		var data = msg["data"] as IDictionary;
		// Missing keys fall back to troop 0, which skips the troop update, and state -1, which the
		// existing comment marks as opening the screen.
		int troopId = data.Contains("troop") ? (int)msg["data"]["troop"] : 0;
		int state = data.Contains("state") ? (int)msg["data"]["state"] : -1;	// -1 打开界面
		// troopId is 1-based, so troop 2 maps to troopList[1].
		if (troopId != 0)
		{
			// Server states are remapped before they are stored: 1 becomes 2 and 4 becomes 0,
			// while any other value is copied. For example, troop 3 with state 1 sets
			// troopList[2].state to 2.
			if (state == 1)	// 改状态码
			{
				Data.worldWar.troop.troopList[troopId - 1].state = 2;	// 召集完成后，该军团解封
			}
			else if (state == 4)
			{
				Data.worldWar.troop.troopList[troopId - 1].state = 0;	// 换将后，该军团解封
			}
			else
				Data.worldWar.troop.troopList[troopId - 1].state = state;
		}
		showTroop();
	}

	private void OnTroop(JsonData msg)
	{
		Data.worldWar.initNewTroopMain(msg["data"]);
		showTroop();
	}

	private void onConscriptDone(JsonData msg)
	{
		// The list maps hero ids, as strings, to new counts. Each listed hero gets that count, and
		// its conscript and expire fields are cleared.
		IDictionary list = msg["data"]["list"];
		IDictionaryEnumerator ie = list.GetEnumerator();
		while (ie.MoveNext())
		{
			int id = Convert.ToInt32(ie.Key.ToString());
			int num = Convert.ToInt32(ie.Value.ToString());
			WorldWarData.NewTroopHeroInfo info = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[id];
			info.num = num;
			info.conscript = 0;
			info.expire = 0;
		}
		// This must run after conscript is cleared above, so heroes that just finished no longer
		// count as conscripting.
		checkConscriptState();
		showTroop();
	}

	/// <summary>
	/// 服务器通知数据变动时，检查一下当前军团状态,0空闲，1征召中，2就绪，3出征，4驻守
	/// </summary>
	private void checkConscriptState()
	{
		// Heroes with a nonzero conscript are counted per troopid; troopids other than 1 to 4 are
		// ignored.
		int troop1Count = 0, troop2Count = 0, troop3Count = 0, troop4Count = 0;
		IDictionaryEnumerator ie = Data.worldWar.troop.heroList.GetEnumerator();
		while (ie.MoveNext())
		{
			int heroId = Convert.ToInt32(ie.Key.ToString());
			WorldWarData.NewTroopHeroInfo hero = (WorldWarData.NewTroopHeroInfo)ie.Value;

			if (hero.conscript != 0)
			{
				if (hero.troopid == 1)
				{
					troop1Count++;
				}
				else if (hero.troopid == 2)
				{
					troop2Count++;
				}
				else if (hero.troopid == 3)
				{
					troop3Count++;
				}
				else if (hero.troopid == 4)
				{
					troop4Count++;
				}
			}
		}
		// 军团状态为征召中,并且没有武将在征召，则置为空闲
		if (Data.worldWar.troop.troopList[0].state == 1 && troop1Count == 0)
		{
			Data.worldWar.troop.troopList[0].state = 0;
		}
		if (Data.worldWar.troop.troopList.Count > 1 && Data.worldWar.troop.troopList[1].state == 1 && troop2Count == 0)
		{
			Data.worldWar.troop.troopList[1].state = 0;
		}
		if (Data.worldWar.troop.troopList.Count > 2 && Data.worldWar.troop.troopList[2].state == 1 && troop3Count == 0)
		{
			Data.worldWar.troop.troopList[2].state = 0;
		}
		if (Data.worldWar.troop.troopList.Count > 3 && Data.worldWar.troop.troopList[3].state == 1 && troop4Count == 0)
		{
			Data.worldWar.troop.troopList[3].state = 0;
		}
	}

	private void onConscriptInfo(JsonData msg)
	{
		// Stores the conscription data first so that showArmyPanel reads the updated values.
		Data.worldWar.initConscriptInfo(msg["data"]);
		mainPanel.showArmyPanel();
	}

	private void onTech(JsonData msg)
	{
		// The science list must be filled before showScience redraws the items from it.
		Data.worldWar.initScienceList(msg["data"]);
		showScience();
		mainPanel.showMissonPanel();	// 任务栏
	}

	private void onUpgradeTech(JsonData msg)
	{
		// Any open popup's animation is hidden before the single upgraded entry is applied.
		if (mainPanel.popupAllPanel != null && mainPanel.popupAllPanel.gameObject.activeSelf)
		{
			mainPanel.popupAllPanel.hideMovie();
		}
		if (mainPanel.popupPanel != null && mainPanel.popupPanel.gameObject.activeSelf)
		{
			mainPanel.popupPanel.hideMovie();
		}
		// The reply is converted back to JSON text so JsonMapper can map it into ScienceInfo. The
		// entry with the same id is replaced, and only items with that id are redrawn.
		WorldWarData.ScienceInfo info = JsonMapper.ToObject<WorldWarData.ScienceInfo>(msg["data"].ToJson());
		Data.worldWar.scienceList[info.id] = info;
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].id == info.id)
			{
				itemList[i].show();
			}
		}
		mainPanel.showMissonPanel();	// 任务栏
	}

	/// <summary>
	/// Redraws every item whose id appears in idList; the inner break stops after the first
	/// matching id for each item.
	/// </summary>
	public void techDoneShow(List<int> idList)
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			for (int j = 0; j < idList.Count; j++)
			{
				if (itemList[i].id == idList[j])
				{
					itemList[i].show();
					break;
				}
			}
		}
	}

	/// <summary>
	/// 加速回来后刷新
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void speedBackShow(int id)
	{
		// Only the first item with this id is redrawn, because the loop breaks after it.
		for (int i = 0; i < itemList.Count; i++)
		{
			if (id == itemList[i].id)
			{
				itemList[i].show();
				break;
			}
		}
	}

	public void showScience()
	{
		gameObject.SetActive(true);

		// Worked cases: skipId 0 selects tab 1 and hides kuang; skipId 9 attaches kuang to the
		// item with id 9.
		if (skipId == 0)
		{
			tabBtn1.value = true;
			kuang.SetActive(false);
		}
		else if (skipId != -1)
		{
			kuang.SetActive(true);
			for (int i = 0; i < itemList.Count; i++)
			{
				Wow3ScienceDetailItem item = itemList[i];
				if (item.id == skipId)
				{
					kuang.transform.SetParent(item.transform);
					// Fixed offset of kuang relative to its new parent.
					kuang.transform.localPosition = new Vector3(-2, -10);
				}
			}
			// For ids 4 to 7, kuang is moved to item4567, replacing any placement made in the loop
			// above.
			if (skipId == 4 || skipId == 5 || skipId == 6 || skipId == 7)
			{
				kuang.transform.SetParent(item4567.transform);
				kuang.transform.localPosition = new Vector3(-2, -10);
			}
		}
		// Resets the jump so later refreshes do not move the highlight again.
		skipId = -1;
		for (int i = 0; i < itemList.Count; i++)
		{
			itemList[i].show();
		}
		JsonData send = new JsonData();
		// The reply to this request arrives in OnTroop, which rebuilds troop data and calls
		// showTroop.
		send["go"] = 0;
		Socket.Send(CMD.WorldWar_troop, send);
	}

	void showTroop()
	{
		for (int i = 0; i < mainList.Count; i++)
		{
			// Slots beyond troopList.Count are shown locked. For example, with two troops, slots 3
			// and 4 call showLock.
			if (i < Data.worldWar.troop.troopList.Count)
			{
				mainList[i].isLock = false;
				mainList[i].show(Data.worldWar.troop.troopList[i]);
			}
			else
			{
				mainList[i].showLock();
			}
			var setTxt = mainList[i].transform.Find("setTxt").gameObject;
			// The label is shown only when the slot has troop info whose leader is 0.
			setTxt.SetActive(mainList[i]._info != null && mainList[i]._info.leader == 0);
			setTxt.GetComponent<UILabel>().text = Manager.Language.GetString("Wow3SciencePanel.setTxt");
		}
	}
}
