/*
 * Fills a hero head list by cloning a template item that is hidden in Awake.
 */
using UnityEngine;
public class HeroShowList : DynamicScrollView
{
	public UIDragScrollView heroItem;

	private void Awake()
	{
		heroItem.gameObject.SetActive(value: false);
	}

	public GameObject addItem(hero_info info)
	{
		GameObject clone;
		GameObject original = heroItem.gameObject;
		clone = ((!grid) ? NGUITools.AddChild(scroll.gameObject, original) : NGUITools.AddChild(grid.gameObject, original));
		// The template is inactive, so each clone has to be switched on to appear.
		clone.SetActive(value: true);
		HeroListHeadItem item = clone.GetComponent<HeroListHeadItem>();
		item.show(info);
		return clone;
	}
}
