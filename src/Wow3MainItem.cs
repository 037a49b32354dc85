/*
 * Shows one troop slot: the leader hero's avatar and name, the troop state, speed, power and
 * soldier count, and an overlay when the slot is locked. Awake caches the children once, guarded
 * by initAwake, and show calls Awake itself, so show also works if it runs before Unity's Awake.
 * showLock blanks the slot and sets isLock. Later show calls keep applying isLock to the overlay.
 */
using UnityEngine;

public class Wow3MainItem : BaseMonoBehaviour
{
    UILabel heroNameTxt;
    BaseAvatar avatar;
    UILabel speedTxt;
    UILabel powerTxt;
    UILabel troopTxt;
    UILabel stateTxt;
    UILabel numberTxt;
    public GameObject black;
    public UILabel blackTxt;

    public WorldWarData.NewTroopInfo _info;
    public bool isLock = false;

    /// <summary>
    /// Prevents the children from being cached twice when show has already run Awake before Unity
    /// does.
    /// </summary>
    bool initAwake = false;
    void Awake()
    {
        if (initAwake) return;
        heroNameTxt = transform.Find("heroNameTxt").GetComponent<UILabel>();
        speedTxt = transform.Find("speedTxt").GetComponent<UILabel>();
        powerTxt = transform.Find("powerTxt").GetComponent<UILabel>();
        troopTxt = transform.Find("troopTxt").GetComponent<UILabel>();
        stateTxt = transform.Find("stateTxt").GetComponent<UILabel>();
        numberTxt = transform.Find("numberTxt").GetComponent<UILabel>();
        black = transform.Find("black").gameObject;
        blackTxt = black.transform.Find("Label").GetComponent<UILabel>();
        avatar = transform.Find("Avatar").GetComponent<BaseAvatar>();
        initAwake = true;

    }

    public void show(WorldWarData.NewTroopInfo info)
    {
        if(!initAwake)
            Awake();
        _info = info;

        // The overlay follows isLock, which only showLock sets. show never clears it.
        black.SetActive(isLock);

        // The localized format receives the troop id as its first argument.
        blackTxt.text = string.Format(Manager.Language.GetString("Wow3MainItem.blackTxt"), _info.id);

        numberTxt.text = info.id.ToString();

        HeroInfo heroInfo = null;
        // Searches linearly for the hero whose pid equals the troop's leader. heroInfo is reset to
        // null after each miss, so it is non-null after the loop only when a match was found.
        for (int i = 0; i < Data.hero.heroList.Count; i++)
        {
            heroInfo = Data.hero.heroList[i] as HeroInfo;
            if (heroInfo.pid == info.leader)
            {
                break;
            }
            heroInfo = null;
        }
        if (heroInfo!=null)
        {
            avatar.show(heroInfo.mod);
            heroNameTxt.text = HeroConstants.getHeroName(heroInfo.name,heroInfo.quality);
        }
        else
        {
			// With no matching hero the avatar's atlas is cleared and the name is blanked.
			avatar.model.atlas = null;
			heroNameTxt.text =string.Empty;
        }

	   stateTxt.gameObject.SetActive(true);
		switch (info.state) {
		case 0:
			// For state 0, the text shows only when the troop has a leader, and a nonzero place
			// replaces it with the 01 text. States 1 to 3 each have their own string. Any other
			// state keeps whatever text the label already had.
			stateTxt.text = _info.leader != 0 ? Manager.Language.GetString ("Wow3TroopState.0") : string.Empty;
			if (_info.place != 0) {
				stateTxt.text = Manager.Language.GetString ("Wow3TroopState.01");
			}
				break;
		case 1:
			stateTxt.text = Manager.Language.GetString ("Wow3TroopState.1");
				break;
		case 2:
			stateTxt.text = Manager.Language.GetString ("Wow3TroopState.2");
				break;
		case 3:
			stateTxt.text = Manager.Language.GetString ("Wow3TroopState.3");
				break;
		default:
				break;
		}
        speedTxt.text = info.speed.ToString();
        powerTxt.text = info.power.ToString();
        troopTxt.text = string.Format("{0} {1}", Manager.Language.GetString("Wow3ArmyPanel.troopsTxt"), info.num);
    }

    public void showLock()
    {
        isLock = true;
        black.SetActive(true);
        heroNameTxt.text = string.Empty;
        speedTxt.text = "0";
        powerTxt.text = "0";
        troopTxt.text = string.Format("{0} {1}", Manager.Language.GetString("Wow3ArmyPanel.troopsTxt"), 0);
        avatar.model.atlas = null;
        stateTxt.text = string.Empty;
        numberTxt.text = string.Empty;
    }

}
