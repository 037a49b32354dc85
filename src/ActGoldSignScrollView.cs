/*
 * Creates one sign row per call from the itemObject prefab, under grid when it is set and under
 * scroll otherwise, then fills it with show and returns it.
 */
using UnityEngine;

public class ActGoldSignScrollView : DynamicScrollView {
		public GameObject itemObject;

		public GameObject addItem(ActivityData.GoldSignSign info) {
				GameObject child;
				GameObject go = itemObject;
				if (grid) {
						child = NGUITools.AddChild(grid.gameObject, go);
				} else {
						child = NGUITools.AddChild(scroll.gameObject, go);
				}
				ActGoldSignItem script = child.GetComponent<ActGoldSignItem>();
				script.show(info);
				return child;
		}
}
