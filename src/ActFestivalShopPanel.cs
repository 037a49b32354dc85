/*
 * Lists the festival shop offers in a scroll view and updates a row after a successful exchange.
 * show() rebuilds every row from Data.activity.actFestival.shop.shopList. Exchange replies are
 * handled only while the panel is enabled. Close hides this panel and reopens the festival main
 * view.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ActFestivalShopPanel : BaseMonoBehaviour
{
	private GameObject closeBtn;
	public ActFestivalShopScrollView scrollView;
	private List<ActFestivalShopItem> itemList;
	private UILabel titleTxt;
	private UILabel exchangeTxt;
	private UILabel prayTxt;
	
	public ActFestivalPanel festivalPanel;
	
	void Awake() {
		closeBtn = transform.Find("closeBtn").gameObject;
		exchangeTxt = transform.Find("exchangeTxt").GetComponent<UILabel>();
		prayTxt = transform.Find("prayTxt").GetComponent<UILabel>();
		titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();
		titleTxt.text = Manager.Language.GetString("兑换礼物");
		UIEventListener.Get(closeBtn).onClick = onClick;
	}
	
	void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == closeBtn) {
			this.gameObject.SetActive(false);
			festivalPanel.show();
		}
	}
	
	/// <summary>
	/// If Socket tests false, the panel turns itself off rather than stay open without a reply
	/// handler.
	/// </summary>
	void OnEnable() {
		if (Socket) {
			Socket.addCallBack(CMD.ActFestival_exchange, onExchange);
		} else {
			this.gameObject.SetActive(false);
		}
	}
	
	void OnDisable() {
		if (Socket) {
			Socket.removeCallBack(CMD.ActFestival_exchange, onExchange);
		}
	}
	
	/// <summary>
	/// Finds the row whose offer id matches the reply, increments total and num, and redraws only
	/// that row. Example: num 4 of max 5 becomes 5, so the button disables. Both bag counters are
	/// re-read afterward.
	/// </summary>
	void onExchange(JsonData msg) {
		int shopId = (int)msg["data"]["id"];
		for (int i = 0; i < itemList.Count; i++) {
			ActivityData.ActFestivalShopDetail info = itemList[i]._info;
			if (info.id == shopId) {
				info.total++;
				info.num++;
				itemList[i].show(info);
				break;
			}
		}
		prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
		exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
	}
	
	/// <summary>
	/// Activating first runs OnEnable, which registers onExchange. itemList is then replaced and
	/// the scroll view cleared, so old rows are not kept. Reposition runs once, after every row is
	/// added.
	/// </summary>
	public void show() {
		this.gameObject.SetActive(true);
		itemList = new List<ActFestivalShopItem>();
		scrollView.removeItems();
		for (int i = 0; i < Data.activity.actFestival.shop.shopList.Count; i++) {
			ActivityData.ActFestivalShopDetail info = Data.activity.actFestival.shop.shopList[i];
			GameObject item = scrollView.addItem(info);
			itemList.Add(item.GetComponent<ActFestivalShopItem>());
		}
		scrollView.Reposition();
		prayTxt.text = Data.bag.getItemCount("pray_ticket").ToString();
		exchangeTxt.text = Data.bag.getItemCount("clover").ToString();
	}
}
