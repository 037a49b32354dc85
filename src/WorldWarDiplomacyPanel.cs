/*
 * A diplomacy container with three child views: a member list, a diplomacy view and a marriage
 * board. show(type) activates the container, hides all three views, then brings up the one
 * matching the type. Awake caches the navigation buttons, their labels and the three child panel
 * components. The return button deactivates the whole container, and the handler's other branches
 * are empty.
 */
using UnityEngine;

public class WorldWarDiplomacyPanel : BaseMonoBehaviour
{
	private GameObject returnBtn;

	private GameObject returnBtn1;

	private GameObject returnBtn2;

	private GameObject returnBtn3;

	private UILabel Label1;

	private UILabel Label2;

	private UILabel Label3;

	private UILabel returnTxt;

    private WorldWarMemberlistPanel memberlistPanel;
    private WorldWarDipPanel dipPanel;
    private WorldWarMarriagePanel marriagePanel;

	/// <summary>
	/// Declared but not read or written by any method here.
	/// </summary>
	private int finnishBackType;

    /// <summary>
    /// Starts at 1 and is overwritten by every show call, so it holds the most recently requested
    /// view.
    /// </summary>
    private int _type = 1;

	private void Awake()
	{
		this.returnBtn = base.transform.Find("returnBtn").gameObject;
		this.returnBtn1 = base.transform.Find("ScrollView/btnGrid1/returnBtn1").gameObject;
		this.returnBtn2 = base.transform.Find("ScrollView/btnGrid1/returnBtn2").gameObject;
		this.returnBtn3 = base.transform.Find("ScrollView/btnGrid1/returnBtn3").gameObject;

		this.returnTxt = base.transform.Find("returnBtn/returnTxt").GetComponent<UILabel>();
		this.Label1=base.transform.Find("ScrollView/btnGrid1/returnBtn1/Label").GetComponent<UILabel>();
		this.Label2=base.transform.Find("ScrollView/btnGrid1/returnBtn2/Label").GetComponent<UILabel>();
		this.Label3=base.transform.Find("ScrollView/btnGrid1/returnBtn3/Label").GetComponent<UILabel>();
        // Each child view is read as a component on a named child. GetComponent returns null if
        // the component is absent, and show would then throw when it touches that field.
        this.memberlistPanel= base.transform.Find("memberlistPanel").GetComponent<WorldWarMemberlistPanel>();

        this.dipPanel = base.transform.Find("dipPanel").GetComponent<WorldWarDipPanel>();
        this.marriagePanel = base.transform.Find("marriagePanel").GetComponent<WorldWarMarriagePanel>();

        UIEventListener.Get(this.returnBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.returnBtn1).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.returnBtn2).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		
	}

	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Hiding the container also hides whichever child view is active, since they are its
		// descendants.
		if (go == this.returnBtn)
		{
			base.gameObject.SetActive(false);
		}
		else if (go == this.returnBtn1)
		{

		}
		else if (go == this.returnBtn2)
		{

		}
		else if (go == this.returnBtn3)
		{

		}
	}

	public void OnEnable()
	{

	}

	public void OnDisable()
	{

	}

	public void show(int type)
	{
		// Activation must come first. If this is the container's first activation, Awake runs
		// during this call and fills the child panel fields before the lines below use them.
		base.gameObject.SetActive(true);
		_type = type;
        // Hiding all three views before choosing one means switching from one type to another
        // never leaves two views visible. For example, show(2) after show(3) turns off the
        // marriage board and turns on the diplomacy view.
        memberlistPanel.gameObject.SetActive(false);
        dipPanel.gameObject.SetActive(false);
        marriagePanel.gameObject.SetActive(false);
        // Types 1, 2 and 3 show the member list, diplomacy and the marriage board; any other value
        // leaves all three hidden.
        switch (this._type)
		{
		case 1:
                memberlistPanel.show();
			break;
		case 2:
                dipPanel.gameObject.SetActive(true);
                dipPanel.show();
			break;
		case 3:
                marriagePanel.gameObject.SetActive(true);
			break;

		}
	}
}
