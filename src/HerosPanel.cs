/*
 * Hero management screen with five tabs, each made of a toggle button, a content panel and a
 * badge. OnEnable shows only the tabs whose unlock level the role has reached and binds tutorial
 * steps, which OnDisable unbinds. Clicking a tab calls show. show refreshes every badge, selects
 * the toggle, clears that tab's badge counter and makes its panel the only active one.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class HerosPanel : BaseMonoBehaviour
{
	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;
	public GameObject btn4;
	public GameObject btn5;
	public GameObject returnBtn;
	public GameObject shareBtn;
	public TipSign shareTip;

	public UIGrid grid;

	public TipSign tip1;
	public TipSign tip2;
	public TipSign tip3;
	public TipSign tip4;
	public TipSign tip5;
	public GameObject panel1;
	public GameObject panel2;
	public GameObject panel3;
	public GameObject panel4;
	public GameObject panel5;
	/// <summary>
	/// panels and btns share tab indexes 0 to 4, so show and hidePanel depend on the order in which
	/// Awake fills them.
	/// </summary>
	private GameObject[] panels;
	private UIToggle[] btns;
	private UILabel title;
	private UILabel btn1hTxt;
	private UILabel btn2hTxt;
	private UILabel btn3hTxt;
	private UILabel btn4hTxt;
	private UILabel btn5hTxt;
	private UILabel btn1gTxt;
	private UILabel btn2gTxt;
	private UILabel btn3gTxt;
	private UILabel btn4gTxt;
	private UILabel btn5gTxt;

	/// <summary>
	/// shareBtn is hidden here. Its branch in ButtonClick only hides shareTip.
	/// </summary>
	private void InitPanel() {
		title = transform.Find ("title").GetComponent<UILabel> ();
		btn1hTxt = btn1.transform.Find ("Animation/highLight/Label").GetComponent<UILabel> ();
		btn2hTxt = btn2.transform.Find ("Animation/highLight/Label").GetComponent<UILabel> ();
		btn3hTxt = btn3.transform.Find ("Animation/highLight/Label").GetComponent<UILabel> ();
		btn4hTxt = btn4.transform.Find ("Animation/highLight/Label").GetComponent<UILabel> ();
		btn5hTxt = btn5.transform.Find ("Animation/highLight/Label").GetComponent<UILabel> ();
		btn1gTxt = btn1.transform.Find ("Animation/gray/Label").GetComponent<UILabel> ();
		btn2gTxt = btn2.transform.Find ("Animation/gray/Label").GetComponent<UILabel> ();
		btn3gTxt = btn3.transform.Find ("Animation/gray/Label").GetComponent<UILabel> ();
		btn4gTxt = btn4.transform.Find ("Animation/gray/Label").GetComponent<UILabel> ();
		btn5gTxt = btn5.transform.Find ("Animation/gray/Label").GetComponent<UILabel> ();
		shareBtn.gameObject.SetActive (false);
	}
	/// <summary>
	/// The highlighted and gray labels of each tab get the same text, so the caption stays the same
	/// in both toggle states.
	/// </summary>
	private void InitDefaultUIlabel()
	{
		title.text = Manager.Language.GetString("HerosPanel.title");
		btn1hTxt.text = Manager.Language.GetString("HerosPanel.btn1Txt");
		btn1gTxt.text = btn1hTxt.text;
		btn2hTxt.text = Manager.Language.GetString("HerosPanel.btn2Txt");
		btn2gTxt.text = btn2hTxt.text;
		btn3hTxt.text = Manager.Language.GetString("HerosPanel.btn3Txt");
		btn3gTxt.text = btn3hTxt.text;
		btn4hTxt.text = Manager.Language.GetString("HerosPanel.btn4Txt");
		btn4gTxt.text = btn4hTxt.text;
		btn5hTxt.text = Manager.Language.GetString("HerosPanel.btn5Txt");
		btn5gTxt.text = btn5hTxt.text;
	}

	/// <summary>
	/// InitPanel must run before InitDefaultUIlabel, because the latter writes to the labels
	/// InitPanel finds. All tab buttons, returnBtn and shareBtn share ButtonClick.
	/// </summary>
	void Awake()
	{
		InitPanel ();
		InitDefaultUIlabel ();
		UIEventListener.Get (returnBtn).onClick = ButtonClick;
		UIEventListener.Get (btn1).onClick = ButtonClick;
		UIEventListener.Get (btn2).onClick = ButtonClick;
		UIEventListener.Get (btn3).onClick = ButtonClick;
		UIEventListener.Get (btn4).onClick = ButtonClick;
		UIEventListener.Get (btn5).onClick = ButtonClick;
		UIEventListener.Get (shareBtn).onClick = ButtonClick;
		panels = new GameObject[5];
		panels[0] = panel1;
		panels[1] = panel2;
		panels[2] = panel3;
		panels[3] = panel4;
		panels[4] = panel5;
		btns = new UIToggle[5];
		btns[0] = btn1.GetComponent<UIToggle>();
		btns[1] = btn2.GetComponent<UIToggle>();
		btns[2] = btn3.GetComponent<UIToggle>();
		btns[3] = btn4.GetComponent<UIToggle>();
		btns[4] = btn5.GetComponent<UIToggle>();
	}

	public void OnEnable()
	{

		if(Socket != null)
		{
			// Each tab unlocks at a role level taken from the menu cache. A missing key gives
			// null, and reading .level on it then throws.
			menus fomation = Cache.MenusList[IndexPanel.Menu.HerosPanel_Formation.ToString()];
			menus exp = Cache.MenusList[IndexPanel.Menu.HerosPanel_ExpPanel.ToString()];
			menus stone = Cache.MenusList [IndexPanel.Menu.HerosPanel_StonePanel.ToString ()];
			menus evolution = Cache.MenusList [IndexPanel.Menu.HerosPanel_EvolutionPanel.ToString ()];
			menus gem = Cache.MenusList [IndexPanel.Menu.HerosPanel_GemPanel.ToString ()];
			btn1.gameObject.SetActive(Data.role.level>=fomation.level);
			btn2.gameObject.SetActive(Data.role.level>=exp.level);
			btn3.gameObject.SetActive(Data.role.level>=stone.level);
			btn4.gameObject.SetActive(Data.role.level>=evolution.level);
			btn5.gameObject.SetActive(Data.role.level>=gem.level);

			// Ties tutorial steps to buttons, shown by their step ids.
			main.gameGuide.bind(btn2.gameObject,new ArrayList(){22002},new Vector2(),GuideManager.Dir.UP);
			main.gameGuide.bind(btn3.gameObject,new ArrayList(){70002,120003,121003},new Vector2(),GuideManager.Dir.UP);
			main.gameGuide.bind(returnBtn,new ArrayList(){60004,70005,150009,22005,121004},new Vector2(),GuideManager.Dir.DOWN);
			shareTip.show(Data.role.share2,true);
		}
		// Runs whether or not Socket is set, so the grid is laid out again after the tab buttons'
		// visibility may have changed.
		grid.Reposition ();
		main.checkGemTip ();
	}

	/// <summary>
	/// Loads hero data from the reply's data field before running Data.hero.init.
	/// </summary>
	void callBack(JsonData msg)
	{
		Data.hero.initData(msg["data"]);
		Data.hero.init ();
	}
	/// <summary>
	/// Unbinds the same three buttons that OnEnable binds, under the same Socket check.
	/// </summary>
	public void OnDisable()
	{
		if(Socket != null)
		{
			main.gameGuide.unbind(btn2.gameObject);
			main.gameGuide.unbind(btn3.gameObject);
			main.gameGuide.unbind(returnBtn);
		}
	}
	/// <summary>
	/// The sender decides the action. returnBtn hides this panel and shows the index panel, the tab
	/// buttons map to show indexes 0 to 4, and shareBtn hides its tip.
	/// </summary>
	void ButtonClick(GameObject go)
    {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == returnBtn) 
		{
			main.hideHerosPanel();
			main.showIndexPanel();
		} 
		else if (go == btn1) 
		{
			show (0);
        } 
		else if (go == btn2) 
		{
			show (1);
        } 
		else if (go == btn3) 
		{
			show (2);
        } 
		else if (go == btn4) 
		{
			show (3);
        } 
		else if (go == btn5) 
		{
			show (4);
        } 
		else if(shareBtn == go)
		{
			shareTip.hide ();
		}

	}
	void showFormation()
	{}
	void showAwake()
	{}





	public void show(int tab)
	{
		if(!Data.hero.Init)
		{return;}
		// Badges are recalculated on every switch. The formation badge shows the free team slots,
		// fight_max minus fightList.Count.
		tip1.show(Data.role.fight_max- Data.hero.fightList.Count,true);
		tip2.show(Data.bag.foodTip,true);
		tip3.show(Data.hero.stoneTip,true);
		tip4.show(Data.hero.evolutionTip,true);
		tip5.show(Data.hero.gemTip,true);

		// tab is a zero-based tab index from 0 to 4. Anything outside that range throws when
		// btns is indexed.
		btns[tab].value = true;
		// Each case hides the tab's badge. Every case except tab 0, whose badge is computed from
		// team size, also resets the stored counter so the badge stays off on the next refresh.
		switch (tab) {
		case 0:
			tip1.hide ();

			hidePanel(panel1);
			break;
		case 1:
			tip2.hide ();
			Data.bag.foodTip=0;
			hidePanel(panel2);
			break;
		case 2:
			tip3.hide ();
			hidePanel(panel3);
			Data.hero.stoneTip=0;
			break;
		case 3:
			tip4.hide ();
			Data.hero.evolutionTip=0;
			hidePanel(panel4);
			break;
		case 4:

			tip5.hide ();
			Data.hero.gemTip=0;
			hidePanel(panel5);
			break;
		}

	}

	/// <summary>
	/// Deactivates every other active panel, then activates go. If go is not one of panels, every
	/// panel is switched off before go is shown.
	/// </summary>
	private void hidePanel(GameObject go)
	{
		for (int i = 0; i < panels.Length; i ++) {
			if(panels[i]!=go && panels[i].gameObject.activeSelf)
			{
				panels[i].gameObject.SetActive(false);
			}
		}
		go.gameObject.SetActive (true);
	}


}
