using UnityEngine;
/// <summary>
/// Scroll list for the awakening screen.
/// </summary>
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
		GameObject gameObject;
		GameObject original = heroObject;
		// Items go under the grid when one is set, otherwise straight under the scroll view.
		gameObject = ((!grid) ? NGUITools.AddChild(scroll.gameObject, original) : NGUITools.AddChild(grid.gameObject, original));
		HerolistItem component = gameObject.GetComponent<HerolistItem>();
		component.list = heroList;
		component.show(info);
		return gameObject;
	}
}
