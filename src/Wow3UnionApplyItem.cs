/*
 * Displays one alliance row in the apply list and lets the player apply to it, withdraw the
 * application, or open its detail panel by clicking the name. Clicking apply or cancel stores the
 * chosen type on this row, registers the row as the owning panel's selectItem, and sends
 * WorldWar_apply with that type and the alliance id. The panel's reply handler then calls
 * apply(type) on the selected row to swap the buttons. show fills the labels from the server info
 * and sets the starting button state from info.apply.
 */
using UnityEngine;
using LitJson;

public class Wow3UnionApplyItem : BaseMonoBehaviour
{
	public UILabel nameTxt;
	public UILabel levelTxt;
	public UILabel memberTxt;
	public UILabel cityTxt;

	public GameObject applyBtn;
	public GameObject cancelBtn;
	private UILabel applyBtnTxt;
	private UILabel cancelBtnTxt;

	public GameObject applyTxt;

    public Wow3UnionApplyPanel panel;
    /// <summary>
    /// Holds the info last passed to show; onClick reads its id, so show must run before any click.
    /// </summary>
    public WorldWarData.AllianceCheckInfo _info;
    public int type; //1 申请  2 取消申请
    void Awake()
    {
        applyBtnTxt = applyBtn.transform.Find("Label").GetComponent<UILabel>();
		cancelBtnTxt = cancelBtn.transform.Find("Label").GetComponent<UILabel>();

		applyBtnTxt.text = Manager.Language.GetString("Wow3RankingPanel.applyTxt");
		cancelBtnTxt.text = Manager.Language.GetString("BtnCancel");

		UIEventListener.Get(applyBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
        // The name label is clickable too; show wraps the name in NGUI underline markup to mark it
        // as a link.
        UIEventListener.Get(nameTxt.gameObject).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (applyBtn == go)
        {
            type = 1;
            // Setting selectItem before sending lets the panel's WorldWar_apply callback find the
            // row to update; if another row is clicked before the reply arrives, the later row
            // receives the update.
            panel.selectItem = this;
            JsonData data = new JsonData();
            data["type"] = 1;
            data["id"] = _info.id;
            Socket.Send(CMD.WorldWar_apply, data);            
        }
        else if (cancelBtn == go)
        {
            type = 2;
            panel.selectItem = this;
            JsonData data = new JsonData();
            data["type"] = 2;
            data["id"] = _info.id;
            Socket.Send(CMD.WorldWar_apply, data);
        }
        else if (nameTxt.gameObject == go)
        {
            main.showWow3UnionPanel(_info.id);
        }
    }
    public void show(WorldWarData.AllianceCheckInfo info)
    {
        gameObject.SetActive(true);
        _info = info;
        nameTxt.text ="[u]"+ info.name;
        levelTxt.text = info.level;

        memberTxt.text = string.Format("{0}/{1}", info.num, info.max);

        // An apply value of 1 gives the pending layout: the cancel button and applied marker show
        // and the apply button hides. Any other value gives the reverse.
        if (info.apply == 1)
        {
            cancelBtn.gameObject.SetActive(true);
            applyTxt.gameObject.SetActive(true);
            applyBtn.gameObject.SetActive(false);
        }
        else
        {
            cancelBtn.gameObject.SetActive(false);
            applyTxt.gameObject.SetActive(false);
            applyBtn.gameObject.SetActive(true);
        }
        // A city of 0 skips the lookup and leaves cityTxt unchanged; any other value must be a key
        // of Cache.WowCityMapList.
        if (info.city != 0)
        {
            wow_city_map city = Cache.WowCityMapList[info.city];
            cityTxt.text = city.name;
            
        }
        
    }
    /// <summary>
    /// Called by the panel once the server answers WorldWar_apply. A type of 1 gives the same
    /// pending layout as show; any other value restores the apply button.
    /// </summary>
    public void apply(int _type)
    {
        if (_type == 1)
        {
            cancelBtn.gameObject.SetActive(true);
            applyTxt.gameObject.SetActive(true);
            applyBtn.gameObject.SetActive(false);
        }
        else
        {
            cancelBtn.gameObject.SetActive(false);
            applyTxt.gameObject.SetActive(false);
            applyBtn.gameObject.SetActive(true);
        }
        
    }
}
