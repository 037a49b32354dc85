/*
 * Shows one slot of the wish board: its reward box and whether it has been claimed. done 0 gives
 * the normal sprite, done 1 the had sprite with the claimed mark, and other values leave both as
 * they were; the wish panel drives the light child and reads _info and _index.
 */
using UnityEngine;

public class ActGoldWishItem : BaseMonoBehaviour {
		private ItemBox itemBox;
		public GameObject getSign;
		public GameObject light;
		public UISprite icon;

		public ActivityData.GoldSignWish _info;
		public int _index;

		private bool initAwake = false;

		void Awake() {
				if (initAwake) {
						return;
				}
				itemBox = transform.Find("ItemBox").GetComponent<ItemBox>();
				getSign = transform.Find("getSign").gameObject;
				light = transform.Find("light").gameObject;
				icon = transform.GetComponent<UISprite>();
				initAwake = true;
		}

		public void show(ActivityData.GoldSignWish info, int index) {
				if (!initAwake) {
						Awake();
				}
				_info = info;
				_index = index;
				switch (info.done) {
				case 0: {
						getSign.SetActive(false);
						icon.spriteName = "normal";
						break;
				}
				case 1: {
						getSign.SetActive(true);
						icon.spriteName = "had";
						break;
				}
				default:
						break;
				}
				
				itemBox.show(ResInfo.str2item(info.res), true);
				
		}
}
