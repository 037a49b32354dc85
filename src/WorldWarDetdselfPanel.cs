/*
 * A detection notice popup that caches two buttons and four labels in Awake, and sends both
 * buttons to one click handler. The handler plays a sound, deactivates the panel on close, and
 * only logs on delete.
 */
using UnityEngine;

public class WorldWarDetdselfPanel : BaseMonoBehaviour
{
	private GameObject closeBtn;

	private GameObject deleteBtn;

	private UILabel titleTxt;

	private UILabel bydetectTxt;

	private UILabel nameTxt;

	private UILabel coordinateTxt1;

	private void Awake()
	{
		this.InitPanel();
	}

	/// <summary>
	/// The name and coordinate labels sit under a Sprite child. Any missing path throws here,
	/// before the listeners are set.
	/// </summary>
	private void InitPanel()
	{
		this.closeBtn = base.transform.Find("closeBtn").gameObject;
		this.deleteBtn = base.transform.Find("deleteBtn").gameObject;

		this.titleTxt = base.transform.Find("titleTxt").GetComponent<UILabel>();
		this.bydetectTxt=base.transform.Find("bydetectTxt").GetComponent<UILabel>();
		this.nameTxt=base.transform.Find("Sprite/nameTxt").GetComponent<UILabel>();
		this.coordinateTxt1=base.transform.Find("Sprite/coordinateTxt1").GetComponent<UILabel>();

		UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.deleteBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
	}

	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// Buttons are told apart by reference against the fields cached in InitPanel.
		if (go == this.closeBtn)
		{
			base.gameObject.SetActive(false);
		}
		else if (go == this.deleteBtn)
		{
			Debug.Log(this.deleteBtn);
		}
	}

	public void OnEnable()
	{

	}

	public void OnDisable()
	{

	}
}
