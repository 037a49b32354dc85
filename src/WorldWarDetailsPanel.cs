/*
 * A detail popup whose Awake caches its three buttons and seven labels from fixed child paths,
 * then routes every button's click into a single handler. The handler plays the click sound and
 * tells the buttons apart by object identity. Close hides the panel; delete and ok only write
 * their button to the log.
 */
using UnityEngine;

public class WorldWarDetailsPanel : BaseMonoBehaviour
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
	/// A path with a slash reaches a nested child, such as okTxt under okBtn. Transform.Find
	/// returns null when a path is missing, so a renamed child makes this method throw before any
	/// click handler is attached.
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
	
		// Assigning onClick replaces any delegate the listener already held, so this handler is
		// the only one these buttons fire.
		UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.deleteBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.okBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
	}
	
	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// The check is by reference, so a click matches a branch only if it comes from one of the
		// cached objects registered above.
		if (go == this.closeBtn)
		{
			// Deactivating the panel does not make Awake run again when it is shown later, so the
			// cached references stay valid across close and reopen.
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
