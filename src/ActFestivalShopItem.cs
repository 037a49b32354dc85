/*
 * Displays one shop exchange offer, showing the required item, the reward, how many exchanges are
 * left and an optional discount badge. show() stores the offer in _info. The exchange button asks
 * for confirmation and then sends ActFestival_exchange with the offer id.
 */
using UnityEngine;
using LitJson;

public class ActFestivalShopItem : BaseMonoBehaviour
{
	public UILabel titleTxt;
	public UILabel countTxt;
	public UILabel exchangeTxt;
	public UIButton exchangeBtn;
	public ItemBox itemBox1;
	public ItemBox itemBox2;
	public UISprite discountSign;
	
	/// <summary>
	/// Kept so the click handler can send the id and ActFestivalShopPanel.onExchange can match and
	/// bump the counters.
	/// </summary>
	public ActivityData.ActFestivalShopDetail _info;

	void Awake() {
		UIEventListener.Get(exchangeBtn.gameObject).onClick = onClick;
	}

	void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == exchangeBtn.gameObject) {
			// The confirm text uses the required item's count and name plus the reward's name. The
			// result of Data.checkDiamondsTip is passed into the dialog. If the box is ticked on
			// yes, Data.addDiamondsTip records it.
			DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("ActGoldExchangeItem.DiamondsDialog"), (ResInfo.str2item(_info.req).num),(ResInfo.str2item(_info.req).baseInfo.name), (ResInfo.str2item(_info.res).baseInfo.name)), Data.checkDiamondsTip(DiamondsTip.ActGoldSignExchange), (bool yes, bool check) => {
				if (yes) {
					JsonData sendData = new JsonData();
					sendData["id"] = _info.id;
					Socket.Send(CMD.ActFestival_exchange, sendData);
					if (check) {
						Data.addDiamondsTip(DiamondsTip.ActGoldSignExchange);
					}
				}
			});
		}
	}

	public void show(ActivityData.ActFestivalShopDetail info) {
		_info = info;
		this.gameObject.SetActive(true);
		titleTxt.text = info.desc;
		exchangeTxt.text = string.Format(Manager.Language.GetString("ActGoldExchangeItem.exchangeTxt"), info.total);
		// A discount from 1 to 9 selects the sprite "{n}z", so 7 gives "7z". A discount of 0 or
		// above 9 hides the badge.
		if (info.discount == 0 || info.discount > 9) {
			discountSign.gameObject.SetActive(false);
		} else {
			discountSign.spriteName = string.Format("{0}z", info.discount);
		}
		ItemInfo reqItem = ResInfo.str2item(info.req);
		ItemInfo resItem = ResInfo.str2item(info.res);
		itemBox1.show(reqItem);
		itemBox2.show(resItem);
		// Remaining exchanges are max - num, shown red once num reaches max and green before.
		// Example: max 5 and num 3 show 2 of 5 in green, and num 5 shows 0 in red and disables the
		// button.
		countTxt.text = string.Format(Manager.Language.GetString("ActGoldExchangeItem.countTxt"), (info.num >= info.max ? "[FF0000]" : "[00FF00]"), (info.max - info.num), info.max);
		exchangeBtn.isEnabled = info.num < info.max;
	}
}
