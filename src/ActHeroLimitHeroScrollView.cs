using UnityEngine;

/// <summary>
/// The featured heroes: a head and a name for each.
/// </summary>
public class ActHeroLimitHeroScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(hero_info info)
    {
        GameObject item = NGUITools.AddChild(grid ? grid.gameObject : scroll.gameObject, itemObject);
        item.GetComponent<HeroBox>().show(info.model, info.quality, false);
        item.transform.Find("nameTxt").GetComponent<UILabel>().text = HeroConstants.getHeroName(info.name, info.quality);
        return item;
    }
}
