/*
 * Shows one row of the player ranking. Awake caches the child widgets by name and hooks the icon
 * so that a click opens the information panel. show fills the labels from a PlayerRankInfo entry
 * and resolves the city name through Cache.WowCityMapList. It then picks a sprite or a numeric
 * label by rank and stores the player's uid for that click.
 */
using UnityEngine;

public class Wow3RankItem : BaseMonoBehaviour {
	UILabel powerTxt;
	UILabel levelTxt;
	UILabel heroNameTxt;
	UILabel zldTxt;
	UILabel ysTxt;
	UILabel ssTxt;
	UILabel rankTxt;
	UISprite guanSign;
	UISprite icon;
	GameObject yellowBox;

	/// <summary>
	/// Set by show and passed to the information panel when the icon is clicked.
	/// </summary>
	string uid;

	void Awake() {
		InitPanel ();
	}
	private void InitPanel() {
		powerTxt = transform.Find ("powerTxt").GetComponent<UILabel>();
		levelTxt = transform.Find ("levelTxt").GetComponent<UILabel>();
		heroNameTxt = transform.Find ("heroNameTxt").GetComponent<UILabel>();
		zldTxt = transform.Find ("zldTxt").GetComponent<UILabel>();
		ysTxt = transform.Find ("ysTxt").GetComponent<UILabel>();
		ssTxt = transform.Find ("ssTxt").GetComponent<UILabel>();
		rankTxt = transform.Find ("rankTxt").GetComponent<UILabel>();
		guanSign = transform.Find ("guanSign").GetComponent<UISprite>();
		icon = transform.Find ("icon").GetComponent<UISprite>();
		yellowBox = transform.Find ("yellowBox").gameObject;

		// Only the icon is clickable, and its handler reads uid, which stays unset until show has
		// run.
		UIEventListener.Get (icon.gameObject).onClick = onClick;
	}

	public void OnEnable() {

	}
	public void OnDisable() {
	}

	private void onClick(GameObject go) {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		if (icon.gameObject) {
			main.showWow3InformationPanel (uid,1);
		}
	
	}
	/// <param name="info">id,name,quality,level,rank,city,field_num,fortress_num,mod,power,heroNum,</param>
	public void show(WorldWarData.PlayerRankInfo info) {
		gameObject.SetActive (true);
		powerTxt.text = System.Convert.ToString(info.power);
		levelTxt.text = System.Convert.ToString (info.level);
		heroNameTxt.text = info.role_name;
		zldTxt.text = System.Convert.ToString (info.field_num);
		ysTxt.text = System.Convert.ToString (info.fortress_num);
		wow_city_map map = Cache.WowCityMapList[info.city];
		ssTxt.text =  map.name;
		Res.showHeadIcon (icon, info.mod, true);
		// Ranks up to 3 use a sprite named from the rank, so rank 2 uses "rank2"; higher ranks
		// hide the sprite and print the number instead.
		if (info.rank <= 3) {
			guanSign.gameObject.SetActive (true);
			rankTxt.gameObject.SetActive (false);
			guanSign.spriteName = "rank" + System.Convert.ToString (info.rank);
		} else {
			guanSign.gameObject.SetActive (false);
			rankTxt.gameObject.SetActive (true);
			rankTxt.text = System.Convert.ToString (info.rank);
		}
		// List rows always keep the highlight box off.
		yellowBox.gameObject.SetActive (false);
		uid = info.uid;
	}
}
