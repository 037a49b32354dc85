/*
 * Builds the formation hero list by cloning a hidden template and updates the resulting items as a
 * group.
 */
using UnityEngine;

public class HeroNewFormationList : DynamicScrollView
{
	public GameObject heroItem;

	private void Awake()
	{
		heroItem.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Each clone's item and drag handle are given the formation, and the drag handle is also given
	/// this scroll view. The item is then shown with first set to true.
	/// </summary>
	public GameObject addItem(HeroInfo info, NewFormationPanel formation)
	{
		GameObject clone = NGUITools.AddChild(grid.gameObject, heroItem);
		clone.SetActive(value: true);

		HeroUpItem item = clone.GetComponent<HeroUpItem>();
		item.formation = formation;
		FormationDragItem dragItem = clone.GetComponentInChildren<FormationDragItem>();
		dragItem.scroll = this;
		dragItem.formation = formation;

		item.show(info, true);

		return clone;
	}

	public void hideSelect()
	{
		int count = Length();
		for (int i = 0; i < count; i++)
		{
			GameObject child = getChild(i);
			HeroUpItem item = child.GetComponent<HeroUpItem>();
			item.hideSelect();
		}
	}

	/// <summary>
	/// Updates every item whose hero has the same pid as info. If no pid matches, nothing changes.
	/// </summary>
	public void showCpi(HeroInfo info)
	{
		int count = Length();
		for (int i = 0; i < count; i++)
		{
			GameObject child = getChild(i);
			HeroUpItem item = child.GetComponent<HeroUpItem>();
			if (info.pid == item.info.pid)
			{
				item.showCpi(info);
			}
		}
	}
}
