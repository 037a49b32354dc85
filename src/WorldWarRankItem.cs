/*
 * One row of a world-war ranking list, split into knight, league and "my" child groups plus shared
 * rank widgets. Awake caches each widget by a fixed child path and sends clicks from its three
 * buttons to OnClick. show() runs that binding itself if it hasn't run yet, then activates the
 * row. OnClick plays the click sound and returns for each of the three buttons.
 */
using UnityEngine;

public class WorldWarRankItem : BaseMonoBehaviour
{
	UISprite guanSign;
	UILabel rankTxt;
	GameObject goodBtn;
	GameObject yellowBox;
	GameObject knight;
	UILabel knight_shortTxt;
	UILabel knight_nameTxt;
	UILabel knight_leagueNameTxt;
	UILabel knight_levelTxt;
	GameObject knight_lookBtn;
	UILabel knight_numTxt;
	GameObject league;
	UILabel league_shortTxt;
	UILabel league_nameTxt;
	UILabel league_kingTxt;
	UILabel league_numTxt;
	UISprite league_icon;
	GameObject my;
	UILabel my_nameTxt;
	UISprite my_sprite;
	UILabel my_numTxt;
	UISprite my_model;
	GameObject my_lookBtn;
	
	/// <summary>
	/// Set at the end of Awake, so the lookups and listener assignments run once whether Awake is
	/// reached from Unity or from show().
	/// </summary>
	bool initAwake = false;
	void Awake()
	{
		if (initAwake)
			return;
		guanSign = transform.Find("guanSign").GetComponent<UISprite>();
		rankTxt = transform.Find("rankTxt").GetComponent<UILabel>();
		goodBtn = transform.Find("goodBtn").gameObject;
		yellowBox = transform.Find("yellowBox").gameObject;
		knight = transform.Find("knight").gameObject;
		knight_shortTxt = transform.Find("knight/shortTxt").GetComponent<UILabel>();
		knight_nameTxt = transform.Find("knight/nameTxt").GetComponent<UILabel>();
		knight_leagueNameTxt = transform.Find("knight/leagueNameTxt").GetComponent<UILabel>();
		knight_levelTxt = transform.Find("knight/levelTxt").GetComponent<UILabel>();
		knight_numTxt = transform.Find("knight/numTxt").GetComponent<UILabel>();
		knight_lookBtn = transform.Find("knight/lookBtn").gameObject;
		
		league = transform.Find("league").gameObject;
		league_shortTxt = transform.Find("league/shortTxt").GetComponent<UILabel>();
		league_nameTxt = transform.Find("league/nameTxt").GetComponent<UILabel>();
		league_kingTxt = transform.Find("league/kingTxt").GetComponent<UILabel>();
		league_numTxt = transform.Find("league/numTxt").GetComponent<UILabel>();
		league_icon = transform.Find("league/icon").GetComponent<UISprite>();
		
		my = transform.Find("my").gameObject;
		my_nameTxt = transform.Find("my/nameTxt").GetComponent<UILabel>();
		my_sprite = transform.Find("my/Sprite").GetComponent<UISprite>();
		my_numTxt = transform.Find("my/numTxt").GetComponent<UILabel>();
		my_model = transform.Find("my/model").GetComponent<UISprite>();
		my_lookBtn = transform.Find("my/lookBtn").gameObject;
		
		// All three buttons share one handler, which tells them apart by comparing the clicked
		// GameObject against these cached references.
		UIEventListener.Get(goodBtn).onClick = OnClick;
		UIEventListener.Get(knight_lookBtn).onClick = OnClick;
		UIEventListener.Get(my_lookBtn).onClick = OnClick;
		initAwake = true;
	}
	void OnClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == goodBtn)
		{
			return;
		}
		if (go == knight_lookBtn)
		{
			return;
		}
		if (go == my_lookBtn)
		{
			return;
		}
	}
	void OnEnable()
	{
	}
	void OnDisable()
	{
	}
	/// <summary>
	/// Binds first if needed, because WorldWarRankScrollView.addItem calls show on a freshly added
	/// row that Unity may not have awakened yet.
	/// </summary>
	public void show()
	{
		if (!initAwake)
			Awake();
		gameObject.SetActive(true);
	}
	public void showLike()
	{
	}
}
