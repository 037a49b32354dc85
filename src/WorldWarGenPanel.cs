/*
 * A mail category menu. Awake finds a return button and four mail buttons inside a scroll view,
 * along with their labels, and wires all five to one click handler. The handler plays the click
 * sound, then either hides the menu for return or logs which mail button was pressed.
 */
using UnityEngine;

public class WorldWarGenPanel : BaseMonoBehaviour
{
	private GameObject returnBtn;

	private GameObject mailBtn1;

	private GameObject mailBtn2;

	private GameObject mailBtn3;

	private GameObject mailBtn4;

	private UILabel Label1;

	private UILabel Label2;

	private UILabel Label3;

	private UILabel Label4;

	private UILabel returnTxt;

	private void Awake()
	{
		this.InitPanel();
	}

	/// <summary>
	/// The mail buttons and their labels live under ScrollView/btnGrid1. Each label is the child
	/// named Label inside its button.
	/// </summary>
	private void InitPanel()
	{
		this.returnBtn = base.transform.Find("returnBtn").gameObject;
		this.mailBtn1 = base.transform.Find("ScrollView/btnGrid1/mailBtn1").gameObject;
		this.mailBtn2 = base.transform.Find("ScrollView/btnGrid1/mailBtn2").gameObject;
		this.mailBtn3 = base.transform.Find("ScrollView/btnGrid1/mailBtn3").gameObject;
		this.mailBtn4 = base.transform.Find("ScrollView/btnGrid1/mailBtn4").gameObject;

		this.Label1=base.transform.Find("ScrollView/btnGrid1/mailBtn1/Label").GetComponent<UILabel>();
		this.Label2=base.transform.Find("ScrollView/btnGrid1/mailBtn2/Label").GetComponent<UILabel>();
		this.Label3=base.transform.Find("ScrollView/btnGrid1/mailBtn3/Label").GetComponent<UILabel>();
		this.Label4=base.transform.Find("ScrollView/btnGrid1/mailBtn4/Label").GetComponent<UILabel>();
		this.returnTxt = base.transform.Find("returnBtn/returnTxt").GetComponent<UILabel>();

		// Each assignment replaces the listener's previous onClick, so every button triggers
		// exactly this handler.
		UIEventListener.Get(this.returnBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.mailBtn1).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.mailBtn2).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.mailBtn3).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.mailBtn4).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
	}

	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Identity comparison against the cached fields decides the branch. Only the first match
		// runs.
		if (go == this.returnBtn)
		{
			// Deactivating the menu keeps its cached references, since Awake does not run again
			// when it is shown later.
			base.gameObject.SetActive(false);
		}
		else if (go == this.mailBtn1)
		{
			Debug.Log(this.mailBtn1);
		}
		else if (go == this.mailBtn2)
		{
			Debug.Log(this.mailBtn2);
		}
		else if (go == this.mailBtn3)
		{
			Debug.Log(this.mailBtn3);
		}
		else if (go == this.mailBtn4)
		{
			Debug.Log(this.mailBtn4);
		}
	}
}
