using UnityEngine;

/// <summary>
/// Scroll list of heroes for the formation panel, built from the hidden template item.
/// </summary>
public class HeroNewFormationList : DynamicScrollView
{
	public GameObject heroItem;

	private void Awake()
	{
		// The template stays hidden; each clone is switched on in addItem.
		heroItem.gameObject.SetActive(value: false);
	}

	public GameObject addItem(HeroInfo info, NewFormationPanel formation)
	{
		GameObject gameObject = NGUITools.AddChild(grid.gameObject, heroItem);
		gameObject.SetActive(value: true);

		HeroUpItem component = gameObject.GetComponent<HeroUpItem>();
		component.formation = formation;
		FormationDragItem componentInChildren = gameObject.GetComponentInChildren<FormationDragItem>();
		componentInChildren.scroll = this;
		componentInChildren.formation = formation;

		// Passes first as true, so only the item at index 1 takes the selection when the list is
		// built.
		component.show(info, true);

		return gameObject;
	}

	public void hideSelect()
	{
		int count = Length();
		for (int i = 0; i < count; i++)
		{
			GameObject child = getChild(i);
			HeroUpItem component = child.GetComponent<HeroUpItem>();
			component.hideSelect();
		}
	}

	/// <summary>
	/// Refreshes power only on items whose pid matches, so every copy of that hero is updated.
	/// </summary>
	public void showCpi(HeroInfo info)
	{
		int count = Length();
		for (int i = 0; i < count; i++)
		{
			GameObject child = getChild(i);
			HeroUpItem component = child.GetComponent<HeroUpItem>();
			if (info.pid == component.info.pid)
			{
				component.showCpi(info);
			}
		}
	}
}
