/*
 * Switches between a formation view and an awakening list. On enable it registers a handler for
 * RoleHero_getHeros and sends that request. The reply reloads Data.hero and refreshes whichever
 * view is active, checking the awakening list first. OnDisable removes the handler.
 */
using UnityEngine;
using LitJson;

public class HerosShowPanel : BaseMonoBehaviour
{
	public GameObject awakeBtn;
	public GameObject formationBtn;
	public GameObject returnBtn;
	public FormationPanel formation;
	public HeroAwakeList awakelist;

	public void OnEnable()
	{

		if(Socket != null)
		{
			Socket.addCallBack(CMD.RoleHero_getHeros,callBack);
			Socket.Send(CMD.RoleHero_getHeros,null,null);
		}
	}

	void callBack(JsonData msg)
	{
		Data.hero.initData(msg["data"]);
		Data.hero.init ();
		if (awakelist.gameObject.activeSelf) 
		{
			awakelist.show ();		
		} else if (formation.gameObject.activeSelf)
		{
			formation.show();
		}

	}
	public void OnDisable()
	{
		if(Socket != null)
		{
			Socket.removeCallBack(CMD.RoleHero_getHeros,callBack);
		}
	}

	void Awake()
	{
		UIEventListener.Get(returnBtn).onClick = ButtonClick;
		UIEventListener.Get(awakeBtn).onClick = ButtonClick;
		UIEventListener.Get(formationBtn).onClick = ButtonClick;
	}

	void ButtonClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (awakeBtn == go) 
		{
			showAwake ();		
		} else if (formationBtn == go)
		{
			showFormation();
		} 
		else if (go == returnBtn) 
		{
			main.showIndexPanel();
		}

    }

	/// <summary>
	/// The other view is deactivated first so that only one view stays visible.
	/// </summary>
	void showFormation()
	{
		awakelist.gameObject.SetActive(false);
		formation.gameObject.SetActive(true);
		formation.show();
	}
	void showAwake()
	{
		formation.gameObject.SetActive(false);
		awakelist.gameObject.SetActive(true);
		awakelist.show();
	}
}
