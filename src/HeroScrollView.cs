/*
 * Adds HerolistItem rows for a HeroAwakeList by cloning heroObject.
 */
using UnityEngine;
public class HeroScrollView : DynamicScrollView
{
	public GameObject heroObject;

	public void Start()
	{
	}

	public void OnEnable()
	{
	}

	public GameObject addItem(HeroInfo info, HeroAwakeList heroList)
	{
		GameObject clone;
		GameObject original = heroObject;
		// The clone is placed under grid when grid exists, otherwise directly under scroll.
		clone = ((!grid) ? NGUITools.AddChild(scroll.gameObject, original) : NGUITools.AddChild(grid.gameObject, original));
		HerolistItem item = clone.GetComponent<HerolistItem>();
		item.list = heroList;
		item.show(info);
		return clone;
	}
}
