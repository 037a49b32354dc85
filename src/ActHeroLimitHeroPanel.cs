/*
 * Shows the hero list of the limited-hero activity in place of the parent panel's background. show
 * hides that background and rebuilds the scroll view from the hero ids in
 * Data.activity.actHeroLimit.heroList; the return button hides this panel, restores the background
 * and hides the top bar.
 */
using UnityEngine;

public class ActHeroLimitHeroPanel : BaseMonoBehaviour {
	public ActHeroLimitHeroScrollView scrollView;
	public ActHeroLimitPanel actHeroLimitPanel;
	public GameObject returnBtn;
	
	private UILabel titleTxt;
	private UILabel descTxt;
	
	void Awake() {
		titleTxt = transform.Find("bg/title").GetComponent<UILabel>();		
		descTxt = transform.Find("bg/descTxt").GetComponent<UILabel>();
		
		titleTxt.text = Manager.Language.GetString("ActHeroLimitHeroPanel.titleTxt", string.Empty);
		descTxt.text = Manager.Language.GetString("ActHeroLimitHeroPanel.descTxt", string.Empty);
		UIEventListener.Get(this.returnBtn).onClick = onClick;
    
	}


	private void onClick(GameObject go) {
		if (returnBtn == go) {
			this.gameObject.SetActive(false);
			actHeroLimitPanel.bg.SetActive(true);
			BaseMonoBehaviour.main.TopPanel.gameObject.SetActive(false);
		}
	}
	
	public void show() {
		this.gameObject.SetActive(true);
		actHeroLimitPanel.bg.SetActive(false);
		scrollView.removeItems();
		for (int i = 0; i < Data.activity.actHeroLimit.heroList.Count; i++) {
			// Each stored id is turned into its hero_info before a row is added for it.
			hero_info info = HeroConstants.getHeroInfo(Data.activity.actHeroLimit.heroList[i]);
			GameObject item = scrollView.addItem(info);
      item.SetActive(true);
		}
		this.scrollView.Reposition();
	}
}
