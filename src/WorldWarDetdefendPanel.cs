/*
 * A defence report popup whose Awake fills twenty-four label fields and two buttons from fixed
 * child paths, then sends both buttons' clicks to one handler. The labels come from three groups:
 * top-level texts, a Resources container, and a Warreport section with two parallel sides,
 * nameTxt1 and nameTxt2. Each side holds children with the same names. The handler plays the click
 * sound, hides the panel for close, and only logs for delete.
 */
using UnityEngine;

public class WorldWarDetdefendPanel : BaseMonoBehaviour
{
	private GameObject closeBtn;

	private GameObject deleteBtn;

	private UILabel titleTxt;

	private UILabel coordinateTxt;

	private UILabel enemyTxt;

	private UILabel promptTxt;

	private UILabel quantityTxt;

	private UILabel timeTxt;

	private UILabel quantity1;

	private UILabel quantity2;

	private UILabel quantity3;

	private UILabel nameTxt1;

	private UILabel nameTxt2;

	private UILabel coordinateTxt1;

	private UILabel damageTxt;

	private UILabel informationTxt1;

	private UILabel informationTxt2;

	private UILabel informationTxt3;

	private UILabel informationTxt4;

	private UILabel informationTxt5;

	/// <summary>
	/// Fields ending in 2 mirror the first side's fields but read from the Warreport/nameTxt2
	/// subtree. For example, coordinateTxt12 is the child named coordinateTxt1 under nameTxt2, not
	/// a separate name in the hierarchy.
	/// </summary>
	private UILabel coordinateTxt12;

	private UILabel damageTxt2;

	private UILabel informationTxt12;

	private UILabel informationTxt22;

	private UILabel informationTxt32;

	private UILabel informationTxt42;

	private UILabel informationTxt52;

	private void Awake()
	{
		this.InitPanel();
	}

	/// <summary>
	/// Every lookup needs its child to exist. A missing path gives null from Transform.Find, and
	/// GetComponent on it throws, which stops setup before the click handlers are attached.
	/// </summary>
	private void InitPanel()
	{
		this.closeBtn = base.transform.Find("closeBtn").gameObject;
		this.deleteBtn = base.transform.Find("deleteBtn").gameObject;

		this.titleTxt = base.transform.Find("titleTxt").GetComponent<UILabel>();
		this.coordinateTxt=base.transform.Find("coordinateTxt").GetComponent<UILabel>();
		this.enemyTxt=base.transform.Find("enemyTxt").GetComponent<UILabel>();
		this.promptTxt=base.transform.Find("promptTxt").GetComponent<UILabel>();
		// Five labels live under the Resources container: a quantity, a time and three numbered
		// quantities.
		this.quantityTxt=base.transform.Find("Resources/quantityTxt").GetComponent<UILabel>();
		this.timeTxt=base.transform.Find("Resources/timeTxt").GetComponent<UILabel>();
		this.quantity1=base.transform.Find("Resources/quantity1").GetComponent<UILabel>();
		this.quantity2=base.transform.Find("Resources/quantity2").GetComponent<UILabel>();
		this.quantity3=base.transform.Find("Resources/quantity3").GetComponent<UILabel>();
		this.nameTxt1=base.transform.Find("Warreport/nameTxt1").GetComponent<UILabel>();
		this.nameTxt2=base.transform.Find("Warreport/nameTxt2").GetComponent<UILabel>();
		// The seven labels from here down to informationTxt5 are children of nameTxt1, so their
		// paths pass through a label object rather than a plain container.
		this.coordinateTxt1=base.transform.Find("Warreport/nameTxt1/coordinateTxt1").GetComponent<UILabel>();
		this.damageTxt=base.transform.Find("Warreport/nameTxt1/damageTxt").GetComponent<UILabel>();
		this.informationTxt1=base.transform.Find("Warreport/nameTxt1/informationTxt1").GetComponent<UILabel>();
		this.informationTxt2=base.transform.Find("Warreport/nameTxt1/informationTxt2").GetComponent<UILabel>();
		this.informationTxt3=base.transform.Find("Warreport/nameTxt1/informationTxt3").GetComponent<UILabel>();
		this.informationTxt4=base.transform.Find("Warreport/nameTxt1/informationTxt4").GetComponent<UILabel>();
		this.informationTxt5=base.transform.Find("Warreport/nameTxt1/informationTxt5").GetComponent<UILabel>();
		// The same seven child names are read again under nameTxt2. Keeping the two sides named
		// alike lets one set of names describe both, with only the parent segment differing.
		this.coordinateTxt12=base.transform.Find("Warreport/nameTxt2/coordinateTxt1").GetComponent<UILabel>();
		this.damageTxt2=base.transform.Find("Warreport/nameTxt2/damageTxt").GetComponent<UILabel>();
		this.informationTxt12=base.transform.Find("Warreport/nameTxt2/informationTxt1").GetComponent<UILabel>();
		this.informationTxt22=base.transform.Find("Warreport/nameTxt2/informationTxt2").GetComponent<UILabel>();
		this.informationTxt32=base.transform.Find("Warreport/nameTxt2/informationTxt3").GetComponent<UILabel>();
		this.informationTxt42=base.transform.Find("Warreport/nameTxt2/informationTxt4").GetComponent<UILabel>();
		this.informationTxt52=base.transform.Find("Warreport/nameTxt2/informationTxt5").GetComponent<UILabel>();

		// Only these two buttons are registered, so no other object in the panel reaches
		// onMouseClick.
		UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
		UIEventListener.Get(this.deleteBtn).onClick = new UIEventListener.VoidDelegate(this.onMouseClick);
	}

	private void onMouseClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == this.closeBtn)
		{
			// Hides the whole popup; the cached labels persist because Awake does not run again
			// when it reappears.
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
