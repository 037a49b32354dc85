/*
 * Builds and runs the world-map popup menu for one tapped tile. showMenu sorts the tile into a
 * menuType by its type number and by whether its uid is the player's, an ally's or empty. showType
 * then sets the buttons, their labels, the name line, the info rows and a protection or revive
 * countdown. onMouseClick closes the menu and turns the pressed button into a socket message or a
 * panel call, using the tileInfo, resInfo and showPos kept from the last showMenu. InitPanel must
 * run first, since it finds the children, wires the buttons and records their default positions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LitJson;
using DG.Tweening;

/// <summary>
/// map, upPanel and fortressPanel are public and not set here; onMouseClick uses map on every
/// click, and map is also needed for the Self_Res menu.
/// </summary>
public class WorldWarMapMenu : BaseMonoBehaviour
{
    /// <summary>
    /// showMenu picks one of these values and showType branches on it to choose which buttons
    /// appear.
    /// </summary>
    public enum menuType
    {
        Block,//封锁
        Self_City,//我的城内
        Self_Res,//我的资源
        Self_City_Out,//自己城外
        Self_Fortress,//自己要塞
        Self_Building,//自己联盟建筑
        None_Res,//没有占领的资源
        None_Checkpoint,//没有占领的隘口
        Enemy_Res,//敌人的资源
        Enemy_Fortress,//敌人的要塞
        Enemy_City,//敌人的城内
        Enemy_City_Out,//敌人的城外
        Enemy_Building,//敌人的联盟建筑
        Ally_Fortress,//联盟的要塞
        Ally_Res,//联盟的资源
        Ally_City,//联盟的城内
        Ally_City_Out,//联盟的城外
        Ally_Building,//联盟的建筑
        Hold_Checkpoint,//占领的隘口
    }

    private GameObject signBtn;//the sign button
	private GameObject posBtn;//the pos button
	private GameObject cancelBtn;//the cancel button
	private GameObject buildBtn;//the build button
	private GameObject cityBtn;//the city button
	private GameObject atkBtn;//the Attack button
	private GameObject holdBtn;//the hold btn
    private GameObject farmBtn;
    private GameObject moveBtn;
    private GameObject fBtn;
    /// <summary>
    /// Shown only when the tile has an owner whose uid is not the player's; see showMenu.
    /// </summary>
    private GameObject emailBtn;//发送邮件按钮


    /// <summary>
    /// Only the label follows the mark state; onMouseClick reads markList itself to choose mark or
    /// unmark.
    /// </summary>
    private UILabel btnTxt1;//标记或者取消标记
	private UILabel btnTxt2;//the btnTxt2
	/// <summary>
	/// The text doubles as state: onMouseClick compares it with the BtnCancel string to choose the
	/// giveup type it sends.
	/// </summary>
	private UILabel btnTxt3;//放弃或者召回
	private UILabel btnTxt4;//the btnTxt4
	/// <summary>
	/// Also read back by onMouseClick, where the Label9Txt.5 text gives attack type 5 and anything
	/// else gives 1.
	/// </summary>
	private UILabel btnTxt5;//迎击或者攻打
    private UILabel btnTxt6;//the btnTxt6
	private UILabel btnTxt7;//驻防
	private UILabel btnTxt8;//the btnTxt8
    private UILabel backTxt;
    private UILabel fTxt;


    private UISprite resSp;//资源类别的背景框
	private UILabel resTxt;//资源的名字
	private UISprite lineSp;//资源的耐久度进度条
	private UILabel perTxt;//资源的耐久度
	private UILabel nameTxt;//占领者名字
    private UILabel posTxt;//坐标
    /// <summary>
    /// Its height is set to 45 per info row, plus one more row while a countdown is shown.
    /// </summary>
    private UISprite tipDown;//里面战力，等级的全部子装饰
    private Transform infoGrid;
    private UILabel protectTxt;//保护提示框
    private WorldWarMenuTip2 tipcheckpointDown;

    public WorldWarMap map;
    /// <summary>
    /// Messages send these coordinates, while the mark key and the dialog text use tileInfo.x and
    /// tileInfo.y.
    /// </summary>
    private WorldWarData.Pos showPos;//当前菜单所属的瓦片位置
    private UIProgressBar lineBar;
	/// <summary>
	/// Holds the six default positions of mBtn1 to mBtn6; showType restores them because some
	/// branches move a button into atkBtn's slot.
	/// </summary>
	private Vector3[] oldPos;//收集按钮原始位置信息
	/// <summary>
	/// Seven ring rows; showType fills them from index 0, so at most seven rows can be used for one
	/// tile.
	/// </summary>
	private Transform[] itemList;//对象池列表


    /// <summary>
    /// Besides holding the current tile, its old value is compared with the new tile in showMenu to
    /// decide whether the scale-in plays.
    /// </summary>
    public WorldWarData.TileInfo tileInfo;//戒指对应的资源信息
    /// <summary>
    /// Looked up from the cache by resType in showMenu; when null, showType builds no name, no rows
    /// and no countdown.
    /// </summary>
    public wow_personal_building_info resInfo;
    private wow_city_map cityInfo;//当前城市的对象

    public Wow3MainUpPanel upPanel;
    public Wow3FortressPanel fortressPanel;











    #region 界面布局管理==========================================================

    /// <summary>
    /// If the object starts inactive, Awake runs inside showMenu's SetActive(true), so every field
    /// is found before showType uses it.
    /// </summary>
    void Awake()
    {
        InitPanel();
    }

	/// <summary>
	/// 初始化数据 
	/// </summary>
	void InitPanel()
	{
		// The child paths are fixed; if a child is missing, Find returns null and reading
		// gameObject or GetComponent throws here.
		signBtn = transform.Find("mBtn1").gameObject;
		posBtn = transform.Find("mBtn2").gameObject;
		cancelBtn = transform.Find("mBtn3").gameObject;
		buildBtn = transform.Find("mBtn4").gameObject;
		atkBtn = transform.Find("mBtn5").gameObject;
		holdBtn = transform.Find("mBtn6").gameObject;
	    cityBtn = transform.Find("cityBtn").gameObject;
        fBtn = transform.Find("fBtn").gameObject;
        farmBtn = transform.Find("mBtn7").gameObject;
        moveBtn = transform.Find("mBtn8").gameObject;
	    emailBtn = transform.Find("tipDown/emailBtn").gameObject;
      

		btnTxt1 = transform.Find("mBtn1/btnTxt1").GetComponent<UILabel>();
		btnTxt2 = transform.Find("mBtn2/btnTxt2").GetComponent<UILabel>();
		btnTxt3 = transform.Find("mBtn3/btnTxt3").GetComponent<UILabel>();
		btnTxt4 = transform.Find("mBtn4/btnTxt4").GetComponent<UILabel>();
		btnTxt5 = transform.Find("mBtn5/btnTxt5").GetComponent<UILabel>();
		btnTxt6 = transform.Find("mBtn6/btnTxt6").GetComponent<UILabel>();
		btnTxt7 = transform.Find("mBtn7/btnTxt7").GetComponent<UILabel>();
        btnTxt8 = transform.Find("mBtn8/btnTxt8").GetComponent<UILabel>();
        backTxt = transform.Find("cityBtn/btnTxt7").GetComponent<UILabel>();
        fTxt = transform.Find("fBtn/btnTxt7").GetComponent<UILabel>();


        resSp = transform.Find("tipDown").GetComponent<UISprite>();
		tipDown = transform.Find("tipDown").GetComponent<UISprite>();
	    tipcheckpointDown = transform.Find("tipcheckpointDown").GetComponent<WorldWarMenuTip2>();
        resTxt = transform.Find("topTip/resTxt").GetComponent<UILabel>();
        lineSp = transform.Find("topTip/lineSp").GetComponent<UISprite>();
        perTxt = transform.Find("topTip/perTxt").GetComponent<UILabel>();
        nameTxt = transform.Find("topTip/nameTxt").GetComponent<UILabel>();
        posTxt = transform.Find("topTip/posTxt").GetComponent<UILabel>();

        protectTxt = transform.Find("tipDown/protectTxt").GetComponent<UILabel>();
        infoGrid = transform.Find("tipDown/Grid");

		lineBar = lineSp.GetComponent<UIProgressBar>();

        // All eleven buttons share one handler, which tells them apart by comparing the GameObject
        // reference.
        UIEventListener.Get(signBtn).onClick = onMouseClick;
        UIEventListener.Get(posBtn).onClick = onMouseClick;
        UIEventListener.Get(cancelBtn).onClick = onMouseClick;
        UIEventListener.Get(buildBtn).onClick = onMouseClick;
        UIEventListener.Get(atkBtn).onClick = onMouseClick;
        UIEventListener.Get(holdBtn).onClick = onMouseClick;
        UIEventListener.Get(cityBtn).onClick = onMouseClick;
        UIEventListener.Get(farmBtn).onClick = onMouseClick;
        UIEventListener.Get(fBtn).onClick = onMouseClick;
        UIEventListener.Get(moveBtn).onClick = onMouseClick;
        UIEventListener.Get(emailBtn).onClick = onMouseClick;


        // Only mBtn1 to mBtn6 are recorded; cityBtn, farmBtn, moveBtn and fBtn are not part of the
        // restore in showType.
        oldPos = new Vector3[6];
		oldPos[0] = signBtn.transform.localPosition;
		oldPos[1] = posBtn.transform.localPosition;
		oldPos[2] = cancelBtn.transform.localPosition;
		oldPos[3] = buildBtn.transform.localPosition;
		oldPos[4] = atkBtn.transform.localPosition;
		oldPos[5] = holdBtn.transform.localPosition;

		// The loop maps children ring1 to ring7 onto indices 0 to 6.
		itemList = new Transform[7];
		for (int i = 1; i <= 7; i++)
		{
			itemList[i-1] = transform.Find("tipDown/Grid/ring" + i);
		}

      
       
    }

    /// <summary>
    /// The menu and the map's war info are hidden before dispatch, so every button also closes the
    /// menu.
    /// </summary>
    private void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        hideMenu();
        map.hideWarInfo();
        if (go == signBtn)
        {
            // The key has the same "x|y" form that showType builds, e.g. tile (12,34) gives
            // "12|34"; op is 2 when that key is already marked and 1 when it is not.
            string key = tileInfo.x + "|" + tileInfo.y;
            JsonData msg = new JsonData();
            msg["x"] = showPos.x;
            msg["y"] = showPos.y;
            msg["op"] = Data.worldWar.markList.ContainsKey(key) ? 2 : 1;
            Socket.Send(CMD.WorldWar_mark, msg);
        }
        else if (go == posBtn)
        {
            // Builds a chat link string from showPos and a localized text, then hands it to the
            // chat panel opened over upPanel.
            string tip = "[url=" + showPos.x + "," + showPos.y + Manager.Language.GetString("WorldWarMapMenu.str") + showPos.x + "," + showPos.y + "[/u]) [/url]";
            main.showWow3ChatPanel(upPanel, tip);
        }
        else if (go == cancelBtn)
        {
            // cType is 2 only when showType set the label to BtnCancel because tileInfo.giveup was
            // nonzero; otherwise it is 1.
            int cType = btnTxt3.text == Manager.Language.GetString(("BtnCancel")) ? 2 : 1;
            // Types 4 to 7 with cType 1 ask for confirmation first; every other case sends the
            // same giveup message at once.
            if (tileInfo.type == 4 || tileInfo.type == 5 || tileInfo.type == 6 || tileInfo.type == 7)
            {
                if (cType == 1)
                {
                    // The callback reads the showPos field when it runs, so if the menu is shown
                    // for another tile before confirming, that tile's coordinates are sent.
                    Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), Manager.Language.GetString("WorldWarMapMenu.Dialog1") + tileInfo.x + "," + tileInfo.y + Manager.Language.GetString("WorldWarMapMenu.Dialog2"), (confirm) =>
                    {
                        if (confirm)
                        {
                            JsonData msg = new JsonData();
                            msg["x"] = showPos.x;
                            msg["y"] = showPos.y;
                            msg["type"] = cType;
                            Socket.Send(CMD.WorldWar_giveup, msg);
                        }
                    }, 0, null);
                }
                else
                {
                    JsonData msg = new JsonData();
                    msg["x"] = showPos.x;
                    msg["y"] = showPos.y;
                    msg["type"] = cType;
                    Socket.Send(CMD.WorldWar_giveup, msg);
                }
            }
            else
            {
                JsonData msg = new JsonData();
                msg["x"] = showPos.x;
                msg["y"] = showPos.y;
                msg["type"] = cType;
                Socket.Send(CMD.WorldWar_giveup, msg);
            }
        }
        else if (go == buildBtn)
        {
            fortressPanel.show(tileInfo,true,resInfo);

        }
        else if (go == atkBtn)
        {
            // The starting value comes from the label, then the tile type overrides it. For
            // example, type 5 with an empty alliance_id gives 2, and type 8 with an owner gives
            // 12.
            int atkType = btnTxt5.text == Manager.Language.GetString("Wow3BattleEnsurePanel.Label9Txt.5") ? 5 : 1;
            bool ismine= tileInfo.uid == Data.role.uid;
            //判断是联盟建筑
            if (tileInfo.type == 4 || tileInfo.type == 5 || tileInfo.type == 6)
            {
                atkType = String.IsNullOrEmpty(tileInfo.alliance_id) ? 2 : 12;
            }
            //判断是据点隘口
            else if (tileInfo.type == 8)
            {
                atkType = String.IsNullOrEmpty(tileInfo.uid) ? 2 : 12;
            }
            //判断是资源
            else
            {
                if (!ismine)
                {
                    // For other types, a tile not owned by the player gets 12 only for types 2 and
                    // 7; an own type 2 tile keeps 5 from the Self_Res label.
                    if (tileInfo.type == 2 || tileInfo.type == 7)
                    {
                        atkType = 12;
                    }
                }
            }
            main.showWow3BattlePanel(tileInfo, resInfo, atkType);
        }

        else if (go == holdBtn)
        {
            // The hold, farm and move buttons all open the battle panel and differ only in the
            // fixed type passed: 16, 6 and 10.
            main.showWow3BattlePanel(tileInfo, resInfo,16);
        }
        else if (cityBtn == go)
        {
            main.showWow3MainPanel();
        }
	    else if (farmBtn == go)
	    {
	        main.showWow3BattlePanel(tileInfo, resInfo,6);
	    }
        else if (fBtn == go)
        {
            // Requests fortress details from the server by fortress_id; the result is handled
            // outside this class.
            JsonData msg = new JsonData();
            msg["id"] = tileInfo.fortress_id;
            Socket.Send(CMD.WorldWar_fortressInfo,msg);
        }
        else if (moveBtn == go)
        {
            main.showWow3BattlePanel(tileInfo, resInfo, 10);
        }else if (emailBtn == go)
        {
            // Opens the information panel for the tile owner's uid with argument 1.
            main.showWow3InformationPanel(tileInfo.uid,1);
        }

    }

	public void OnEnable()
	{
	    
	}
	public void OnDisable()
	{
	}

	#endregion






	#region  逻辑==================================================================

	/// <summary>
	/// Only deactivates the object; tileInfo and the other fields keep the last tile until the next
	/// showMenu.
	/// </summary>
	public void hideMenu()
	{
		gameObject.SetActive(false);
	}

    /// <summary>
    /// resType picks the building info from the cache and can force the Block menu for tiles that
    /// are not cities.
    /// </summary>
    public void showMenu(WorldWarData.Pos pos, WorldWarData.TileInfo info, int resType)
	{
		showPos = pos;

		//格窗出现效果
        gameObject.SetActive(true);
        
		// Tapping the same tile again keeps the current scale; a new tile, or the first show, pops
		// in from zero to full size in 0.1 seconds.
		if (tileInfo == null
			|| tileInfo.x != info.x
			|| tileInfo.y != info.y)
		{
            //用来区分是否重复显示
			transform.localScale = Vector3.zero;
            transform.DOScale(1, 0.1f);
		}

        tileInfo = info;
        resInfo = Cache.WowPersonalBuildingInfoList[resType];
        cityInfo = Cache.WowCityMapList[info.city];

		//看看该出哪种菜单
		menuType sType = menuType.None_Res;
		// An empty uid is never mine, and ally status needs a non-empty alliance_id that equals
		// the player's, so an unowned type 1 tile with no alliance becomes Enemy_City.
		bool isMine = info.uid == Data.role.uid;
		bool isNone = string.IsNullOrEmpty(info.uid);
		bool isAlly = !string.IsNullOrEmpty(info.alliance_id) && info.alliance_id == Data.role.alliance_id;
        emailBtn.SetActive(!isMine & !isNone);

		// Ownership is tested before alliance, so a player's own tile in their own alliance gets a
		// Self type; any type not listed here keeps the None_Res default.
		if (info.type == 2)    //资源
		{
			if (isNone)
				sType = menuType.None_Res;
			else if (isMine)
				sType = menuType.Self_Res;
			else if (isAlly)
				sType = menuType.Ally_Res;
			else
				sType = menuType.Enemy_Res;	
		}
		else if (info.type == 1)   //据点
		{
            if (isMine)
                sType = menuType.Self_City;
            else if (isAlly)
                sType = menuType.Ally_City;
            else
                sType = menuType.Enemy_City;
		}
		else if (info.type == 4 || info.type == 5 || info.type == 6)
		{   //联盟建筑
            if (isMine)
			sType = menuType.Self_Building;
            else if(isAlly)
			sType = menuType.Ally_Building;
            else
		    sType = menuType.Enemy_Building;
		}
		else if (info.type == 3 || info.type == 8)//城市外围建筑
		{
            if (isMine)
			sType = menuType.Self_City_Out;
		    else if (isAlly)
		    sType = menuType.Ally_City_Out;
            else
		    sType = menuType.Enemy_City_Out;
		}
        else if(info.type == 7)//要塞
        {
            if (isMine)
                sType = menuType.Self_Fortress;
            else if (isAlly)
                sType = menuType.Ally_Fortress;
            else
                sType = menuType.Enemy_Fortress;
        }


        // Only the six city types are exempt; for example, an owned type 2 tile shown with resType
        // 10 or 51 becomes Block.
        if (sType != menuType.Self_City_Out && 
            sType != menuType.Ally_City_Out && 
            sType != menuType.Enemy_City_Out &&
            sType != menuType.Self_City &&
            sType != menuType.Ally_City &&
            sType != menuType.Enemy_City)
        {
            if (resType == 10 || resType == 51)
            {
                sType = WorldWarMapMenu.menuType.Block;
            }
        }

		showType(sType);
	}

	/// <summary>
	/// 以不用类型显示菜单
	/// </summary>
	/// <param name="sType"></param>
	void showType(menuType sType)
	{
		// Undoes the slot moves made by the previous show before this tile's branch runs.
		signBtn.transform.localPosition = oldPos[0];
		posBtn.transform.localPosition = oldPos[1];
		cancelBtn.transform.localPosition = oldPos[2];
		buildBtn.transform.localPosition = oldPos[3];
		atkBtn.transform.localPosition = oldPos[4];
		holdBtn.transform.localPosition = oldPos[5];
		// These three start hidden on every show; only the Self_Res and Self_Fortress branches
		// turn any of them back on.
		farmBtn.SetActive(false);
		moveBtn.SetActive(false);
        fBtn.SetActive(false);
        // The last tile's countdown stops and its text hides; the branch below starts this tile's own.
        CancelInvoke("showProtectTxt");
        CancelInvoke("showRecureTxt");
        protectTxt.gameObject.SetActive(false);

	    tipcheckpointDown.gameObject.SetActive(false);

        // Labels go back to their defaults each time, and the branches below override btnTxt3 and
        // btnTxt5 where needed.
        string key = tileInfo.x + "|" + tileInfo.y;
        btnTxt1.text = Data.worldWar.markList.ContainsKey(key) ? Manager.Language.GetString(("BtnCancel")) : Manager.Language.GetString("WorldWarPanel.posDetailTxt");
        btnTxt5.text = Manager.Language.GetString("Wow3BattleEnsurePanel.Label9Txt.1");
	    btnTxt3.text = Manager.Language.GetString("WorldWarMapMenu.btnTxt3");
        posTxt.text = "(" + showPos.x + "," + showPos.y + ")";
       
		//名字
		if (resInfo != null)
		{
			//资源显示名字
			if (sType == menuType.Ally_Building || sType == menuType.Self_Building || sType == menuType.Enemy_Building)
			{
				// Name lines are chosen in this order: alliance buildings, cities, type 8, type 3,
				// fortresses, then the resource name with its level in yellow markup.
				wow_alliance_building_info info = Cache.WowAllianceBuildingInfoList[tileInfo.id];
                resTxt.text = info.name + (" [ffff00]Lv" + info.level + "[-]");
			}
			else if (sType == menuType.Self_City || sType == menuType.Enemy_City || sType == menuType.Ally_City)
			{
			    resTxt.text = tileInfo.role_name;
			}
		    else if (tileInfo.type == 8)
		    {
		        //城墙隘口
		        wow_alliance_building_info info = Cache.WowAllianceBuildingInfoList[tileInfo.id];
		        resTxt.text = info.name + Manager.Language.GetString("WorldWarMapMenu.resTxt1");
		    }
		    else if (tileInfo.type == 3)
		    {
		        resTxt.text = tileInfo.role_name + Manager.Language.GetString("WorldWarMapMenu.resTxt1");
		    }
		    else if (sType == menuType.Enemy_Fortress || sType == menuType.Ally_Fortress || sType == menuType.Self_Fortress)
		    {
                //要塞
		        resTxt.text = tileInfo.name;
		    }
            else
			{
                resTxt.text = resInfo.name + (" [ffff00]Lv" + resInfo.level + "[-]");
			}
            
            // All seven info rows are hidden first and then filled in order from index 0. rowCount
            // counts the rows used.
            foreach (Transform info in itemList)
			{
                info.gameObject.SetActive(false);
			}
          
			int rowCount = 0;

			// Owner name takes the first free row and alliance name the next, so a tile with
			// neither starts its type-specific rows at index 0.
			if (!String.IsNullOrEmpty(tileInfo.role_name))
			{
				itemList[rowCount].GetComponent<WorldWarMenuItem>().showRoleName(tileInfo.role_name);
				rowCount++;
			}

			if (!String.IsNullOrEmpty(tileInfo.alliance))
			{
				itemList[rowCount].GetComponent<WorldWarMenuItem>().showAlliance(tileInfo.alliance);
				rowCount++;
			}
            
            
            // Type 8 gets one row per parsed wall_reward item plus a level row; with a name, an
            // alliance and two rewards, rowCount ends at 5.
            if (tileInfo.type == 8)//城墙，隘口
            {
                wow_alliance_building_info alB = Cache.WowAllianceBuildingInfoList[tileInfo.id];
		        List<ItemInfo> ls = ResInfo.str2itemList(alB.wall_reward);
		        for (int i = 0; i < ls.Count; i++)
		        {
			        itemList[rowCount].GetComponent<WorldWarMenuItem>().showRes(ls[i]);
			        rowCount++;
		        }
                itemList[rowCount].GetComponent<WorldWarMenuItem>().showLevel(alB.wall_team_level);
                rowCount++;
            }
		    else  if (sType != menuType.Self_City_Out && 
                    sType != menuType.Ally_City_Out &&
			        sType != menuType.Enemy_City_Out && 
                    sType != menuType.Self_City &&
                    sType != menuType.Enemy_City &&
                    sType != menuType.Ally_City && 
                    sType != menuType.Enemy_Fortress &&
                    sType != menuType.Ally_Fortress &&
                    sType != menuType.Self_Fortress)
			{
				// 产量类
				List<ItemInfo> list = ResInfo.str2itemList(resInfo.output_h);
				// Non-city, non-fortress tiles get one row per item parsed from resInfo.output_h,
				// then a level row; name, alliance and three items make six rows.
				for (int i = 0; i < list.Count; i++)
				{
					itemList[rowCount].GetComponent<WorldWarMenuItem>().showRes(list[i]);
					rowCount++;
				}

				//等级提示
			    itemList[rowCount].GetComponent<WorldWarMenuItem>().showLevel(resInfo.level);
				
				rowCount++;
			}

			//"资源"的边框大小和个数有关
            tipDown.height = 45 * rowCount;
            // Hidden when no rows were used; three rows give a height of 135.
            tipDown.gameObject.SetActive(rowCount > 0);
		    infoGrid.localPosition = new Vector3(-72, -26);
            tipDown.height = 45 * rowCount;
            // A nonzero protect or revive_expire adds a 45-high row at the top and moves the grid
            // down from -26 to -71 for the text; three rows then give 180.
            if (tileInfo.protect != 0 || tileInfo.revive_expire!= 0)
			{
                infoGrid.localPosition = new Vector3(-72,-71);
                tipDown.height = 45 * (rowCount + 1);
                
			    // Protection takes priority over revive. Only one countdown runs at a time: both
			    // are cancelled above on every show, so repeated shows never stack timers.
			    if(tileInfo.protect != 0)
			    {
                    CancelInvoke("showProtectTxt");
                    protectTxt.gameObject.SetActive(!(tileInfo.protect == 0));
			        // Called once right away so the text appears without waiting the first second
			        // of the repeat.
			        showProtectTxt();
                    InvokeRepeating("showProtectTxt", 1, 1); 
			    }
                else
			    {
                    CancelInvoke("showRecureTxt");
                    protectTxt.gameObject.SetActive(!(tileInfo.revive_expire == 0));
			        showRecureTxt();
                    InvokeRepeating("showRecureTxt", 1, 1); 
			    }
			}
		}
		else
		{
            tipDown.gameObject.SetActive(false);
		}


            // Alliance buildings replace the row box with the checkpoint tip, even after rows were
            // built above.
            if (sType == menuType.Self_Building || sType == menuType.Ally_Building || sType == menuType.Enemy_Building)
            {
                tipDown.gameObject.SetActive(false);
                if (sType == menuType.Self_Building || sType == menuType.Ally_Building ||
                    sType == menuType.Enemy_Building)
                {
                    tipcheckpointDown.gameObject.SetActive(true);
                    showFortressTip();
                }
            }
            
       

	    


		// Block appends a localized suffix to the name and hides the main buttons and the row box.
		if (sType ==  menuType.Block)//展现菜单
		{
			resTxt.text = resTxt.text + Manager.Language.GetString("WorldWarMapMenu.resTxt2");
			hideResMenu();
			
		}
		//显示资源和建筑基本菜单
		else if (sType ==  menuType.Self_City || sType ==  menuType.Self_Building)//我的城内或者我的联盟建筑
		{
			//标记
			signBtn.SetActive(true);
			//发送坐标
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			//城市
			cityBtn.SetActive(true);
			atkBtn.SetActive(false);
			//守护
			holdBtn.SetActive(true);
			// atkBtn is hidden here, so holdBtn takes its slot; the oldPos restore moves it back
			// on the next show.
			holdBtn.transform.localPosition = atkBtn.transform.localPosition;
		}
		else if (sType ==  menuType.Self_Res)//我的资源
		{		
			//标记
			signBtn.SetActive(true);
			//发送坐标
			posBtn.SetActive(true);
			//召回
			cancelBtn.SetActive(true);
            //判断建筑基地建筑
		    WorldWarData.PosInfo buildinfo = map.getFloorTran(tileInfo.x, tileInfo.y).posInfo;
            // The build button is hidden only when the first "-" field of the floor's showCD is
            // exactly "2"; a null posInfo or empty showCD shows it.
            if (buildinfo != null && !String.IsNullOrEmpty(buildinfo.showCD))
            {
                string[] info = StringUtil.Split(buildinfo.showCD,"-");
                buildBtn.SetActive(info[0] != "2");
            }
            else
            {
                buildBtn.SetActive(true);
            }
            //城市
			cityBtn.SetActive(false);
			//攻击
            atkBtn.SetActive(true);
			//驻防
			holdBtn.SetActive(true);
            //种植
			farmBtn.SetActive(tileInfo.grow == 0);

		    // A nonzero giveup switches the label to BtnCancel, which onMouseClick then reads as
		    // giveup type 2.
		    if (tileInfo.giveup !=0)
		    {
                btnTxt3.text = Manager.Language.GetString("BtnCancel");
		    }
		    // onMouseClick maps this label text to attack type 5.
		    btnTxt5.text =   Manager.Language.GetString("Wow3BattleEnsurePanel.Label9Txt.5");

		}
		else if (sType ==  menuType.None_Res)//还没有占领的资源
		{
			//标记
			signBtn.SetActive(true);
			//发送坐标
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			//攻击
			atkBtn.SetActive(true);
			holdBtn.SetActive(false);
		}
        else if (sType == menuType.None_Checkpoint)//还没有占领的隘口
        {
            //标记
            signBtn.SetActive(true);
            //发送坐标
            posBtn.SetActive(true);
            cancelBtn.SetActive(false);
            buildBtn.SetActive(false);
            cityBtn.SetActive(false);
            //攻击
            atkBtn.SetActive(true);
            holdBtn.SetActive(false);
        }
		else if (sType ==  menuType.Enemy_City || sType ==  menuType.Enemy_Fortress || sType == menuType.Enemy_Building)//敌人的城内
		{
			//标记
			signBtn.SetActive(true);
			//发送坐标
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			//攻击
			atkBtn.SetActive(true);
			holdBtn.SetActive(false);

		}
		else if (sType ==  menuType.Enemy_Res)//攻打部队明确是资源类型
		{
			//标记
			signBtn.SetActive(true);
			//发送坐标
			posBtn.SetActive(true);
			//召回
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			//攻击
			atkBtn.SetActive(true);
			holdBtn.SetActive(false);
		}

        else if (sType == menuType.Ally_Fortress || sType == menuType.Ally_Building)
        {
            //标记
            signBtn.SetActive(true);
            //发送坐标
            posBtn.SetActive(true);
            cancelBtn.SetActive(false);
            buildBtn.SetActive(false);
            cityBtn.SetActive(false);
            atkBtn.SetActive(false);

            //守护
            holdBtn.SetActive(true);
            holdBtn.transform.localPosition = atkBtn.transform.localPosition;
        }
        else if (sType == menuType.Ally_Res )//盟军的资源
		{
			//标记
			signBtn.SetActive(true);
			//发送坐标
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			atkBtn.SetActive(false);

            //守护
            holdBtn.SetActive(true);
            holdBtn.transform.localPosition = atkBtn.transform.localPosition;
		}
		else if (sType ==  menuType.Ally_City)//联盟城内
		{

			//标记
			signBtn.SetActive(true);
			//发送坐标
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
            //不可攻击
		    atkBtn.SetActive(false);
            //守护
		    holdBtn.SetActive(true);
		    holdBtn.transform.localPosition = atkBtn.transform.localPosition;
		}
        else if (sType == menuType.Hold_Checkpoint)//占领的隘口
        {
            //标记
            signBtn.SetActive(true);
            //发送坐标
            posBtn.SetActive(true);
            cancelBtn.SetActive(false);
            buildBtn.SetActive(false);
            cityBtn.SetActive(false);
            atkBtn.SetActive(true);
            holdBtn.SetActive(false);
            

        }
        else if (sType == menuType.Self_City_Out)//自己的城外
        {

            //标记
            signBtn.SetActive(true);
            //发送坐标
            posBtn.SetActive(true);
            //召回
            if (Data.worldWar.mainCityPos.x - 1 <= tileInfo.x && tileInfo.x <= Data.worldWar.mainCityPos.x + 1 &&
                Data.worldWar.mainCityPos.y - 1 <= tileInfo.y && tileInfo.y <= Data.worldWar.mainCityPos.y + 1)
            {
                // Cancel is hidden inside the 3x3 block around mainCityPos. With the main city at
                // (50,50), tile (51,49) hides it and (52,50) shows it.
                cancelBtn.SetActive(false);
            }
            else
            {
                cancelBtn.SetActive(true);
            }
            if (tileInfo.giveup != 0)
            {
                btnTxt3.text = Manager.Language.GetString("BtnCancel");
            }
            //不能重建
			buildBtn.SetActive(false);
			//城市
			cityBtn.SetActive(true);
			//不可攻击
			atkBtn.SetActive(false);
			//守护
			holdBtn.SetActive(true);
			holdBtn.transform.localPosition = atkBtn.transform.localPosition;

        }
		else if (sType ==  menuType.Enemy_City_Out)//敌军城外
		{
			//标记
			signBtn.SetActive(true);
			//发送坐标
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			//攻击
			atkBtn.SetActive(true);
			holdBtn.SetActive(false);
		}
		else if (sType ==  menuType.Ally_City_Out)//我盟军的城外
		{
			//标记
			signBtn.SetActive(true);
			//发送坐标
			posBtn.SetActive(true);
			cancelBtn.SetActive(false);
			buildBtn.SetActive(false);
			cityBtn.SetActive(false);
			atkBtn.SetActive(false);

            //守护
            holdBtn.SetActive(true);
            holdBtn.transform.localPosition = atkBtn.transform.localPosition;
		}
		else if (sType ==  menuType.Self_Fortress)//要塞
		{
            //标记
            signBtn.SetActive(true);
            //发送坐标
            posBtn.SetActive(true);

            //召回
            cancelBtn.SetActive(true);
            //建造
            buildBtn.SetActive(false);
            //城市
            cityBtn.SetActive(false);
            //攻击
            atkBtn.SetActive(false);
            //守护
            holdBtn.SetActive(true);
            //更多
            moveBtn.SetActive(true);
            fBtn.SetActive(true);
            // moveBtn takes the hidden atkBtn's slot; fBtn is shown only in this branch.
            moveBtn.transform.localPosition = atkBtn.transform.localPosition;
            if (tileInfo.giveup != 0)
            {
                btnTxt3.text = Manager.Language.GetString("BtnCancel");
            }
		}
    

		//显示城市防御和耐久
        perTxt.text = tileInfo.durable + "/" + tileInfo.durable_max;
        // Float division: 300 of 1200 gives 0.25, and a durable_max of 0 yields NaN or infinity
        // instead of throwing.
        lineBar.value = (float)tileInfo.durable / (float)tileInfo.durable_max;
		//显示玩家姓名提示
		if (cityInfo != null)
		{
			// Falls back to a localized default when the city lookup gave null.
			nameTxt.text = cityInfo.name;
		}
		else
		{
			nameTxt.text = Manager.Language.GetString("WorldWarMapMenu.nameTxt");
		}
	}

	/// <summary>
	/// 隐藏资源菜单
	/// </summary>
	void hideResMenu()
	{
		 // Leaves emailBtn as showMenu set it; farmBtn, moveBtn and fBtn were already hidden at
		 // the start of showType.
		 signBtn.SetActive(false);
		 posBtn.SetActive(false);
		 cancelBtn.SetActive(false);
		 buildBtn.SetActive(false);
		 cityBtn.SetActive(false);
		 atkBtn.SetActive(false);
		 holdBtn.SetActive(false);
		 tipDown.gameObject.SetActive(false);
	}

    void showFortressTip()
    {
        // Fills the checkpoint tip from the current tileInfo before showing it.
        tipcheckpointDown.show(tileInfo);
        tipcheckpointDown.gameObject.SetActive(true);
    }


    void showProtectTxt()
    {
        // Recomputed each second from the stored protect value and the role's local_time; e.g.
        // protect 1000 and local_time 990 show 10 formatted by timeFormat.
        int times = tileInfo.protect - Data.role.local_time;
        if (times >= 0)
        {
            protectTxt.text = String.Format(Manager.Language.GetString("WorldWarMapMenu.protectTxt1"),StringUtil.timeFormat(times));
        }
        else
        {
            // Once time is up, the timer stops and the extra row from showType is undone: height
            // shrinks by 45, the grid returns to -26 and the text hides.
            CancelInvoke("showProtectTxt");
            tipDown.height -= 45;
            infoGrid.localPosition = new Vector3(-72,-26);
            protectTxt.gameObject.SetActive(false);
        }
    }

    void showRecureTxt()
    {
        // Same countdown as showProtectTxt, driven by revive_expire and a different localized
        // format.
        int times = tileInfo.revive_expire - Data.role.local_time;
        if (times >= 0)
        {
            protectTxt.text = String.Format(Manager.Language.GetString("WorldWarMapMenu.protectTxt2"), StringUtil.timeFormat(times));
        }
        else
        {
            // Undoes the same extra row as showProtectTxt, so only one of the two countdowns may
            // be running when it fires.
            CancelInvoke("showRecureTxt");
            tipDown.height -= 45;
            infoGrid.localPosition = new Vector3(-72, -26);
            protectTxt.gameObject.SetActive(false);
        }
    }

	#endregion
}
