/*
 * Popup that reports a raised skill level and plays a scale tween plus a star sprite animation.
 * show fills the texts and starts the effects, and a click on the black backdrop closes the popup.
 */
using UnityEngine;
using LitJson;

public class HeroSkillSuccessPanel : BaseMonoBehaviour 
{
	public UILabel currentTxt;
	public UILabel nextTxt;
	public UISprite numSign;
	public GameObject black;
	private UILabel defaultTxt;
	public GameObject effect;
	public UISpriteAnimation winStar;

	public void Awake()
	{
		defaultTxt = transform.Find ("bg/txt").GetComponent<UILabel> ();
		defaultTxt.text = Manager.Language.GetString("ClickCloseTip");
		nextTxt.text = Manager.Language.GetString("HeroSkillSuccessPanel.nextTxt");
		UIEventListener.Get (black).onClick = OnClick;
	}
	private void OnClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Restarts the tween from its beginning on each call. The star hides itself through an
	/// onFinished handler that is added as one-shot, so it is removed after it fires.
	/// </summary>
	private void showEffect()
	{
		SoundUtils.PlaySFX("win");
		effect.SetActive (true);
		winStar.gameObject.SetActive (true);
		TweenScale ts = effect.GetComponent<TweenScale>();
		ts.duration = 0.5f;
		ts.delay = 0f;
		ts.enabled = true;
		ts.ResetToBeginning();
		ts.PlayForward();
		winStar.ResetToBeginning ();//重置
		winStar.Play ();
		EventDelegate.Add(winStar.onFinished, delegate() {
			winStar.gameObject.SetActive (false);
		}, true);
	}
	/// <summary>
	/// skillLevel picks the sprite by name; for example, 3 selects "3s". Both effect objects are
	/// switched off first, and showEffect then switches them back on.
	/// </summary>
	public void show(int skillLevel)
	{
		currentTxt.text = string.Format (Manager.Language.GetString ("HeroSkillSuccessPanel.currentTxt"), skillLevel);
		numSign.spriteName = skillLevel + "s";
		gameObject.SetActive (true);
		effect.SetActive (false);
		winStar.gameObject.SetActive (false);
		showEffect ();
	}


}
