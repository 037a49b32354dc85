/*
 * Shows a festival gift screen with four reward tiers, indexed 0 to 3, each listing its items with
 * a claim button, a recharge button and a claimed label. show() draws every tier from
 * Data.activity.actFestival.gift and the bag counts. Clicking a claim button sends
 * ActFestival_giftres with the tier index and changes nothing locally. The reply, handled while
 * the panel is enabled, adds that index to doneList and redraws only that tier. The close button
 * hides this panel and hands control back to the owning ActFestivalPanel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class ActFestivalGiftPanel : BaseMonoBehaviour
{
	private UILabel titleTxt;
	private GameObject closeBtn;
	private UILabel prayTxt;
	private UILabel exchangeTxt;
	/// <summary>
	/// Each tier N (1 to 4 here, N-1 as the type index) has a grid of ItemBox children, a claim
	/// button, a recharge button with its label, a claimed label and a claim-button label.
	/// </summary>
	private Transform Grid1;
	private List<ItemBox> boxList1;
	private GameObject getBtn1;
	private GameObject rechargeBtn1;
	private UILabel rechargeBtTxt1;
	private UILabel getedTxt1;
	private UILabel getBtTxt1;
	private Transform Grid2;
	private List<ItemBox> boxList2;
	private GameObject getBtn2;
	private GameObject rechargeBtn2;
	private UILabel rechargeBtTxt2;
	private UILabel getedTxt2;
	private UILabel getBtTxt2;
	private Transform Grid3;
	private List<ItemBox> boxList3;
	private GameObject getBtn3;
	private GameObject rechargeBtn3;
	private UILabel rechargeBtTxt3;
	private UILabel getedTxt3;
	private UILabel getBtTxt3;
	private Transform Grid4;
	private List<ItemBox> boxList4;
	private GameObject getBtn4;
	private GameObject rechargeBtn4;
	private UILabel rechargeBtTxt4;
	private UILabel getedTxt4;
	private UILabel getBtTxt4;

	private UILabel qipaoTxt;

	/// <summary>
	/// Assigned from outside. The close button calls its show(), which hides every sub-panel and
	/// brings back the main view, so it must be set before close is clicked.
	/// </summary>
	public ActFestivalPanel festivalPanel;

	void Awake() {
		InitPanel();
	}

	/// <summary>
	/// Every path passed to transform.Find must exist under this object. A missing child returns
	/// null, and the following GetComponent or .gameObject call then throws inside Awake.
	/// </summary>
	void InitPanel() {
		titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();
		closeBtn = transform.Find("closeBtn").gameObject;
		prayTxt = transform.Find("prayTxt").GetComponent<UILabel>();
		exchangeTxt = transform.Find("exchangeTxt").GetComponent<UILabel>();
		Grid1 = transform.Find("item1/Grid1");
		getBtn1 = transform.Find("item1/getBtn1").gameObject;
		rechargeBtn1 = transform.Find("item1/rechargeBtn1").gameObject;
		rechargeBtTxt1 = transform.Find("item1/rechargeBtn1/rechargeBtTxt1").GetComponent<UILabel>();
		getedTxt1 = transform.Find("item1/getedTxt1").GetComponent<UILabel>();
		getBtTxt1 = transform.Find("item1/getBtn1/getBtTxt1").GetComponent<UILabel>();
		Grid2 = transform.Find("item2/Grid2");
		getBtn2 = transform.Find("item2/getBtn2").gameObject;
		rechargeBtn2 = transform.Find("item2/rechargeBtn2").gameObject;
		rechargeBtTxt2 = transform.Find("item2/rechargeBtn2/rechargeBtTxt2").GetComponent<UILabel>();
		getedTxt2 = transform.Find("item2/getedTxt2").GetComponent<UILabel>();
		getBtTxt2 = transform.Find("item2/getBtn2/getBtTxt2").GetComponent<UILabel>();
		Grid3 = transform.Find("item3/Grid3");
		getBtn3 = transform.Find("item3/getBtn3").gameObject;
		rechargeBtn3 = transform.Find("item3/rechargeBtn3").gameObject;
		rechargeBtTxt3 = transform.Find("item3/rechargeBtn3/rechargeBtTxt3").GetComponent<UILabel>();
		getedTxt3 = transform.Find("item3/getedTxt3").GetComponent<UILabel>();
		getBtTxt3 = transform.Find("item3/getBtn3/getBtTxt3").GetComponent<UILabel>();
		Grid4 = transform.Find("item4/Grid4");
		getBtn4 = transform.Find("item4/getBtn4").gameObject;
		rechargeBtn4 = transform.Find("item4/rechargeBtn4").gameObject;
		rechargeBtTxt4 = transform.Find("item4/rechargeBtn4/rechargeBtTxt4").GetComponent<UILabel>();
		getedTxt4 = transform.Find("item4/getedTxt4").GetComponent<UILabel>();
		getBtTxt4 = transform.Find("item4/getBtn4/getBtTxt4").GetComponent<UILabel>();
		qipaoTxt = transform.Find("qipaoTxt").GetComponent<UILabel>();
		getBtTxt1.text = Manager.Language.GetString("BtnGet");
		getBtTxt2.text = Manager.Language.GetString("BtnGet");
		getBtTxt3.text = Manager.Language.GetString("BtnGet");
		getBtTxt4.text = Manager.Language.GetString("BtnGet");
		// Tiers 1 and 2 share one recharge text key, while tiers 3 and 4 use their own keys.
		rechargeBtTxt1.text = Manager.Language.GetString("ActFestivalGiftPanel.rechargeBtTxt1");
		rechargeBtTxt2.text = Manager.Language.GetString("ActFestivalGiftPanel.rechargeBtTxt1");
		rechargeBtTxt3.text = Manager.Language.GetString("ActFestivalGiftPanel.rechargeBtTxt2");
		rechargeBtTxt4.text = Manager.Language.GetString("ActFestivalGiftPanel.rechargeBtTxt3");
		getedTxt1.text = Manager.Language.GetString("BtnGeted");
		getedTxt2.text = Manager.Language.GetString("BtnGeted");
		getedTxt3.text = Manager.Language.GetString("BtnGeted");
		getedTxt4.text = Manager.Language.GetString("BtnGeted");
		qipaoTxt.text = Manager.Language.GetString("ActFestivalGiftPanel.qipaoTxt");
		// Children are found by name as ItemBox1..ItemBoxN, where N is the grid's child count.
		// Every child must follow that naming or Find returns null and GetComponent throws.
		boxList1 = new List<ItemBox>();
		for (int i = 0; i < Grid1.childCount; i++) {
			ItemBox box = Grid1.Find(string.Format("ItemBox{0}",(i + 1))).GetComponent<ItemBox>();
			boxList1.Add(box);
		}
		boxList2 = new List<ItemBox>();
		for (int i = 0; i < Grid2.childCount; i++) {
			ItemBox box = Grid2.Find(string.Format("ItemBox{0}",(i + 1))).GetComponent<ItemBox>();
			boxList2.Add(box);
		}
		boxList3 = new List<ItemBox>();
		for (int i = 0; i < Grid3.childCount; i++) {
			ItemBox box = Grid3.Find(string.Format("ItemBox{0}",(i + 1))).GetComponent<ItemBox>();
			boxList3.Add(box);
		}
		boxList4 = new List<ItemBox>();
		for (int i = 0; i < Grid4.childCount; i++) {
			ItemBox box = Grid4.Find(string.Format("ItemBox{0}",(i + 1))).GetComponent<ItemBox>();
			boxList4.Add(box);
		}
		// All nine buttons share one handler, which tells them apart by comparing the clicked
		// object.
		UIEventListener.Get(closeBtn).onClick = onMouseClick;
		UIEventListener.Get(getBtn1).onClick = onMouseClick;
		UIEventListener.Get(getBtn2).onClick = onMouseClick;
		UIEventListener.Get(getBtn3).onClick = onMouseClick;
		UIEventListener.Get(getBtn4).onClick = onMouseClick;
		UIEventListener.Get(rechargeBtn1).onClick = onMouseClick;
		UIEventListener.Get(rechargeBtn2).onClick = onMouseClick;
		UIEventListener.Get(rechargeBtn3).onClick = onMouseClick;
		UIEventListener.Get(rechargeBtn4).onClick = onMouseClick;
	}

	/// <summary>
	/// Claim buttons 1 to 4 send type 0 to 3. The tier is only marked claimed when the server reply
	/// reaches onGiftRes, so a second click before the reply sends a second request.
	/// </summary>
	void onMouseClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			this.gameObject.SetActive(false);
			festivalPanel.show();
		} else if (go == getBtn1) {
			JsonData sendData = new JsonData();
			sendData["type"] = 0;
			Socket.Send(CMD.ActFestival_giftres, sendData);
		} else if (go == getBtn2) {
			JsonData sendData = new JsonData();
			sendData["type"] = 1;
			Socket.Send(CMD.ActFestival_giftres, sendData);
		} else if (go == getBtn3) {
			JsonData sendData = new JsonData();
			sendData["type"] = 2;
			Socket.Send(CMD.ActFestival_giftres, sendData);
		} else if (go == getBtn4) {
			JsonData sendData = new JsonData();
			sendData["type"] = 3;
			Socket.Send(CMD.ActFestival_giftres, sendData);
		} else if (go == rechargeBtn1 || go == rechargeBtn2 || go == rechargeBtn3 || go == rechargeBtn4) {
			main.hideActFestivalPanel();
			main.showRechargePanel();
		}
	}
	
	/// <summary>
	/// The reply callback exists only while this object is active. show() activates the object
	/// first, which runs OnEnable before the player can click a claim button.
	/// </summary>
	public void OnEnable() {
		if (Socket) {
			Socket.addCallBack(CMD.ActFestival_giftres, onGiftRes);
		}
	}
	
	public void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.ActFestival_giftres, onGiftRes);
		}
	}

	/// <summary>
	/// Example: a reply with data.type = 2 appends 2 to doneList, and showItem(2) then hides
	/// getBtn3 and shows getedTxt3. Other tiers are not redrawn, and the two counters are re-read
	/// from the bag.
	/// </summary>
	void onGiftRes(JsonData msg) {
		int type = (int)msg["data"]["type"];
		Data.activity.actFestival.gift.doneList.Add(type);
		showItem(type);
		prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
		exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
	}

	/// <summary>
	/// Redraws all four tiers and reads the pray_ticket and clover counts from the bag. Gift data
	/// must already be loaded, which ActFestivalPanel.onGift does before calling this.
	/// </summary>
	public void show() {
		this.gameObject.SetActive(true);
		showItem(0);
		showItem(1);
		showItem(2);
		showItem(3);
		prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
		exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
	}

	/// <summary>
	/// giftList[type] holds the tier's reward string, parsed by ResInfo.str2itemList. Type must be
	/// a valid index into giftList. A type outside 0 to 3 draws nothing.
	/// </summary>
	void showItem(int type) {
		string str = Data.activity.actFestival.gift.giftList[type];
		// All boxes are hidden first, then the first min(items, boxes) are filled. Example: 5
		// boxes and 3 items show boxes 1 to 3 and leave 4 and 5 hidden. With 7 items, only the
		// first 5 are shown.
		if (type == 0) {
			for (int i = 0; i < boxList1.Count; i++) {
				boxList1[i].gameObject.SetActive(false);
			}
			List<ItemInfo> items = ResInfo.str2itemList(str);
			for (int i = 0; i < items.Count; i++) {
				if (i < boxList1.Count) {
					boxList1[i].gameObject.SetActive(true);
					boxList1[i].show(items[i]);
				}
			}
			// Tier 0 needs no purchase: it is claimable until its index is in doneList, its
			// recharge button is never shown, and the claimed label is the inverse of the claim
			// button.
			getBtn1.SetActive(!Data.activity.actFestival.gift.doneList.Contains(type));
			rechargeBtn1.SetActive(false);
			getedTxt1.gameObject.SetActive(!getBtn1.activeSelf);
		} else if (type == 1) {
			for (int i = 0; i < boxList2.Count; i++) {
				boxList2[i].gameObject.SetActive(false);
			}
			List<ItemInfo> items = ResInfo.str2itemList(str);
			for (int i = 0; i < items.Count; i++) {
				if (i < boxList2.Count) {
					boxList2[i].gameObject.SetActive(true);
					boxList2[i].show(items[i]);
				}
			}
			// Tiers 1 to 3 need their index in cardList. Outside cardList, the recharge button
			// shows and the claim button hides. Inside cardList and not in doneList, the claim
			// button shows. The claimed label follows doneList alone.
			getBtn2.SetActive(!Data.activity.actFestival.gift.doneList.Contains(type) && Data.activity.actFestival.gift.cardList.Contains(type));
			rechargeBtn2.SetActive(!Data.activity.actFestival.gift.cardList.Contains(type));
			getedTxt2.gameObject.SetActive(Data.activity.actFestival.gift.doneList.Contains(type));
		} else if (type == 2) {
			for (int i = 0; i < boxList3.Count; i++) {
				boxList3[i].gameObject.SetActive(false);
			}
			List<ItemInfo> items = ResInfo.str2itemList(str);
			for (int i = 0; i < items.Count; i++) {
				if (i < boxList3.Count) {
					boxList3[i].gameObject.SetActive(true);
					boxList3[i].show(items[i]);
				}
			}
			getBtn3.SetActive(!Data.activity.actFestival.gift.doneList.Contains(type) && Data.activity.actFestival.gift.cardList.Contains(type));
			rechargeBtn3.SetActive(!Data.activity.actFestival.gift.cardList.Contains(type));
			getedTxt3.gameObject.SetActive(Data.activity.actFestival.gift.doneList.Contains(type));
		} else if (type == 3) {
			for (int i = 0; i < boxList4.Count; i++) {
				boxList4[i].gameObject.SetActive(false);
			}
			List<ItemInfo> items = ResInfo.str2itemList(str);
			for (int i = 0; i < items.Count; i++) {
				if (i < boxList4.Count) {
					boxList4[i].gameObject.SetActive(true);
					boxList4[i].show(items[i]);
				}
			}
			getBtn4.SetActive(!Data.activity.actFestival.gift.doneList.Contains(type) && Data.activity.actFestival.gift.cardList.Contains(type));
			rechargeBtn4.SetActive(!Data.activity.actFestival.gift.cardList.Contains(type));
			getedTxt4.gameObject.SetActive(Data.activity.actFestival.gift.doneList.Contains(type));
		}
	}
}
