using LitJson;
using UnityEngine;

/// <summary>
/// The king war: its first page leads to the land war (the sign-up until the guild has signed up,
/// then the land page and its bracket) or to the emperor's bracket.
/// </summary>
public class KnightWarPanel : BaseMonoBehaviour
{
    private GameObject firstPanel;
    private GameObject landPanel;
    private KnightWarSignPanel signPanel;
    private KnightWarDuelPanel duelPanel;

    void Awake()
    {
        firstPanel = transform.Find("firstPanel").gameObject;
        landPanel = transform.Find("landPanel").gameObject;
        signPanel = subPanel<KnightWarSignPanel>("signPanel");
        duelPanel = subPanel<KnightWarDuelPanel>("duelPanel");
        UIEventListener.Get(transform.Find("firstPanel/landBtn").gameObject).onClick = onClick;
        UIEventListener.Get(transform.Find("firstPanel/emperorBtn").gameObject).onClick = onClick;
        UIEventListener.Get(transform.Find("firstPanel/closeBtn").gameObject).onClick = onClick;
        UIEventListener.Get(transform.Find("landPanel/duelBtn").gameObject).onClick = onClick;
        UIEventListener.Get(transform.Find("landPanel/backBtn").gameObject).onClick = onClick;
    }

    /// <summary>
    /// Each opening asks for the sign-up state (areas, closing time, whether signed up).
    /// </summary>
    void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.KingWar_getinfo, onInfo);
            Socket.Send(CMD.KingWar_getinfo);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.KingWar_getinfo, onInfo);
        }
    }

    void onInfo(JsonData msg)
    {
        Data.kingwar.initInfo(msg["data"]);
    }

    /// <summary>
    /// The sub-panel starts hidden, so that it wakes and asks for its data only when shown.
    /// </summary>
    private T subPanel<T>(string name) where T : Component
    {
        GameObject go = transform.Find(name).gameObject;
        go.SetActive(false);
        return go.GetComponent<T>();
    }

    private void hideAll()
    {
        firstPanel.SetActive(false);
        landPanel.SetActive(false);
        signPanel.gameObject.SetActive(false);
        duelPanel.gameObject.SetActive(false);
    }

    public void showFirstPanel()
    {
        hideAll();
        firstPanel.SetActive(true);
    }

    public void showLandPanel()
    {
        hideAll();
        if (Data.kingwar.check == 1)
        {
            landPanel.SetActive(true);
        }
        else
        {
            signPanel.show();
        }
    }

    /// <summary>
    /// Opens the bracket of the type: 1 the land's, 2 the emperor's.
    /// </summary>
    public void showDuelPanel(int type)
    {
        hideAll();
        duelPanel.type = type;
        duelPanel.gameObject.SetActive(true);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go.name == "landBtn")
        {
            showLandPanel();
        }
        else if (go.name == "emperorBtn")
        {
            showDuelPanel(2);
        }
        else if (go.name == "duelBtn")
        {
            showDuelPanel(1);
        }
        else if (go.name == "backBtn")
        {
            showFirstPanel();
        }
        else
        {
            main.hideKnightWarPanel();
            main.showIndexPanel();
        }
    }
}
