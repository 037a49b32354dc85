/*
 * Shows one troop row with the name of the hero whose pid matches the troop leader, or an empty
 * name if none matches, and an icon picked from the troop state.
 */
using UnityEngine;

public class WorldWarTroopItem : BaseMonoBehaviour {
	
	UILabel nameTxt;
	UISprite iconSp;
	public WorldWarData.WarListInfo _info;
	/// <summary>
	/// Guards setup so that show can call Awake itself when it has not yet run.
	/// </summary>
	bool initAwake=false;
	
	override protected void Awake() {
		if(initAwake)	return;
		
		InitPanel ();
		
		initAwake = true;
	}
	
	void InitPanel()
	{
		nameTxt = this.transform.Find("nameTxt").GetComponent<UILabel>();
		iconSp = this.transform.Find("iconSp").GetComponent<UISprite>();
		
	}
	
	public void show(WorldWarData.WarListInfo info)
	{
		if(!initAwake)
		{
			Awake();
		}
		
		_info = info;
		
		gameObject.SetActive(true);
		
		HeroInfo heroInfo = null;
		
		for(int i=0;i<Data.hero.heroList.Count;i++)
		{
			heroInfo = (HeroInfo)Data.hero.heroList[i];
			// heroInfo is cleared on each miss, so it is null when no hero matches.
			if(heroInfo.pid == info.leader)
				break;
			heroInfo = null;
		}
		
		nameTxt.text = heroInfo != null ? heroInfo.name : string.Empty;
		
		// State 0 sets Garrison only when place is nonzero; with place 0 the sprite stays as it
		// was. States outside 0 to 5 clear the sprite.
		switch(info.state)
		{
		case 0:
			if(info.place != 0)
			{
				iconSp.spriteName  = "Garrison";
			}
			break;
		case 1:
			iconSp.spriteName = "rapid march";
			break;
		case 2:
			iconSp.spriteName = "attack a city";
			break;
		case 3:
			iconSp.spriteName = "rapid march";
			break;
		case 4:
			iconSp.spriteName = "hoarding1x";
			break;
		case 5:
			iconSp.spriteName = "Garrison";
			break;
		default:
			iconSp.spriteName = string.Empty;
			break;
		}
		
	}

}
