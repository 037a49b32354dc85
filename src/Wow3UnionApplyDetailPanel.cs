/*
 * Popup listing pending alliance applications. show clears the scroll view and adds one row per
 * entry in Data.worldWar.allianceApplyList. The return button hides the popup and calls applyshow
 * on the alliance panel.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class Wow3UnionApplyDetailPanel : BaseMonoBehaviour {
    public GameObject returnBtn;
    UILabel title;
    public Wow3UnionApplyDetailScrollView scrollView;
    public Wow3UnionPanel panel;
    public Wow3UnionApplyDetailItem selectItem;
    List<Wow3UnionApplyDetailItem> detailItem;
    public Wow3UnionPanel wow3UnionPanel;

	void Awake () {
        title = transform.Find("Sprite/title").GetComponent<UILabel>();
        title.text = Manager.Language.GetString("Wow3UnionApplyPanel.title");

        UIEventListener.Get(returnBtn).onClick = onClick;
	}

    void onClick(GameObject go) {
        gameObject.SetActive(false);
        wow3UnionPanel.applyshow();
    }
	
	/// <summary>
	/// Reads only the cached list and sends no request, so the data must be loaded before show is
	/// called.
	/// </summary>
	public void show () {
        gameObject.SetActive(true);
        detailItem = new List<Wow3UnionApplyDetailItem>();
        scrollView.removeItems();
        for (int i = 0; i < Data.worldWar.allianceApplyList.Count; i++)
        {
            scrollView.addItem(Data.worldWar.allianceApplyList[i]);
        }
        scrollView.Reposition();
    }
}
