/*
 * Handles the drop of a dragged hero head. On an unlocked formation slot it replaces the slot's
 * hero, returns the old one to the list and sends the server the position and pid; on a locked
 * slot or the fireOut target the hero goes back to the list, the latter also opening firePanel for
 * it.
 */
#region

using LitJson;
using UnityEngine;

#endregion

public class HeroHeadDrag : UIDragDropItem
{
	public HeroFormationList scroll = null;
	public HeroFireOutPanel firePanel = null;

	protected override void OnDragDropRelease(GameObject go)
	{

		if (go != null && go.transform.parent != null)
		{
			HeroUpItem item = go.transform.parent.GetComponentInParent<HeroUpItem>();
			HeroHeadItem head = gameObject.GetComponent<HeroHeadItem>();
			if (item != null && !item.isLock)
			{
				HeroInfo old = item.info;
				item.show(head.info, false);
				if (old != null)
				{
					scroll.addItem(old, true);
					scroll.Reposition();
				}
				JsonData data = new JsonData();
				data["pos"] = item.index;
				data["pid"] = head.info.pid;
				head.Socket.Send(head.CMD.RoleTeam_sethero, data);
				// In each handled case the dragged copy is destroyed at once; any other drop falls
				// through to the base behaviour.
				DestroyImmediate(gameObject);
				return;
			}
			else if (item != null && item.isLock)
			{
				scroll.addItem(head.info, true);
				scroll.Reposition();
				DestroyImmediate(gameObject);
				return;
			}
			else if (go.name == "fireOut")
			{
				firePanel.show(head.info);
				scroll.addItem(head.info, true);
				scroll.Reposition();
				DestroyImmediate(gameObject);
				return;
			}
		}
		base.OnDragDropRelease(go);
	}
}
