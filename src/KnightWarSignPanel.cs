/*
 * Shows the knight war sign-up screen: one item per area and a live countdown to the end of
 * applications. Awake collects the area items and wires the close button, show fills them and
 * starts the timer, and a server apply reply closes the panel. The apply callback is registered
 * only while the panel is enabled. Closing or applying hands control back to knightWarPanel, which
 * shows its first panel or the land panel.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class KnightWarSignPanel: BaseMonoBehaviour {

	public GameObject closeBtn;
	public Transform items;
	List<KnightWarSignItem> itemList;

	public KnightWarPanel knightWarPanel;

	public UILabel timeTxt;
	UILabel defaultTxt;
	UILabel tipTxt;
	private void InitPanel()
	{
		defaultTxt=this.transform.Find("bg/Label1").GetComponent<UILabel>();
		tipTxt=this.transform.Find("tipTxt").GetComponent<UILabel>();
		defaultTxt.text=Manager.Language.GetString("KnightWarSignPanel.defaultTxt");
		tipTxt.text=Manager.Language.GetString("KnightWarSignPanel.tipTxt");
	
	
	
	}


	void Awake(){
		itemList=new List<KnightWarSignItem>();
		// Children must be named item1 to itemN, one per child, so the list order follows the
		// names and not the hierarchy order.
		for(int i=0;i<items.childCount;i++){
			KnightWarSignItem item=items.Find(string.Format("item{0}",i+1)).GetComponent<KnightWarSignItem>();
			itemList.Add(item);
		}
		UIEventListener.Get(closeBtn).onClick=onClick;
	}

	void onClick (GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go==closeBtn){
			gameObject.SetActive(false);
			knightWarPanel.showFirstPanel();
		}
	}

	void OnEnable(){
		if(Socket){
			Socket.addCallBack(CMD.KingWar_apply, OnApply);
		}
	}
	void OnDisable(){
		if(Socket){
			Socket.removeCallBack(CMD.KingWar_apply,OnApply);
		}
	}

	/// <summary>
	/// A server apply reply marks the player as applied and moves to the land view.
	/// </summary>
	void OnApply(JsonData msg){
		gameObject.SetActive(false);
		Data.kingwar.check=1;
		knightWarPanel.showLandPanel();
	}

	public void show(){
		gameObject.SetActive (true);
		// The area list must not be longer than itemList, since area i is drawn into item i.
		for(int i=0;i<Data.kingwar.area.areaInfoList.Count;i++){
			itemList[i].show(Data.kingwar.area.areaInfoList[i]);
		}
		// Cancelling first keeps repeated show calls from stacking extra timers, and the direct
		// call fills the label at once instead of after one second.
		CancelInvoke ("reduceTime");
		reduceTime ();
		InvokeRepeating ("reduceTime", 1, 1);
	}

	void reduceTime(){
		// Seconds left, e.g. end time 1000 and local time 940 give 60; once negative, a fixed text
		// is shown and the timer stops.
		int time = Data.kingwar.apply_end_time - Data.role.local_time;
		if (time >= 0) {
			timeTxt.text=StringUtil.timeFormat(time,true,true);

		} else {
		timeTxt.text=Manager.Language.GetString("KnightWarSignPanel.timeTxt");
			CancelInvoke("reduceTime");
		}

	}
}
