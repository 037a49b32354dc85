/*
 * Draws one land's reward card: its icon, name and star count, plus the reward items from the
 * first cached land reward whose day window contains the current server day.
 */
using System;
using LitJson;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LandWarAwardItem2 : BaseMonoBehaviour { 
	public Transform Grid;
	UILabel nameTxt;
	UISprite icon;
	Transform stars;
	List<ItemBox> itemBoxList;
	public void show(union_war_land info){
		gameObject.SetActive (true);
		// Child lookups are redone on every show call, so the card needs no Awake setup.
		nameTxt = this.transform.Find ("nameTxt").GetComponent<UILabel> ();
		icon = this.transform.Find ("icon").GetComponent<UISprite> ();
		stars = transform.Find ("star/stars");
		icon.spriteName = "mine"+info.id;
		nameTxt.text = info.name;
		// Shows the first info.star stars and hides the rest, so a reused item shows each land's own.
		for (int i=0; i<stars.childCount; i++) {
			stars.GetChild(i).gameObject.SetActive(i < info.star);
		}

		itemBoxList = new List<ItemBox> ();
		// Grid children must be named ItemBox1 to ItemBoxN; every box starts hidden.
		for (int i=1; i<=Grid.childCount; i++) {
			ItemBox item = Grid.Find("ItemBox"+i).GetComponent<ItemBox>();
			itemBoxList.Add(item);
			item.gameObject.SetActive(false);
		}
		Hashtable table = Cache.UnionWarLandRewardList;
		union_war_land_reward reward = null;
		// Takes the first entry found in the table for this land whose start and end days include
		// today; if none matches, every box stays hidden.
		foreach (union_war_land_reward item in table.Values) {

			if(item.land_id == info.id && Data.role.server_day >= item.start_day && Data.role.server_day <= item.end_day){
				reward = item;
				break;
			}
		}
		if (reward != null) {
			// Zone 1 takes the cross-server rewards, and the grid must hold at least as many boxes
			// as there are items.
			List<ItemInfo> items = ResInfo.str2itemList (Data.landWar.zone == 1 ? reward.res_cross : reward.res);
			for (int i=0; i<items.Count; i++) {
				itemBoxList [i].show (items [i], true);
				itemBoxList [i].gameObject.SetActive (true);
			}
		}

	}

}
