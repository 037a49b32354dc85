/*
 * A popup for an enemy report. Awake caches two buttons plus fourteen labels: a title and a
 * coordinate at the top level, and the rest under a Sprite container, including seven numbered
 * information lines. Both buttons call one click handler, which plays the click sound. Close
 * deactivates the panel, and delete only logs the button.
 */
using UnityEngine;

public class WorldWarDetenemyPanel : BaseMonoBehaviour
{
	private GameObject closeBtn;

	private GameObject deleteBtn;

	private UILabel titleTxt;

	private UILabel coordinateTxt;

	private UILabel coordinateTxt1;

	private UILabel nameTxt;

	private UILabel timeTxt;

	private UILabel troopinTxt;

	private UILabel ResourcesinTxt;

	private UILabel informationTxt1;

	private UILabel informationTxt2;

	private UILabel informationTxt3;

	private UILabel informationTxt4;

	private UILabel informationTxt5;

	private UILabel informationTxt6;

	private UILabel informationTxt7;

	private void Awake()
	{
		this.InitPanel();
	}

	private void InitPanel()
	{
		// The two buttons are resolved first with .gameObject, which throws if either child is
		// absent.
		this.closeBtn = base.transform.Find("closeBtn").gameObject;
		this.deleteBtn = base.transform.Find("deleteBtn").gameObject;

		this.titleTxt = base.transform.Find("titleTxt").GetComponent<UILabel>();
		this.coordinateTxt=base.transform.Find("coordinateTxt").GetComponent<UILabel>();
		// coordinateTxt1 under Sprite is a different object from coordinateTxt at the top level.
		// The two fields must keep their distinct paths.
		this.coordinateTxt1=base.transform.Find("Sprite/coordinateTxt1").GetComponent<UILabel>();
		this.nameTxt=base.transform.Find("Sprite/nameTxt").GetComponent<UILabel>();
		this.timeTxt=base.transform.Find("Sprite/timeTxt").GetComponent<UILabel>();
		this.troopinTxt=base.transform.Find("Sprite/troopinTxt").GetComponent<UILabel>();
		this.ResourcesinTxt=base.transform.Find("Sprite/ResourcesinTxt").GetComponent<UILabel>();
		// Each of these lookups requires its child to exist, and a missing one throws here.
		this.informationTxt1=base.transform.Find("Sprite/informationTxt1").GetComponent<UILabel>();
		this.informationTxt2=base.transform.Find("Sprite/informationTxt2").GetComponent<UILabel>();
		this.informationTxt3=base.transform.Find("Sprite/informationTxt3").GetComponent<UILabel>();
		this.informationTxt4=base.transform.Find("Sprite/informationTxt4").GetComponent<UILabel>();
		this.informationTxt5=base.transform.Find("Sprite/informationTxt5").GetComponent<UILabel>();
		this.informationTxt6=base.transform.Find("Sprite/informationTxt6").GetComponent<UILabel>();
		this.informationTxt7=base.transform.Find("Sprite/informationTxt7").GetComponent<UILabel>();

		// Assignment rather than += means a second InitPanel call would still leave exactly one
		// handler per button.
		UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.deleteBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
	}

	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == this.closeBtn)
		{
			// Only close changes state; the panel stays hidden until some other code activates it
			// again.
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
