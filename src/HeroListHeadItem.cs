/*
 * Shows one hero head in a list from a hero_info record, and a click opens the card panel for that
 * record.
 */
using UnityEngine;
public class HeroListHeadItem : BaseMonoBehaviour
{
	public UISprite major;

	public UISprite classSign;

	public HeroBox hero;

	public UILabel nameTxt;

	public GameObject newSign;

	public GameObject kingSign;

	public hero_info info;

	public void Awake()
	{
		UIEventListener.Get(base.gameObject).onClick = onClick;
	}

	private void onClick(GameObject go)
	{
		main.showCardPanel(info);
	}

	public void OnEnable()
	{
	}

	public void OnDisable()
	{
	}

	/// <summary>
	/// A null record hides the hero box and the type sprite. The name, the new and king markers and
	/// the class sprite keep their old values. The markers show only when their field equals 1.
	/// </summary>
	public void show(hero_info hinfo, bool isMovie = false)
	{
		info = hinfo;
		hero.gameObject.SetActive(info != null);
		major.gameObject.SetActive(info != null);
		if (info != null)
		{
			hero.show(info.model, info.appraise, isMovie);
			major.spriteName = "type" + info.weapon_type;
			nameTxt.text = HeroConstants.getHeroName(hinfo);
			newSign.SetActive(hinfo.is_new == 1);
			kingSign.SetActive(hinfo.king_limit == 1);
			classSign.spriteName = HeroConstants.getClassStr(hinfo);
		}
	}
}
