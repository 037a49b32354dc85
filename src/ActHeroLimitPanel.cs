/*
 * Shows the limited-hero event. Each time it is enabled it hides the hero panel, shows the
 * background and asks for the event info, and the reply is stored in the activity data. The hero
 * button brings up the top bar and then the hero panel.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// The limited-hero event; its hero button opens the featured heroes over the top bar.
/// </summary>
public class ActHeroLimitPanel : BaseMonoBehaviour
{
    public GameObject bg;
    public GameObject heroBtn;
    public ActHeroLimitHeroPanel heroPanel;

    void Awake()
    {
        UIEventListener.Get(heroBtn).onClick = onClick;
    }

    void OnEnable()
    {
        heroPanel.gameObject.SetActive(false);
        bg.SetActive(true);
        // The callback is added only while enabled and removed in OnDisable, so a reply that
        // arrives after the panel closes is not stored by it.
        if (Socket)
        {
            Socket.addCallBack(CMD.ActHeroLimit_getinfo, onInfo);
            Socket.Send(CMD.ActHeroLimit_getinfo);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActHeroLimit_getinfo, onInfo);
        }
    }

    private void onInfo(JsonData msg)
    {
        Data.activity.initActHeroLimit(msg["data"]);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        main.showTopPanel();
        heroPanel.show();
    }
}
