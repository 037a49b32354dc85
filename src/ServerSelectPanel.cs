/*
 * Both buttons share one click handler that tells them apart by sender. Enter checks the shown
 * server, connects, and sends the version and login requests. Change rebuilds a list of every
 * server, and each list item calls showServerInfo. showServerInfo must run before enter, because
 * enter reads _info; it also hides the list, so picking a server closes it.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// The server to enter: the one shown, or one picked from the list. Entering connects the socket to
/// that server and logs in.
/// </summary>
public class ServerSelectPanel : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public UILabel stateTxt;
    public UISprite stateSp;
    public GameObject enterBtn;
    public GameObject changeBtn;
    public UIGrid listGrid;
    public GameObject listItem;

    private ServerInfo _info;

    void Awake()
    {
        UIEventListener.Get(enterBtn).onClick = onClick;
        UIEventListener.Get(changeBtn).onClick = onClick;
        // listItem is only a template for cloning, and the list starts hidden.
        listItem.SetActive(false);
        listGrid.gameObject.SetActive(false);
    }

    public void showServerInfo(ServerInfo info)
    {
        _info = info;
        gameObject.SetActive(true);
        listGrid.gameObject.SetActive(false);
        nameTxt.text = info.title;
        stateTxt.text = ServerInfo.getStatusStr(info.status, info.open, info.date);
        stateSp.spriteName = ServerInfo.getStatusIconStr(info.status, info.open);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == enterBtn)
        {
            enter();
        }
        else if (go == changeBtn)
        {
            showList();
        }
    }

    private void showList()
    {
        for (int i = listGrid.transform.childCount - 1; i >= 0; i--)
        {
            // DestroyImmediate removes the old items at once; a deferred Destroy would leave them
            // in place for Reposition below.
            DestroyImmediate(listGrid.transform.GetChild(i).gameObject);
        }
        listGrid.gameObject.SetActive(true);
        for (int i = 0; i < Data.serverAllList.Count; i++)
        {
            // serverAllList is indexed as a non-generic list, so each entry is cast back to
            // ServerInfo.
            ServerInfo info = (ServerInfo)Data.serverAllList[i];
            GameObject item = NGUITools.AddChild(listGrid.gameObject, listItem);
            item.SetActive(true);
            item.name = "server" + i;
            item.transform.Find("nameTxt").GetComponent<UILabel>().text = info.title;
            // info is declared inside the loop, so each lambda holds its own server rather than
            // the last one.
            UIEventListener.Get(item).onClick = (go) => showServerInfo(info);
        }
        listGrid.Reposition();
    }

    /// <summary>
    /// Connects the socket to the shown server; a tip says so when it can't.
    /// </summary>
    public bool connect()
    {
        if (!Socket.connect(_info.server))
        {
            Tip.show(Manager.Language.GetString("ServerSelectPanel.connectFail"));
            return false;
        }
        return true;
    }

    private void enter()
    {
        // A server whose open is "3" gets only the closed tip, and no connection is tried.
        if (_info.open == "3")
        {
            Tip.show(Manager.Language.GetString("ServerSelectPanel.closed"));
            return;
        }
        if (!connect())
        {
            return;
        }
        // The version request goes out before the login, on the socket just connected. The login
        // message becomes JsonData through a round trip via JSON text.
        Socket.Send(CMD.Role_version);
        Socket.Send(CMD.Role_logins, JsonMapper.ToObject(JsonMapper.ToJson(Manager.loginMsg)));
    }
}
