/*
 * Action dialog for one alliance member, opened from a member row with that member's name and
 * position. The toggles select an action. okBtn checks them in a fixed order and then sends
 * WorldWar_op at once, asks for confirmation, or opens the transfer sub-panel. The sub-panel's
 * confirm button sends operation type 2 only when the typed text is exactly "8". Each operation
 * takes the target uid from the member panel's selectItem, which the member row sets before
 * opening this dialog, and closes the dialog after sending.
 */
using UnityEngine;
using LitJson;

public class Wow3UnionEditPanel : BaseMonoBehaviour
{
    public UIToggle box1;
    public UIToggle box2;
    public UIToggle box3;
    public UIToggle box4;
    public UIToggle box5;
    public UIToggle box6;
    public GameObject closeBtn;
    public GameObject okBtn;
    public UILabel descTxt;
    public UILabel num1;
    public UILabel num2;
    public UILabel num3;
    public UIInput inputTxt;
    public GameObject orangeBtn;
    public GameObject onBtn;
    public GameObject closeBtn2;
    /// <summary>
    /// Child object holding the confirmation sub-panel. Its labels are found by path in Awake, and
    /// onBtn and closeBtn2 both hide it.
    /// </summary>
    public GameObject Wow3UnionTransferPanel;
	
	private UILabel titleTxt;
    private UILabel orangeTxt;
	private UILabel Content1;
	private UILabel Content2;
	private UILabel Content3;
	private UILabel Content4;
	private UILabel Content5;
	private UILabel Content6;
    private UILabel Content11;
    private UILabel Content22;
    private UILabel Content33;
    private UILabel Content44;
    private UILabel Content55;
    private UILabel Content66;
    private UILabel titleTxt2;
    private UILabel tipTxt;
	private UILabel closeTxt;
	private UILabel okTxt;
	
    public Wow3UnionMemberPanel panel;

    void Awake()
    {
		titleTxt = transform.Find("Sprite/Label").GetComponent<UILabel>();
        orangeTxt = orangeBtn.transform.Find("Label").GetComponent<UILabel>();
		Content1 = box1.transform.Find("Content").GetComponent<UILabel>();
		Content2 = box2.transform.Find("Content").GetComponent<UILabel>();
		Content3 = box3.transform.Find("Content").GetComponent<UILabel>();
		// The lookups pair Content4 with box6 and Content6 with box4, so each text appears on that
		// box. No Content2 label is looked up under box4.
		Content4 = box6.transform.Find("Content").GetComponent<UILabel>();
		Content5 = box5.transform.Find("Content").GetComponent<UILabel>();
		Content6 = box4.transform.Find("Content").GetComponent<UILabel>();
        Content11 = box1.transform.Find("Content2").GetComponent<UILabel>();
        Content22 = box2.transform.Find("Content2").GetComponent<UILabel>();
        Content33 = box3.transform.Find("Content2").GetComponent<UILabel>();
        Content44 = box6.transform.Find("Content2").GetComponent<UILabel>();
        Content55 = box5.transform.Find("Content2").GetComponent<UILabel>();
        titleTxt2 = Wow3UnionTransferPanel.transform.Find("Sprite/Label").GetComponent<UILabel>();
        tipTxt = Wow3UnionTransferPanel.transform.Find("bg/tipTxt").GetComponent<UILabel>();
        closeTxt = Wow3UnionTransferPanel.transform.Find("bg/noBtn/Label").GetComponent<UILabel>();
        okTxt = Wow3UnionTransferPanel.transform.Find("bg/OrangeBtn/Label").GetComponent<UILabel>();

        titleTxt.text = Manager.Language.GetString("Wow3UnionEditPanel.titleTxt");
        orangeTxt.text = Manager.Language.GetString("BtnEnsure");
		Content1.text = Manager.Language.GetString("Wow3UnionEditPanel.Content1");
		Content2.text = Manager.Language.GetString("Wow3UnionEditPanel.Content2");
		Content3.text = Manager.Language.GetString("Wow3UnionEditPanel.Content3");
		Content4.text = Manager.Language.GetString("Wow3UnionEditPanel.Content4");
		Content5.text = Manager.Language.GetString("Wow3UnionEditPanel.Content5");
		Content6.text = Manager.Language.GetString("Wow3UnionEditPanel.Content6");
        Content11.text = Manager.Language.GetString("Wow3UnionEditPanel.Content11");
        Content22.text = Manager.Language.GetString("Wow3UnionEditPanel.Content22");
        Content33.text = Manager.Language.GetString("Wow3UnionEditPanel.Content33");
        Content44.text = Manager.Language.GetString("Wow3UnionEditPanel.Content44");
        Content55.text = Manager.Language.GetString("Wow3UnionEditPanel.Content55");
        titleTxt2.text = Manager.Language.GetString("Wow3UnionEditPanel.titleTxt2");
        tipTxt.text = Manager.Language.GetString("Wow3UnionEditPanel.tipTxt");
        closeTxt.text = Manager.Language.GetString("BtnCancel");
		okTxt.text = Manager.Language.GetString("BtnEnsure");

		UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(orangeBtn).onClick = onClick;
        UIEventListener.Get(onBtn).onClick = onClick;
        UIEventListener.Get(closeBtn2).onClick = onClick;

    }
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
        else if (go == okBtn)
        {
            // Only the first checked toggle is acted on, in the order box1, box5, box4, box3,
            // box2, box6. If none is checked, nothing is sent and the dialog stays open. box1,
            // box3, box2 and box6 send type 1 with General, Elite, Preparation and Carefree
            // respectively.
            if (box1.value)
            {
                operation(1,(int)WorldWarData.Wow3UnionMemberGroup.General);
                
            }
            else if (box5.value)
            {
                // box5 sends nothing itself; it opens the transfer sub-panel, whose confirm button
                // sends type 2.
                Wow3UnionTransferPanel.gameObject.SetActive(true);
            }
            else if (box4.value)
            {
                // box4 sends type 3, without pos, only after the player confirms in the dialog.
                Dialog.show(Manager.Language.GetString("Wow3UnionEditPanel.box4.1"), string.Format(Manager.Language.GetString("Wow3UnionEditPanel.box4.2")),
                    (bool yes) =>
                    {
                        if (yes)
                            operation(3,0);
                    });
                
            }
            else if (box3.value)
            {
                operation(1, (int)WorldWarData.Wow3UnionMemberGroup.Elite);
            }
            else if (box2.value)
            {
                operation(1, (int)WorldWarData.Wow3UnionMemberGroup.Preparation);

            }
            else if (box6.value)
            {
                operation(1, (int)WorldWarData.Wow3UnionMemberGroup.Carefree);
            }
        }
        else if (go == orangeBtn)
        { 
            // Any text other than exactly "8" shows a localized tip and sends nothing.
            if(inputTxt.value == "8")
            {
                operation(2,0);
            }
            else
            {
                Tip.show(Manager.Language.GetString("Wow3UnionEditPanel.orangeBtn"), 20);
            }
        }
        else if (go == onBtn || go == closeBtn2)
        {
            Wow3UnionTransferPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the WorldWar_op request. The type selects the action, and pos is added only when it
    /// is non-zero, so types 2 and 3 send no pos. For example, operation(1, Elite) sends type 1,
    /// Elite's value and the selected member's uid. The dialog closes right after sending, without
    /// waiting for a reply.
    /// </summary>
    void operation(int type, int pos)
    {
       JsonData data = new JsonData();
       data["type"] = type;
        if (pos != 0)
        {
            data["pos"] = pos;
        }
        data["uid"] = panel.selectItem._info.uid;
        Socket.Send(CMD.WorldWar_op, data);
        gameObject.SetActive(false);
    }
    public void show(string name, int _pos)
    {
        gameObject.SetActive(true);

        // Both positions are reset to fixed coordinates first, so the +70 shift below does not add
        // up across repeated show calls.
        box5.gameObject.transform.localPosition = new Vector3(-207, -30, 0);
        box4.gameObject.transform.localPosition = new Vector3(-207, -100,0);
        // For a member already in Carefree, box6 hides and box5 and box4 move up 70 units to close
        // the gap. For example, box5 goes from y -30 to 40.
        box6.gameObject.SetActive(_pos != (int)WorldWarData.Wow3UnionMemberGroup.Carefree);
        if (_pos == (int)WorldWarData.Wow3UnionMemberGroup.Carefree)
        {
            box5.gameObject.transform.localPosition = new Vector3(box5.gameObject.transform.localPosition.x, box5.gameObject.transform.localPosition.y + 70, 0);
            box4.gameObject.transform.localPosition = new Vector3(box4.gameObject.transform.localPosition.x, box4.gameObject.transform.localPosition.y + 70, 0);
        }
        descTxt.text = string.Format(Manager.Language.GetString("Wow3UnionEditPanel.descTxt"), name);
        // The sub-panel always starts closed, even if it was open when the dialog was last hidden.
        Wow3UnionTransferPanel.gameObject.SetActive(false);
        textup();
    }

    public void textup()
    {
        // Shows the current counts from Data.worldWar against caps of 1, 2 and 2 written here as
        // literals. For example, position2 = 1 gives "(1/2)".
        num1.text = string.Format("({0}/1)", Data.worldWar.position1);
        num2.text = string.Format("({0}/2)", Data.worldWar.position2);
        num3.text = string.Format("({0}/2)", Data.worldWar.position3);
    }
    
}
