/*
 * A private message popup with six buttons and five top-level labels, all found by direct child
 * name in Awake. Every button is wired to the same handler, which plays the click sound first and
 * then checks the clicked object against each cached button in turn. Close deactivates the panel.
 * The five other buttons (black, reply, delete, refuse, agree) only write their button to the log.
 */
using UnityEngine;

public class WorldWarDetprivatePanel : BaseMonoBehaviour
{
	private GameObject closeBtn;

	private GameObject blackBtn;

	private GameObject replyBtn;

	private GameObject deleteBtn;

	private GameObject refuseBtn;

	private GameObject agreeBtn;

	private UILabel nameTxt;

	private UILabel bydetectTxt;

	private UILabel modmaneTxt;

	private UILabel contentTxt;

	private UILabel timeTxt;

	private void Awake()
	{
		this.InitPanel();
	}

	/// <summary>
	/// All eleven lookups are direct children with no nested path. One missing name throws and
	/// leaves every later field null.
	/// </summary>
	private void InitPanel()
	{
		this.closeBtn = base.transform.Find("closeBtn").gameObject;
		this.blackBtn = base.transform.Find("blackBtn").gameObject;
		this.replyBtn = base.transform.Find("replyBtn").gameObject;
		this.deleteBtn = base.transform.Find("deleteBtn").gameObject;
		this.refuseBtn = base.transform.Find("refuseBtn").gameObject;
		this.agreeBtn = base.transform.Find("agreeBtn").gameObject;

		this.nameTxt = base.transform.Find("nameTxt").GetComponent<UILabel>();
		this.bydetectTxt=base.transform.Find("bydetectTxt").GetComponent<UILabel>();
		this.modmaneTxt=base.transform.Find("modmaneTxt").GetComponent<UILabel>();
		this.contentTxt=base.transform.Find("contentTxt").GetComponent<UILabel>();
		this.timeTxt=base.transform.Find("timeTxt").GetComponent<UILabel>();
		

		// Registration order does not matter, since the handler picks its branch by comparing
		// references, not by call order.
		UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.blackBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.replyBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.deleteBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.refuseBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.agreeBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
	}

	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// The else-if chain ends at the first match. A click from an object that is not one of the
		// six buttons plays the sound and does nothing more.
		if (go == this.closeBtn)
		{
			base.gameObject.SetActive(false);
		}
		else if (go == this.blackBtn)
		{
			Debug.Log(this.blackBtn);
		}
		else if (go == this.replyBtn)
		{
			Debug.Log(this.replyBtn);
		}
		else if (go == this.deleteBtn)
		{
			Debug.Log(this.deleteBtn);
		}
		else if (go == this.refuseBtn)
		{
			Debug.Log(this.refuseBtn);
		}
		else if (go == this.agreeBtn)
		{
			Debug.Log(this.agreeBtn);
		}
	}

	public void OnEnable()
	{

	}

	public void OnDisable()
	{

	}
}
