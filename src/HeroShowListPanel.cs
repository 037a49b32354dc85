/*
 * Shows a filterable, sorted list of heroes taken from Cache.HeroList, driven by four drop-down
 * groups: quality, sort order, weapon type and kind. Awake finds and localizes the labels and
 * wires every drop-down header and item button. Clicking a header opens its grid with the black
 * overlay behind it. Picking an item decodes a number from the button's name, stores it in
 * nowQuality, nowNew, nowMajor or nowkind, rebuilds the list through showList and getHeroList, and
 * closes all grids. The filter fields keep their values across enables, so OnEnable redraws with
 * the last choices.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using Vectrosity;
using System;
public class HeroShowListPanel : BaseMonoBehaviour
{
	public GameObject returnBtn;
	public HeroShowList heroList;
	public GameObject popupList;
	
	private GameObject black;
	/// <summary>
	/// Weapon-type filter compared with hero.weapon_type, where 0 means no filter. Major buttons 10
	/// to 15 set it to their number minus 10.
	/// </summary>
	private int nowMajor;
	/// <summary>
	/// Appraise filter. 0 shows all heroes, 6 keeps appraise 6 and above, and 2 to 5 keep only that
	/// exact appraise.
	/// </summary>
	private int nowQuality;
	/// <summary>
	/// Sort choice: 0 uses HeroCompare and any other value uses HeroNewCompare. Its default of 0
	/// matches the heroNewTxt2 label that Awake puts in the header.
	/// </summary>
	private int nowNew;
	/// <summary>
	/// Kind filter compared with hero.kind, where 0 means no filter.
	/// </summary>
	private int nowkind;
	public UILabel countTxt;
	/// <summary>
	/// Header labels that show the current choice of each drop-down group. OnPopItemClick copies
	/// the picked item's text into them.
	/// </summary>
	private UILabel heroTypeTxt;
	private UILabel heroNewTxt;
	private UILabel heroMajorTxt;
	private UILabel heroKindTxt;
	private UILabel title;
	private UILabel heroTypeTxt1;
	private UILabel heroTypeTxt2;
	private UILabel heroTypeTxt3;
	private UILabel heroTypeTxt4;
	private UILabel heroTypeTxt5;
	private UILabel heroTypeTxt6;
	private UILabel heroNewTxt1;
	private UILabel heroNewTxt2;
	private UILabel heroMajorTxt1;
	private UILabel heroMajorTxt2;
	private UILabel heroMajorTxt3;
	private UILabel heroMajorTxt4;
	private UILabel heroMajorTxt5;
	private UILabel heroMajorTxt6;
	private UILabel downTipTxt;
	
	/// <summary>
	/// Finds the item labels under popupList by fixed paths. If a path is missing, Find returns
	/// null and the GetComponent call throws. This must run before anything that reads these label
	/// fields, which is why Awake calls it first.
	/// </summary>
	private void InitPanel() {
		title = transform.Find ("bg/title").GetComponent<UILabel> ();
		heroTypeTxt1 = popupList.transform.Find ("qualityType/Grid/selectListBtn100/txt").GetComponent<UILabel> ();
		heroTypeTxt2 = popupList.transform.Find ("qualityType/Grid/selectListBtn101/txt").GetComponent<UILabel> ();
		heroTypeTxt3 = popupList.transform.Find ("qualityType/Grid/selectListBtn102/txt").GetComponent<UILabel> ();
		heroTypeTxt4 = popupList.transform.Find ("qualityType/Grid/selectListBtn103/txt").GetComponent<UILabel> ();
		heroTypeTxt5 = popupList.transform.Find ("qualityType/Grid/selectListBtn104/txt").GetComponent<UILabel> ();
		heroTypeTxt6 = popupList.transform.Find ("qualityType/Grid/selectListBtn105/txt").GetComponent<UILabel> ();
		heroNewTxt1 = popupList.transform.Find ("newType/Grid/selectListBtn1000/txt").GetComponent<UILabel> ();
		heroNewTxt2 = popupList.transform.Find ("newType/Grid/selectListBtn1001/txt").GetComponent<UILabel> ();

		heroMajorTxt1 = popupList.transform.Find ("majorType/Grid/selectListBtn10/txt").GetComponent<UILabel> ();
		heroMajorTxt2 = popupList.transform.Find ("majorType/Grid/selectListBtn11/txt").GetComponent<UILabel> ();
		heroMajorTxt3 = popupList.transform.Find ("majorType/Grid/selectListBtn12/txt").GetComponent<UILabel> ();
		heroMajorTxt4 = popupList.transform.Find ("majorType/Grid/selectListBtn13/txt").GetComponent<UILabel> ();
		heroMajorTxt5 = popupList.transform.Find ("majorType/Grid/selectListBtn14/txt").GetComponent<UILabel> ();
		heroMajorTxt6 = popupList.transform.Find ("majorType/Grid/selectListBtn15/txt").GetComponent<UILabel> ();
		downTipTxt = transform.Find ("bg/Label").GetComponent<UILabel> ();
		InitDefaultUIlabel ();
	}

	/// <summary>
	/// Item texts line up with the filter numbers. Quality buttons 102 to 105 get the heroTypeTxt
	/// template filled with quality names 5 down to 2, matching nowQuality 5 to 2, and button 101
	/// is the 6-and-above entry. Major buttons 11 to 15 get equipment type names 1 to 5, matching
	/// nowMajor 1 to 5.
	/// </summary>
	private void InitDefaultUIlabel()
	{
		title.text = Manager.Language.GetString("HeroShowListPanel.title");
		heroTypeTxt1.text = Manager.Language.GetString("HeroShowListPanel.heroTypeTxt1");
		heroTypeTxt2.text = string.Format(Manager.Language.GetString("HeroShowListPanel.heroTypeTxt"), Manager.Language.GetString("HeroShowListPanel.heroTypeTxt2"));
		heroTypeTxt3.text = string.Format(Manager.Language.GetString("HeroShowListPanel.heroTypeTxt"), Manager.Language.GetString("Hero.Quality.5"));
		heroTypeTxt4.text = string.Format(Manager.Language.GetString("HeroShowListPanel.heroTypeTxt"), Manager.Language.GetString("Hero.Quality.4"));
		heroTypeTxt5.text = string.Format(Manager.Language.GetString("HeroShowListPanel.heroTypeTxt"), Manager.Language.GetString("Hero.Quality.3"));
		heroTypeTxt6.text = string.Format(Manager.Language.GetString("HeroShowListPanel.heroTypeTxt"), Manager.Language.GetString("Hero.Quality.2"));
		heroNewTxt1.text = Manager.Language.GetString("HeroShowListPanel.heroNewTxt1");
		heroNewTxt2.text = Manager.Language.GetString("HeroShowListPanel.heroNewTxt2");
		
		heroMajorTxt1.text = Manager.Language.GetString("HeroShowListPanel.heroMajorTxt1");
		heroMajorTxt2.text = Manager.Language.GetString("Equip.type.1");
		heroMajorTxt3.text = Manager.Language.GetString("Equip.type.2");
		heroMajorTxt4.text = Manager.Language.GetString("Equip.type.3");
		heroMajorTxt5.text = Manager.Language.GetString("Equip.type.4");
		heroMajorTxt6.text = Manager.Language.GetString("Equip.type.5");
		downTipTxt.text = Manager.Language.GetString("HeroShowListPanel.downTipTxt");
	}
	
	/// <summary>
	/// Header buttons open their group's grid. Every item button in all four grids goes to
	/// OnPopItemClick. Both the black overlay and returnBtn go to OnBlackClick, which tells them
	/// apart by the sender.
	/// </summary>
	public void Awake() {
		InitPanel ();
		UIEventListener.Get(popupList.transform.Find("qualityType/selectBtn2").gameObject).onClick = new UIEventListener.VoidDelegate(QualityClick1);
		UIEventListener.Get(popupList.transform.Find("newType/selectBtn2").gameObject).onClick = new UIEventListener.VoidDelegate(QualityClick2);
		UIEventListener.Get(popupList.transform.Find("majorType/selectBtn2").gameObject).onClick = new UIEventListener.VoidDelegate(QualityClick3);
		UIEventListener.Get(popupList.transform.Find("kindType/selectBtn2").gameObject).onClick = new UIEventListener.VoidDelegate(QualityClick4);
		black = popupList.transform.Find("black").gameObject;
		heroTypeTxt = popupList.transform.Find("qualityType/typeName").gameObject.GetComponent<UILabel>();
		heroNewTxt = popupList.transform.Find("newType/typeName").gameObject.GetComponent<UILabel>();
		heroMajorTxt = popupList.transform.Find("majorType/typeName").gameObject.GetComponent<UILabel>();
		heroKindTxt = popupList.transform.Find("kindType/typeName").gameObject.GetComponent<UILabel>();
		
		heroTypeTxt.text = Manager.Language.GetString("HeroShowListPanel.heroTypeTxt1");
		heroNewTxt.text = Manager.Language.GetString("HeroShowListPanel.heroNewTxt2");
		heroMajorTxt.text = Manager.Language.GetString("HeroShowListPanel.heroMajorTxt1");
		
		// Button names are built by appending the loop index: quality items are selectListBtn100
		// to 105, sort items selectListBtn1000 to 1001, major items selectListBtn10 to 15, and
		// kind items selectListBtn10000 to 10005. OnPopItemClick reads these numbers back.
		for (int i = 0; i <= 5; i++) {
			GameObject go = popupList.transform.Find ("qualityType/Grid/selectListBtn10" + i).gameObject;
			UIEventListener.Get(go.gameObject).onClick = new UIEventListener.VoidDelegate(OnPopItemClick);
		}
		for (int i = 0; i <= 1; i++) {
			GameObject go = popupList.transform.Find ("newType/Grid/selectListBtn100" + i).gameObject;
			UIEventListener.Get(go.gameObject).onClick = new UIEventListener.VoidDelegate(OnPopItemClick);
		}
		for (int i = 0; i <= 5; i++) {
			GameObject go = popupList.transform.Find ("majorType/Grid/selectListBtn1" + i).gameObject;
			UIEventListener.Get(go.gameObject).onClick = new UIEventListener.VoidDelegate(OnPopItemClick);
		}
		for (int i = 0; i <= 5; i++) {
			GameObject go = popupList.transform.Find ("kindType/Grid/selectListBtn1000" + i).gameObject;
			UIEventListener.Get(go.gameObject).onClick = new UIEventListener.VoidDelegate(OnPopItemClick);
		}
		UIEventListener.Get(black).onClick = new UIEventListener.VoidDelegate(OnBlackClick);
		UIEventListener.Get(returnBtn).onClick = new UIEventListener.VoidDelegate(OnBlackClick);
	}
	/// <summary>
	/// A click on the overlay closes all four grids. The only other sender wired here is returnBtn,
	/// which goes back to the index panel and deactivates this panel.
	/// </summary>
	private void OnBlackClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(black == go)
		{
			showOrHidePoplist(false,1);
			showOrHidePoplist(false,2);
			showOrHidePoplist(false,3);
			showOrHidePoplist(false,4);
		}
		else
		{
			main.showIndexPanel();
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Redraws with the stored filters each time the panel is enabled, but only when the Socket
	/// check passes.
	/// </summary>
	public void OnEnable()
	{
		if (Socket) {
			show();
		}
	}
	
	public void OnDisable() {

	}
	private void QualityClick1(GameObject button)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		showOrHidePoplist (true,1);
	}
	private void QualityClick2(GameObject button)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		showOrHidePoplist (true,2);
	}
	private void QualityClick3(GameObject button)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		showOrHidePoplist (true,3);
	}
	private void QualityClick4(GameObject button)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		showOrHidePoplist (true,4);
	}
	/// <summary>
	/// Each call sets the overlay to the same state as the grid. The closing sequence of four calls
	/// with false therefore leaves the overlay and every grid hidden. A type outside 1 to 4 changes
	/// only the overlay.
	/// </summary>
	private void showOrHidePoplist(bool show,int type)
	{
		black.SetActive (show);
		if (type == 1) {
			GameObject go = popupList.transform.Find ("qualityType/Grid").gameObject;
			go.SetActive (show);
		} else if (type == 2) {
			GameObject go = popupList.transform.Find ("newType/Grid").gameObject;
			go.SetActive (show);
		} else if (type == 3) {
			GameObject go = popupList.transform.Find ("majorType/Grid").gameObject;
			go.SetActive (show);
		} else if (type == 4) {
			GameObject go = popupList.transform.Find ("kindType/Grid").gameObject;
			go.SetActive (show);
		}
	}
	/// <summary>
	/// Strips the 13-character prefix selectListBtn from the button name and parses the rest. For
	/// example, selectListBtn102 gives 102, which sets nowQuality to 5. If the remainder is not a
	/// number, Convert.ToInt32 throws. A number with no matching case changes no filter but still
	/// redraws and closes the grids.
	/// </summary>
	private void OnPopItemClick(GameObject button)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		string id = button.name.Substring (13);
		int type = Convert.ToInt32 (id);
		UILabel lbl = button.transform.Find ("txt").GetComponent<UILabel>();
		switch (type) {
		case 10: heroMajorTxt.text = lbl.text;	nowMajor=0; break;
		case 11: heroMajorTxt.text = lbl.text; 	nowMajor=1;break;
		case 12: heroMajorTxt.text = lbl.text; 	nowMajor=2;break;
		case 13: heroMajorTxt.text = lbl.text; 	nowMajor=3;break;
		case 14: heroMajorTxt.text = lbl.text; 	nowMajor=4;break;
		case 15: heroMajorTxt.text = lbl.text;  nowMajor=5;break;

		case 100://全部
			heroTypeTxt.text = lbl.text; 	nowQuality=0; break;
		// Code 101 maps to 6, which getHeroList treats as a lower bound rather than an exact
		// match.
		case 101:
			heroTypeTxt.text = lbl.text; 	nowQuality=6; break;
		case 102:
			heroTypeTxt.text = lbl.text; 	nowQuality=5; break;
		case 103:
			heroTypeTxt.text = lbl.text; 	nowQuality=4; break;
		case 104:
			heroTypeTxt.text = lbl.text; 	nowQuality=3; break;
		case 105:
			heroTypeTxt.text = lbl.text; 	nowQuality=2; break;

		case 1000://最新
			heroNewTxt.text = lbl.text; 	nowNew=1; break;
		case 1001://最强
			nowNew = 0;
			heroNewTxt.text = lbl.text; break;

		case 10000:	//全部
			nowkind = 0;
			heroKindTxt.text = lbl.text; break;
		case 10001:
			nowkind = 1;
			heroKindTxt.text = lbl.text; break;
		case 10002:
			nowkind = 2;
			heroKindTxt.text = lbl.text; break;
		case 10003:
			nowkind = 3;
			heroKindTxt.text = lbl.text; break;
		case 10004:
			nowkind = 4;
			heroKindTxt.text = lbl.text; break;
		case 10005:
			nowkind = 5;
			heroKindTxt.text = lbl.text; break;
		}
		// The list is rebuilt before the grids close, so the new choice shows at once.
		showList();
		showOrHidePoplist (false,1);
		showOrHidePoplist (false,2);
		showOrHidePoplist (false,3);
		showOrHidePoplist (false,4);
	}

	public void show()
	{
		showList ();
	}
	/// <summary>
	/// Clears heroList, adds the filtered and sorted heroes in order, then calls Reposition so the
	/// layout matches the new items. An empty result leaves the list empty.
	/// </summary>
	private void showList()
	{
		ArrayList heroMajorList = getHeroList (nowMajor, nowQuality, nowNew, nowkind);
		int count = heroMajorList.Count;
		heroList.removeItems ();

		for (int i = 0; i < count; i ++) {
			hero_info hero = (hero_info)heroMajorList [i];
			heroList.addItem (hero);
		}	
		heroList.Reposition ();
	}
	
	/// <summary>
	/// Walks every entry of Cache.HeroList and skips heroes whose server_day is later than the
	/// role's. Each remaining hero must pass quality, weapon type and kind in that order, and 0
	/// turns a filter off. A rejected hero is marked by setting the local to null, so the later
	/// checks are skipped. Hashtable order is unspecified, so the sort alone fixes the display
	/// order.
	/// </summary>
	private ArrayList getHeroList(int major=0,int quality=0,int isNew=0,int kind=0)
	{
		ArrayList arr = new ArrayList();
		Hashtable htable = Cache.HeroList;
		foreach (DictionaryEntry info in htable)
		{
			hero_info heroInfo = (hero_info)info.Value;
			if(heroInfo.server_day<=Data.role.server_day)
			{
				hero_info hero = heroInfo;
				if(quality!=0)
				{
					// With quality 6, appraise 6 and 7 pass and 5 is dropped. With quality 4, only
					// appraise 4 passes.
					if(quality==6)
					{						
						if(hero.appraise<quality){	hero = null;}
					}
					else
					{						
						if(hero.appraise!=quality){	hero = null;}
					}
				}
				
				if(hero!=null)
				{
					if(major!=0)
					{
						if(hero.weapon_type!=major){hero = null;}
					}
				}
				
				if(hero!=null)
				{
					if (kind!=0)
					{
						if(hero.kind != kind){hero=null;}
					}
				}
				
				if(hero!=null){arr.Add(hero);}

			}
		}
		if(isNew==0){			
			arr.Sort(new HeroCompare());
		}
		else
		{
			arr.Sort(new HeroNewCompare());
		}
		return arr;
	}

	/// <summary>
	/// Orders by appraise descending, then by comprehensive descending. Both are packed into
	/// appraise*100000+comprehensive, and the method returns y minus x. Example: appraise 5 with
	/// comprehensive 3000 gives 503000, and appraise 4 with comprehensive 90000 gives 490000, so
	/// the appraise 5 hero comes first. Appraise only dominates while comprehensive stays below
	/// 100000. ArrayList.Sort is unstable, so equal keys have no fixed order.
	/// </summary>
	internal class HeroCompare : IComparer
	{
		#region IComparer implementation
		public int Compare (object x, object y)
		{
			hero_info heroCardY = (hero_info)y;
			hero_info heroCardX = (hero_info)x;
			int cardY = heroCardY.appraise*100000;
			int cardX = heroCardX.appraise*100000;
			
			cardY += heroCardY.comprehensive;
			cardX += heroCardX.comprehensive;
			
			
			return cardY-cardX;
		}
		
		#endregion
	}

	/// <summary>
	/// Puts heroes with a larger is_new first, then higher appraise, using
	/// is_new*100000+appraise*10000 and returning y minus x. Example: is_new 1 with appraise 3
	/// gives 130000, which ranks above is_new 0 with appraise 7 at 70000. The is_new term dominates
	/// while appraise stays below 10.
	/// </summary>
	internal class HeroNewCompare : IComparer
	{
		#region IComparer implementation
		public int Compare (object x, object y)
		{
			hero_info heroCardY = (hero_info)y;
			hero_info heroCardX = (hero_info)x;
			int cardY = heroCardY.appraise*10000;
			int cardX = heroCardX.appraise*10000;
			
			cardY += heroCardY.is_new * 100000;
			cardX += heroCardX.is_new * 100000;


			return cardY-cardX;
		}
		
		#endregion
	}
}
