/*
 * One row in the alliance territory list. show copies a city's name, level, coordinates, type
 * label and country into the row and keeps the coordinates. Clicking the underlined position hides
 * the parent screen and moves the world-war map to that spot.
 */
using UnityEngine;

public class Wow3Union0ccupyManorItem : BaseMonoBehaviour {
    /// <summary>
    /// Map coordinates saved by show for the position button; both stay 0 until show runs.
    /// </summary>
    int x;
    int y;
    public GameObject parent;

    private UILabel nameTxt;
    private UILabel levelTxt;
    private UILabel durTxt;
    private GameObject posBtn;
    private UILabel posTxt;
    private UILabel armyTxt;
    void Awake() {
        InitPanel();
    }

    private void InitPanel() {
        nameTxt = transform.Find("nameTxt").GetComponent<UILabel>();
        levelTxt = transform.Find("typeTxt").GetComponent<UILabel>();
        durTxt = transform.Find("durTxt").GetComponent<UILabel>();
        posTxt = transform.Find("posBtn/posTxt").GetComponent<UILabel>();
        armyTxt = transform.Find("armyTxt").GetComponent<UILabel>();
        posBtn = transform.Find("posBtn").gameObject;
        UIEventListener.Get(posBtn).onClick = onMouseClick;

    }

    void onMouseClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == posBtn) {
            // The alliance screen (parent) is hidden before jumping so the world-war panel shows
            // the chosen position.
            parent.SetActive(false);
            main.showWorldWarPos(x, y);
            main.showWorldWarPanel();
        }
    }

    public void OnEnable() {

    }

    public void OnDisable() {

    }

    
	public void show (WorldWarData.AllianceCityInfo info) {
        gameObject.SetActive(true);
        x = info.x;
        y = info.y;
        nameTxt.text = info.name;
        levelTxt.text = string.Format("Lv.{0}", info.level);
        posTxt.text = string.Format("[u]({0},{1})[/u]", x, y);
        // Type numbers map to labels out of order: 1 uses manorTypeTxt4, 2 uses 5, 3 uses 3 and 4
        // uses 2, which matches the filter buttons in the occupy panel. Any other type leaves the
        // label's previous text.
        switch (info.type) {
            case 1:
                armyTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt4");
                break;
            case 2:
                armyTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt5");
                break;
            case 3:
                armyTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt3");
                break;
            case 4:
                armyTxt.text = Manager.Language.GetString("Wow3Union0ccupyPanel.manorTypeTxt2");
                break;
        }
        durTxt.text = info.country;
	}
}
