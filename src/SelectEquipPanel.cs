/*
 * Opens over the main background and lists every bag item of one equip_type as rows ordered by
 * cpi, with a count line; hide reverses both steps. EquipPanel opens it with a slot name and tab,
 * and its socket replies close it.
 */
using UnityEngine;
using System.Collections;

public class SelectEquipPanel : BaseMonoBehaviour {
    public GameObject returnBtn;
    public EquipScrollView scroll;
    public UILabel countTxt;

    public GameObject mainBg;

    private UILabel title;
    public void Awake() {
      title =transform.Find ("bg1/title").GetComponent<UILabel> ();
      title.text = Manager.Language.GetString ("SelectEquipPanel.title",string.Empty);
        UIEventListener.Get(returnBtn).onClick = this.onClick;
    }

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        this.hide();
    }

    /// <summary>
    /// Old rows are removed before new ones are added. Each row gets its sorted position, so the
    /// highest-cpi item is index 0 and owns the guide binding.
    /// </summary>
    public void show(string type, int nowMajor) {
        gameObject.SetActive(true);
        mainBg.SetActive(false);

        ArrayList list = Data.bag.getAllEquipByType(type);
        list.Sort(new OrderCompare());

        int count = list.Count;
        scroll.removeItems();
        for (int j = 0; j < count; j++) {
            scroll.addItem((ItemInfo)list[j], nowMajor, j);
        }
        scroll.Reposition();
      countTxt.text = string.Format(Manager.Language .GetString ("SelectEquipPanel.countTxt" ,string.Empty),count);
    }

    public void hide() {
        gameObject.SetActive(false);
        mainBg.SetActive(true);
    }

    /// <summary>
    /// 按战力从高到低排序
    /// </summary>
    class OrderCompare : IComparer {
        /// <summary>
        /// Returns Y minus X, so a higher cpi sorts first. For example, X at 50 and Y at 90 gives
        /// 40, placing Y before X.
        /// </summary>
        public int Compare(object x, object y) {
            ItemInfo infoX = (ItemInfo)x;
            ItemInfo infoY = (ItemInfo)y;
            return infoY.cpi - infoX.cpi;
        }
    }
}
