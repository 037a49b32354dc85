/*
 * Draws one bracket slot: a member's avatar, name, good and bad counts, server and union tag, or
 * placeholder text when empty. Tapping the slot toggles a menu with an attack-card button and a
 * look button, scaled in and out by a 0.2-second tween. The panel fills slots through show and
 * showNone. The slot uses the panel's selectPlayer so only one menu stays open, and uses its type
 * and cardOKPanel for playing a card. The box collider is switched off during tweens, on empty
 * slots and on the local player's own slot.
 */
using UnityEngine;
using LitJson;

public class KnightWarDuelPlayer : BaseMonoBehaviour {

    public KnightWarDuelPanel duelPanel;
    private BaseAvatar avatar;

    private UILabel heroNameTxt;
    private GameObject loseSign;

    private UILabel goodTxt;
    private UILabel badTxt;

    private UILabel severTxt;
    private UILabel knightTxt;


    private GameObject menu;

    private GameObject cardBtn;
    private GameObject lookBtn;

    private GameObject noneSign;

    /// <summary>
    /// Null while the slot shows a placeholder. The panel's uid lookups and final-winner checks
    /// rely on this.
    /// </summary>
    public KingWarData.RaceMemberInfo _info;

    private bool menuShow;

    private bool initAwake = false;

    void Awake()
    {
        if (initAwake)
            return;
        avatar = transform.Find("Avatar").GetComponent<BaseAvatar>();
        heroNameTxt = transform.Find("heroNameTxt").GetComponent<UILabel>();
        loseSign = transform.Find("loseSign").gameObject;

        goodTxt = transform.Find("goodTxt").GetComponent<UILabel>();
        badTxt = transform.Find("badTxt").GetComponent<UILabel>();

        severTxt = transform.Find("severTxt").GetComponent<UILabel>();
        knightTxt = transform.Find("knightTxt").GetComponent<UILabel>();

        menu = transform.Find("menu").gameObject;
        cardBtn = transform.Find("menu/atkBtn").gameObject;
        lookBtn = transform.Find("menu/lookBtn").gameObject;
        noneSign = transform.Find("noneSign").gameObject;

        UIEventListener.Get(cardBtn).onClick = onClick;
        UIEventListener.Get(lookBtn).onClick = onClick;
        UIEventListener.Get(gameObject).onClick = onClick;
        initAwake = true;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == cardBtn)
        {
            // Without cards, playing one only shows a tip and the card panel stays closed.
            if (Data.kingwar.race.cardList.Count == 0)
            {
                Tip.show(Manager.Language.GetString("CardOKPanel.tip"), 20);
                return;
            }
            duelPanel.cardOKPanel.show(_info,duelPanel.type);
        }
        else if (go == lookBtn)
        {
            main.showPlayerInfoPanel(_info.uid);
        }
        else if (go == gameObject)
        {
            // The previously selected slot is closed only if its menu is still active.
            if (duelPanel.selectPlayer != this)
            {
                if (duelPanel.selectPlayer != null && duelPanel.selectPlayer.menu.activeSelf)
                {
                    duelPanel.selectPlayer.hideMenu();
                }
                duelPanel.selectPlayer = this;
            }

            // menuShow changes only when a tween finishes. Taps in between are blocked by the
            // disabled collider.
            if (menuShow)
            {
                hideMenu();
            }
            else
            {
                showMenu();
            }
        }
    }

    public void show(KingWarData.RaceMemberInfo info)
    {
        if (!initAwake)
            Awake();

        _info = info;
        loseSign.SetActive(false);
        menuShow = false;
        menu.SetActive(false);
        // A member with no uid becomes an empty-seat placeholder, and showNone clears the _info
        // set just above.
        if (string.IsNullOrEmpty(info.uid))
        {
            showNone("[FFFF00]空位");
        }
        else
        {
            // The local player's own slot cannot be tapped, so its menu never opens.
            GetComponent<BoxCollider>().enabled = info.uid != Data.role.uid;

            avatar.gameObject.SetActive(true);
            goodTxt.gameObject.SetActive(true);
            badTxt.gameObject.SetActive(true);

            severTxt.gameObject.SetActive(true);
            knightTxt.gameObject.SetActive(true);
            noneSign.SetActive(false);

            heroNameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);
            avatar.show(info.mod);

            goodTxt.text = info.good.ToString();
            badTxt.text = info.bad.ToString();
            // Zero counts are hidden rather than shown as 0.
            goodTxt.gameObject.SetActive(info.good != 0);
            badTxt.gameObject.SetActive(info.bad != 0);

            severTxt.text = info.server;
            knightTxt.text = string.Format("★{0}★", info.union_short);
            loseSign.SetActive(info.died == 1);
        }
    }

    public void showNone(string str)
    {
        _info = null;
        loseSign.SetActive(false);
        avatar.gameObject.SetActive(false);
        goodTxt.gameObject.SetActive(false);
        badTxt.gameObject.SetActive(false);

        knightTxt.gameObject.SetActive(false);
        severTxt.gameObject.SetActive(false);
        noneSign.SetActive(true);

        GetComponent<BoxCollider>().enabled = false;
        heroNameTxt.text = str;
        // Only the two placeholder texts close the menu. Other texts leave it as it is.
        if (str == "[FFFF00]待定" || str == "[FFFF00]空位")
        {
            hideMenu();
        }
    }

    public void showMenu()
    {
        menu.SetActive(true);
        // The collider stays off until the open tween finishes, so a second tap cannot interrupt
        // it.
        GetComponent<BoxCollider>().enabled = false;
        menu.transform.localScale = new Vector3(0, 0, 0);
        TweenScale tween = MovieUtils.getComponent<TweenScale>(menu);
        tween.delay = 0;
        tween.duration = 0.2f;
        tween.from = Vector3.zero;
        tween.to = Vector3.one;
        tween.ResetToBeginning();
        tween.PlayForward();
        // The tween is reused, so old finish callbacks are cleared. The new one is added as
        // one-shot.
        tween.onFinished.Clear();
        EventDelegate.Add(tween.onFinished, () =>
        {
            menuShow = true;
            GetComponent<BoxCollider>().enabled = true;
        }, true);
    }

    public void hideMenu()
    {
        GetComponent<BoxCollider>().enabled = false;

        TweenScale tween = MovieUtils.getComponent<TweenScale>(menu);
        tween.delay = 0;
        tween.duration = 0.2f;
        // Starting from the current scale lets a hide begun mid-open shrink smoothly from where
        // the menu is.
        tween.from = menu.transform.localScale;
        tween.to = Vector3.zero;
        tween.ResetToBeginning();
        tween.PlayForward();
        tween.onFinished.Clear();
        EventDelegate.Add(tween.onFinished, () =>
        {
            menuShow = false;
            menu.SetActive(false);
            // An empty slot (showNone) stays untappable.
            GetComponent<BoxCollider>().enabled = _info != null;
        }, true);
    }
}
