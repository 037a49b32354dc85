/*
 * Edits a union's notice, group text and join-check option. OnEnable registers the Union_modify
 * handler and fills the inputs from Data.knight. Save sends all three fields. Any reply hides the
 * panel and requests fresh union info.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;

public class KnightEditPanel : BaseMonoBehaviour
{
    public UIInput qqTxt;
    public UIInput descTxt;

    public UIToggle toggle1;
    public UIToggle toggle2;
    public UIToggle toggle3;

    public GameObject saveBtn;
    public GameObject cancelBtn;


    private UILabel preservationTxt;
    private UILabel cancelTxt;
    private UILabel noticeTxt;
	private UILabel examineTxt;
	private UILabel Content1;
	private UILabel Content2;
	private UILabel Content3;

    /// <summary>
    /// Localizes the labels, wires both buttons, and limits the notice input to 60 characters.
    /// </summary>
    void Awake()
    {
        preservationTxt = transform.Find("bg/OrangeBtn/preservationTxt").GetComponent<UILabel>();
        cancelTxt = transform.Find("bg/SkyBtn/cancelTxt").GetComponent<UILabel>();
        noticeTxt = transform.Find("bg/noticeTxt").GetComponent<UILabel>();
		examineTxt = transform.Find("bg/examineTxt").GetComponent<UILabel>();
		Content1 = transform.Find("checkBox/Content1").GetComponent<UILabel>();
		Content2 = transform.Find("checkBox/Content2").GetComponent<UILabel>();
		Content3 = transform.Find("checkBox/Content3").GetComponent<UILabel>();
        preservationTxt.text = Manager.Language.GetString("KnightEditPanel.preservationTxt");
        cancelTxt.text = Manager.Language.GetString("KnightEditPanel.cancelTxt");
        noticeTxt.text = Manager.Language.GetString("KnightFormationPanel.notice");
		examineTxt.text = Manager.Language.GetString("KnightEditPanel.examineTxt");
		Content1.text = Manager.Language.GetString("KnightEditPanel.Content1");
		Content2.text = Manager.Language.GetString("KnightEditPanel.Content2");
		Content3.text = Manager.Language.GetString("KnightEditPanel.Content3");
        UIEventListener.Get(saveBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
        descTxt.characterLimit = 60;
    }

    public void OnEnable()
    {
        // The inputs are filled only when a socket exists.
        if (Socket)
        {
            Socket.addCallBack(CMD.Union_modify, onInfo);
            show();
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.Union_modify, onInfo);
        }
    }

    /// <summary>
    /// Reacts to every Union_modify reply without reading it.
    /// </summary>
    void onInfo(JsonData msg)
    {
        gameObject.SetActive(false);
        Socket.Send(CMD.Union_getinfo);
    }

    public void show()
    {
        descTxt.value = Data.knight.notice;
        qqTxt.value = Data.knight.group;

        // The check option is applied after a 0.1-second delay rather than immediately.
        ToolKit.delayCall(0.1f, () =>
        {
            setCheckType(Data.knight.check);
        });
    }

    /// <summary>
    /// Any click other than save closes the panel without sending anything.
    /// </summary>
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (saveBtn == go)
        {
            JsonData send = new JsonData();
            send["notice"] = descTxt.value;
            send["check"] = getCheckType();
            send["group"] = qqTxt.value;
            Socket.Send(CMD.Union_modify, send);
        }
        else
        {
            gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// toggle2 is tested before toggle3, and the result falls back to 1 when neither is set, so
    /// toggle1 alone yields 1.
    /// </summary>
    public int getCheckType()
    {
        if (toggle2.value)
        {
            return 2;
        }
        else if (toggle3.value)
        {
            return 3;
        }

        return 1;
    }

    /// <summary>
    /// Reverses getCheckType; any value other than 2 or 3 selects toggle1.
    /// </summary>
    public void setCheckType(int value)
    {
        if (value == 2)
        {
            toggle2.value = true;
        }
        else if (value == 3)
        {
            toggle3.value = true;
        }
        else
        {
            toggle1.value = true;
        }
    }
}
