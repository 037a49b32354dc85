/*
 * Clones the hidden row template under the grid, or under the scroll view if no grid is set, and
 * fills each clone through Wow3RankItem.show.
 */
using UnityEngine;

public class Wow3RankScrollView : DynamicScrollView {
	public GameObject itemObject;

	public void Start(){
		itemObject.SetActive (false);
	}
	public GameObject addItem(WorldWarData.PlayerRankInfo info) {
		GameObject childObj;
		GameObject child = itemObject;
		if (grid) {
			childObj = NGUITools.AddChild (grid.gameObject, child);
		} else {
			childObj = NGUITools.AddChild (scroll.gameObject,child);
		}
		Wow3RankItem rankItem = childObj.GetComponent<Wow3RankItem>();
		rankItem.show (info);
		return childObj;
	}
}
