/*
 * A resource detail popup that finds three buttons and seven labels by child path in Awake. It
 * routes all three buttons into one handler that plays the click sound before branching. The okTxt
 * label is nested under okBtn, and the time, subtitle and digital labels under a Sprite container.
 */
using UnityEngine;

public class WorldWarDetresourcesPanel : BaseMonoBehaviour
{
	private GameObject closeBtn;

	private GameObject deleteBtn;

	private GameObject okBtn;

	private UILabel coordinateTxt;

	private UILabel modmaneTxt;

	private UILabel okTxt;

	private UILabel timeTxt;

	private UILabel SubtitleTxt1;

	private UILabel SubtitleTxt2;

	private UILabel digitalTxt;

	private void Awake()
	{
		this.InitPanel();
	}

	/// <summary>
	/// A missing child makes Transform.Find return null, and the following .gameObject or
	/// GetComponent call throws. Every path here must match the hierarchy exactly.
	/// </summary>
	private void InitPanel()
	{
		this.closeBtn = base.transform.Find("closeBtn").gameObject;
		this.deleteBtn = base.transform.Find("deleteBtn").gameObject;
		this.okBtn = base.transform.Find("okBtn").gameObject;

		this.coordinateTxt = base.transform.Find("coordinateTxt").GetComponent<UILabel>();
		this.modmaneTxt=base.transform.Find("modmaneTxt").GetComponent<UILabel>();
		this.okTxt=base.transform.Find("okBtn/okTxt").GetComponent<UILabel>();
		this.timeTxt=base.transform.Find("Sprite/timeTxt").GetComponent<UILabel>();
		this.SubtitleTxt1=base.transform.Find("Sprite/SubtitleTxt1").GetComponent<UILabel>();
		this.SubtitleTxt2=base.transform.Find("Sprite/SubtitleTxt2").GetComponent<UILabel>();
		this.digitalTxt=base.transform.Find("Sprite/digitalTxt").GetComponent<UILabel>();
	
		// onClick is assigned, not added to, so this handler replaces anything the listener held
		// before.
		UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.deleteBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.okBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
	}
	
	/// <summary>
	/// Close deactivates the panel; delete and ok only write their button to the log.
	/// </summary>
	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == this.closeBtn)
		{
			// Awake is not repeated on reactivation, so the references cached above survive
			// closing and reopening.
			base.gameObject.SetActive(false);
		}
		else if (go == this.deleteBtn)
		{
			Debug.Log(this.deleteBtn);
		}
		else if (go == this.okBtn)
		{
			Debug.Log(this.okBtn);
		}
	}

	public void OnEnable()
	{

	}

	public void OnDisable()
	{

	}
}
