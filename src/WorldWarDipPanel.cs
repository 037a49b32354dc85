/*
 * A diplomacy sub-view. Awake caches four buttons and six labels, and sends every button's click
 * to one handler. That handler plays the click sound for any of the four buttons and then enters
 * an empty branch. WorldWarDiplomacyPanel activates this object and then calls show when asked for
 * type 2.
 */
using UnityEngine;

public class WorldWarDipPanel : BaseMonoBehaviour
{
	private GameObject modifyBtn;

	private GameObject sendBtn;

	private GameObject littleBtn1;

	private GameObject littleBtn2;

	private UILabel modifyTxt;

	private UILabel sendTxt;

	private UILabel titleTxt;

	private UILabel nameTxt;

	private UILabel promptTxt;

	private UILabel promptTxt1;

	private void Awake()
	{
		this.InitPanel();
	}

	private void InitPanel()
	{
		this.modifyBtn = base.transform.Find("modifyBtn").gameObject;
		this.sendBtn = base.transform.Find("sendBtn").gameObject;
		this.littleBtn1 = base.transform.Find("littleBtn1").gameObject;
		this.littleBtn2 = base.transform.Find("littleBtn2").gameObject;

		// modifyTxt and sendTxt are labels nested inside their buttons, so they move and hide with
		// them.
		this.modifyTxt = base.transform.Find("modifyBtn/modifyTxt").GetComponent<UILabel>();
		this.sendTxt=base.transform.Find("sendBtn/sendTxt").GetComponent<UILabel>();
		this.titleTxt=base.transform.Find("titleTxt").GetComponent<UILabel>();
		this.sendTxt=base.transform.Find("sendBtn/sendTxt").GetComponent<UILabel>();
		this.nameTxt=base.transform.Find("nameTxt").GetComponent<UILabel>();
		this.promptTxt=base.transform.Find("promptTxt").GetComponent<UILabel>();
		// The child here is named promptTxt and sits under the promptTxt label, so the path
		// repeats the name. This field is the inner label, not the outer one.
		this.promptTxt1=base.transform.Find("promptTxt/promptTxt").GetComponent<UILabel>();
		

		// All four buttons share one delegate. The handler can only tell them apart through the
		// fields cached above.
		UIEventListener.Get(this.modifyBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.sendBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.littleBtn1).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.littleBtn2).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
	}

	private void onMouseClick(GameObject go)
	{
		// The sound plays before the branch check, so every registered click is audible even
		// though no branch changes state.
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == this.modifyBtn)
		{

		}
		else if (go == this.sendBtn)
		{

		}
		else if (go == this.littleBtn1)
		{

		}
		else if (go == this.littleBtn2)
		{

		}
	}

	public void OnEnable()
	{

	}

	public void OnDisable()
	{

	}

	/// <summary>
	/// The caller activates this object before calling show. If that is the first activation, Awake
	/// has already run, so the cached references are set when this is entered.
	/// </summary>
	public void show()
	{

	}
}
