/*
 * Fills a tile tooltip from the tile info and from the building entry found under the tile id,
 * then keeps two countdown lines ticking. A tile with no alliance id gets the unOcc layout, whose
 * three icon grids list up to four reward items each. An owned tile gets the own layout, with the
 * alliance name, first-capture names and two ranking lists. InitPanel, run from Awake, caches
 * every label and slot that show writes to, so show relies on Awake having run. Each countdown
 * reads the stored tile info every second and stops itself once its time has passed.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;



public class WorldWarMenuTip2 : BaseMonoBehaviour {
	UILabel recureTxt;
	UILabel protectTxt;
	/// <summary>
	/// Kept so the repeating countdown methods can read revive_expire, protect, id and the step
	/// totals on every tick.
	/// </summary>
	WorldWarData.TileInfo _tinfo;

	GameObject unOcc;
	UILabel rewardTxt;
	UILabel extraTxt;
	UILabel maxTxt;
	UILabel ringTxt1;
	UISprite ringSp1;
	UILabel ringTxt2;
	UISprite iconSp1;
	UILabel getTxt1;
	UISprite iconSp2;
	UILabel getTxt2;
	UISprite iconSp3;
	UILabel getTxt3;
	UISprite iconSp4;
	UILabel getTxt4;
	UISprite iconSp11;
	UILabel getTxt11;
	UISprite iconSp22;
	UILabel getTxt22;
	UISprite iconSp33;
	UILabel getTxt33;
	UISprite iconSp44;
	UILabel getTxt44;
	UISprite iconSp111;
	UILabel getTxt111;
	UISprite iconSp222;
	UILabel getTxt222;
	UISprite iconSp333;
	UILabel getTxt333;
	UISprite iconSp444;
	UILabel getTxt444;
	
	GameObject own;
	UILabel ownTxt1;
	UILabel ownTxt2;
	UILabel allianceTxt;
	UILabel playerTxt;
	/// <summary>
	/// The children of these grids are read by numbered name into hurtList and powerList, so their
	/// child counts set how many ranking rows can show.
	/// </summary>
	Transform Grid1;
	Transform Grid2;
	List<UILabel> hurtList;
	List<UILabel> powerList;
	
	List<UISprite> iconList1;
	List<UILabel> txtList1;
	
	List<UISprite> iconList2;
	List<UILabel> txtList2;
	
	List<UISprite> iconList3;
	List<UILabel> txtList3;
	
	/// <summary>
	/// Each ring entry is the parent of the matching icon, so toggling it hides or shows an icon
	/// and its text together as one slot.
	/// </summary>
	List<GameObject> ringList1;
	List<GameObject> ringList2;
	List<GameObject> ringList3;
	
	override protected void Awake() {
		InitPanel ();
	}
	
	void InitPanel()
	{
		unOcc = this.transform.Find("unOcc").gameObject;
		own = this.transform.Find("own").gameObject;
		recureTxt = this.transform.Find("recureTxt").GetComponent<UILabel>();
		protectTxt = this.transform.Find("protectTxt").GetComponent<UILabel>();
		
		rewardTxt = this.transform.Find("unOcc/rewardTxt").GetComponent<UILabel>();
		extraTxt = this.transform.Find("unOcc/extraTxt").GetComponent<UILabel>();
		maxTxt = this.transform.Find("unOcc/maxTxt").GetComponent<UILabel>();
		ringTxt1 = this.transform.Find("unOcc/ring1/ringTxt1").GetComponent<UILabel>();
		ringSp1 = this.transform.Find("unOcc/ring2/ringSp1").GetComponent<UISprite>();
		ringTxt2 = this.transform.Find("unOcc/ring2/ringTxt2").GetComponent<UILabel>();
		iconSp1 = this.transform.Find("unOcc/Grid1/ring1/iconSp1").GetComponent<UISprite>();
		getTxt1 = this.transform.Find("unOcc/Grid1/ring1/getTxt1").GetComponent<UILabel>();
		iconSp2 = this.transform.Find("unOcc/Grid1/ring2/iconSp2").GetComponent<UISprite>();
		getTxt2 = this.transform.Find("unOcc/Grid1/ring2/getTxt2").GetComponent<UILabel>();
		iconSp3 = this.transform.Find("unOcc/Grid1/ring3/iconSp3").GetComponent<UISprite>();
		getTxt3 = this.transform.Find("unOcc/Grid1/ring3/getTxt3").GetComponent<UILabel>();
		iconSp4 = this.transform.Find("unOcc/Grid1/ring4/iconSp4").GetComponent<UISprite>();
		getTxt4 = this.transform.Find("unOcc/Grid1/ring4/getTxt4").GetComponent<UILabel>();
		iconSp11 = this.transform.Find("unOcc/Grid2/ring1/iconSp11").GetComponent<UISprite>();
		getTxt11 = this.transform.Find("unOcc/Grid2/ring1/getTxt11").GetComponent<UILabel>();
		iconSp22 = this.transform.Find("unOcc/Grid2/ring2/iconSp22").GetComponent<UISprite>();
		getTxt22 = this.transform.Find("unOcc/Grid2/ring2/getTxt22").GetComponent<UILabel>();
		iconSp33 = this.transform.Find("unOcc/Grid2/ring3/iconSp33").GetComponent<UISprite>();
		getTxt33 = this.transform.Find("unOcc/Grid2/ring3/getTxt33").GetComponent<UILabel>();
		iconSp44 = this.transform.Find("unOcc/Grid2/ring4/iconSp44").GetComponent<UISprite>();
		getTxt44 = this.transform.Find("unOcc/Grid2/ring4/getTxt44").GetComponent<UILabel>();
		// Grid3 children reuse Grid2's names, so only the grid part of the path tells these slots
		// apart.
		iconSp111 = this.transform.Find("unOcc/Grid3/ring1/iconSp11").GetComponent<UISprite>();
		getTxt111 = this.transform.Find("unOcc/Grid3/ring1/getTxt11").GetComponent<UILabel>();
		iconSp222 = this.transform.Find("unOcc/Grid3/ring2/iconSp22").GetComponent<UISprite>();
		getTxt222 = this.transform.Find("unOcc/Grid3/ring2/getTxt22").GetComponent<UILabel>();
		iconSp333 = this.transform.Find("unOcc/Grid3/ring3/iconSp33").GetComponent<UISprite>();
		getTxt333 = this.transform.Find("unOcc/Grid3/ring3/getTxt33").GetComponent<UILabel>();
		iconSp444 = this.transform.Find("unOcc/Grid3/ring4/iconSp44").GetComponent<UISprite>();
		getTxt444 = this.transform.Find("unOcc/Grid3/ring4/getTxt44").GetComponent<UILabel>();
		
		ownTxt1 = this.transform.Find("own/ring1/ownTxt1").GetComponent<UILabel>();
		ownTxt2 = this.transform.Find("own/ring2/ownTxt2").GetComponent<UILabel>();
		allianceTxt = this.transform.Find("own/allianceTxt").GetComponent<UILabel>();
		playerTxt = this.transform.Find("own/playerTxt").GetComponent<UILabel>();
		Grid1 = this.transform.Find("own/Grid1");
		Grid2 = this.transform.Find ("own/Grid2");
		
		
		hurtList = new List<UILabel>();
		powerList = new List<UILabel>();
		
		// Child names must run from hurtTxt1 to hurtTxtN with no gaps; with three children the
		// loop looks up hurtTxt1, hurtTxt2 and hurtTxt3, and a child with any other name leaves
		// Find with nothing to return.
		for(int i=1;i<=Grid1.childCount;i++)
		{
			UILabel hurt =  Grid1.Find(string.Format("hurtTxt{0}",i)).GetComponent<UILabel>();
			hurtList.Add(hurt);
		}
		
		for(int i=1;i<=Grid2.childCount;i++)
		{
			UILabel power =  Grid2.Find(string.Format("powerTxt{0}",i)).GetComponent<UILabel>();
			powerList.Add(power);
		}
		
		iconList1 = new List<UISprite>();
		iconList2 = new List<UISprite>();
		iconList3 = new List<UISprite>();
		
		txtList1 = new List<UILabel>();
		txtList2 = new List<UILabel>();
		txtList3 = new List<UILabel>();
		
		iconList1.Add(iconSp1);
		iconList1.Add(iconSp2);
		iconList1.Add(iconSp3);
		iconList1.Add(iconSp4);
		
		iconList2.Add(iconSp11);
		iconList2.Add(iconSp22);
		iconList2.Add(iconSp33);
		iconList2.Add(iconSp44);
		
		txtList1.Add(getTxt1);
		txtList1.Add(getTxt2);
		txtList1.Add(getTxt3);
		txtList1.Add(getTxt4);
		
		txtList2.Add(getTxt11);
		txtList2.Add(getTxt22);
		txtList2.Add(getTxt33);
		txtList2.Add(getTxt44);
		
		iconList3.Add(iconSp111);
		iconList3.Add(iconSp222);
		iconList3.Add(iconSp333);
		iconList3.Add(iconSp444);
		
		txtList3.Add(getTxt111);
		txtList3.Add(getTxt222);
		txtList3.Add(getTxt333);
		txtList3.Add(getTxt444);
		
		for(int i=0;i<4;i++)
		{
			iconList1[i].gameObject.SetActive(false);
			iconList2[i].gameObject.SetActive(false);
			iconList3[i].gameObject.SetActive(false);
			
			txtList1[i].gameObject.SetActive(false);
			txtList2[i].gameObject.SetActive(false);
			txtList3[i].gameObject.SetActive(false);
		}
		
		ringList1 = new List<GameObject>();
		ringList2 = new List<GameObject>();
		ringList3 = new List<GameObject>();
		
		for(int i=0;i<4;i++)
		{
			ringList1.Add(iconList1[i].transform.parent.gameObject);
			ringList2.Add(iconList2[i].transform.parent.gameObject);
			ringList3.Add(iconList3[i].transform.parent.gameObject);
		}
		
	}
	public void OnEnable()
	{
	}
	
	public void OnDisable()
	{
		
	}
	
	public void show(WorldWarData.TileInfo tinfo)
	{
		_tinfo = tinfo;
		
		// tinfo.id must be a key in the building table, or the lookup fails.
		wow_alliance_building_info binfo = Cache.WowAllianceBuildingInfoList[tinfo.id];
		
		// A null or empty alliance id picks the unoccupied layout; any other value picks the owned
		// one.
		if(string.IsNullOrEmpty(tinfo.alliance_id))
		{
			own.SetActive(false);
			unOcc.SetActive(true);
			
			// The revive line gets a different fixed position in each layout, and it is set on
			// every show so that switching layouts moves it back.
			recureTxt.transform.localPosition = new Vector3(196f,-50f);
			// The bracket shows the tile's step out of its total after the building level, e.g.
			// step 3 and total 5 give (3/5).
			ringTxt2.text = "[ffff00]守军强度[-] Lv"+binfo.level+"("+tinfo.step+"/"+tinfo.total+")";
			maxTxt.text = "[ffff00]盟员上限[-] +"+binfo.level;
			maxTxt.gameObject.SetActive(false);
			
			// Every slot is hidden first, so a tile with fewer rewards than the previous one
			// leaves no stale slots behind.
			for(int i=0;i<4;i++)
			{
				ringList1[i].SetActive(false);
				ringList2[i].SetActive(false);
				ringList3[i].SetActive(false);
			}
			
			// Each of the three reward strings must parse to at most four items, since each slot
			// list holds four and items fill the slots from index 0 upward.
			List<ItemInfo> infoList = ResInfo.str2itemList(binfo.first_corps_reward);
			for(int i=0;i<infoList.Count;i++)
			{
				txtList1[i].text = infoList[i].num +"";
				iconList1[i].spriteName = infoList[i].baseInfo.icon;
				
				txtList1[i].gameObject.SetActive(true);
				iconList1[i].gameObject.SetActive(true);
				ringList1[i].SetActive(true);
			}
			
			infoList = ResInfo.str2itemList(binfo.first_rank_reward);
			for(int i=0;i<infoList.Count;i++)
			{
				txtList2[i].text = infoList[i].num +"";
				iconList2[i].spriteName = infoList[i].baseInfo.icon;
				
				txtList2[i].gameObject.SetActive(true);
				iconList2[i].gameObject.SetActive(true);
				ringList2[i].SetActive(true);
			}
			
			infoList = ResInfo.str2itemList(binfo.center_output);
			for(int i=0;i<infoList.Count;i++)
			{
				// Output items get the /h suffix, e.g. num 30 shows as 30/h.
				txtList3[i].text = infoList[i].num +"/h";
				iconList3[i].spriteName = infoList[i].baseInfo.icon;
				
				txtList3[i].gameObject.SetActive(true);
				iconList3[i].gameObject.SetActive(true);
				ringList3[i].SetActive(true);
			}
			
		}else{
			own.SetActive(true);
			unOcc.SetActive(false);
			
			recureTxt.transform.localPosition = new Vector3(301f+8f,-58f);

			ownTxt1.text = tinfo.alliance;
			// Owned tiles put the same level and step/total line in ownTxt2 instead of ringTxt2,
			// which is why the expiry branch of showRecureTxt checks alliance_id again.
			ownTxt2.text = "[ffff00]守军强度[-] Lv"+binfo.level+"("+tinfo.step+"/"+tinfo.total+")";
			allianceTxt.text = tinfo.first_name;
			playerTxt.text = tinfo.first_owner;
			
			// All ranking rows are hidden first and then only the first Count rows are filled, so
			// a shorter ranking leaves no old rows visible.
			for(int i=0;i<hurtList.Count;i++)
			{
				hurtList[i].gameObject.SetActive(false);
			}
			for(int i=0;i<powerList.Count;i++)
			{
				powerList[i].gameObject.SetActive(false);
			}
			
			// Each rank entry is turned into a HurtPowerInfo. hurt_rank must hold no more entries
			// than hurtList, and the printed rank is 1-based, so entry 0 prints as 1.
			if(tinfo.hurt_rank!=null && tinfo.hurt_rank.Count >0)
			{
				for(int i=0;i<tinfo.hurt_rank.Count;i++)
				{
					HurtPowerInfo info = Data.worldWar.json2info<HurtPowerInfo>(tinfo.hurt_rank[i]);
					hurtList[i].gameObject.SetActive(true);

					hurtList[i].text = string.Format("[FFCE52]{0}.[-]{1}   [FFCE52]灭敌[-] {2}",i+1,info.role_name,info.value);
				}
			}
			
			if(tinfo.power_rank!=null && tinfo.power_rank.Count>0)
			{
				for(int i=0;i<tinfo.power_rank.Count;i++)
				{
					HurtPowerInfo info = Data.worldWar.json2info<HurtPowerInfo>(tinfo.power_rank[i]);
					powerList[i].gameObject.SetActive(true);
					
					powerList[i].text = string.Format("[FFCE52]{0}.[-]{1}   [FFCE52]攻城[-] {2}",i+1,info.role_name,info.value);
				}
			}
			
		}
		
		// Cancelling first keeps repeated show calls from stacking a second timer on the same
		// method. The direct call fills the text at once instead of waiting one second for the
		// first tick.
		CancelInvoke("showRecureTxt");
		// The line is shown only for a nonzero revive_expire, but the timer still starts; with
		// revive_expire 0 and a positive local_time, the first call lands in the expired branch
		// and stops it.
		recureTxt.gameObject.SetActive(tinfo.revive_expire != 0);
		showRecureTxt();
		InvokeRepeating("showRecureTxt",1f,1f);
		
		CancelInvoke("showProtectTxt");
		protectTxt.gameObject.SetActive(tinfo.protect != 0);
		showProtectTxt();
		InvokeRepeating("showProtectTxt",1f,1f);
	}
	
	/// <summary>
	/// The remaining seconds are revive_expire minus local_time, e.g. 1000 - 940 = 60. At exactly 0
	/// the countdown still shows, and from -1 on it stops.
	/// </summary>
	void showRecureTxt()
	{
		int time = _tinfo.revive_expire - Data.role.local_time;
		if(time>=0)
		{
			recureTxt.text = string.Format("守军复活倒计时[FF0000]{0}",StringUtil.timeFormat(time,false,false)); 
		}else{
			// On expiry the timer and the line are removed, and the level line is rewritten as
			// total/total, e.g. (5/5), in whichever layout the tile uses. The building is looked
			// up again by id for this.
			CancelInvoke("showRecureTxt");
			recureTxt.gameObject.SetActive(false);
				wow_alliance_building_info binfo = Cache.WowAllianceBuildingInfoList[_tinfo.id];
				if(string.IsNullOrEmpty(_tinfo.alliance_id))
				{
					ringTxt2.text = "[ffff00]守军强度[-] Lv"+binfo.level+"("+_tinfo.total+"/"+_tinfo.total+")";
				}else{
					ownTxt2.text = "[ffff00]守军强度[-] Lv"+binfo.level+"("+_tinfo.total+"/"+_tinfo.total+")";
				}
		}
		
	}
	
	void showProtectTxt()
	{
		// Follows the same countdown rule as showRecureTxt, using protect: the line shows while
		// protect minus local_time is 0 or more, and is hidden and stopped once that goes
		// negative.
		int time = _tinfo.protect - Data.role.local_time;
		if(time>=0)
		{
			protectTxt.text = string.Format("(免战倒计时: [FF0000]{0})",StringUtil.timeFormat(time,false,false)); 
		}else{
			CancelInvoke("showProtectTxt");
			protectTxt.gameObject.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// The shape that json2info fills from each hurt_rank or power_rank entry; role_name and value
	/// go into the text of the ranking row.
	/// </summary>
	public class HurtPowerInfo{
		
		public string uid{get;set;}
		public string role_name{get;set;}
		public int value{get;set;}
	}
}
