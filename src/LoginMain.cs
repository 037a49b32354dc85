/*
 * Runs the login scene. It logs in automatically or through a debug form, downloads and parses the
 * compressed server list, preselects a server, and handles the socket login reply. That reply
 * triggers a client version check, an optional resource cache sync that reports progress, and then
 * either the intro movie and role creation or role setup and a move to the Index stage. HTTP
 * requests share the single w field and are polled with InvokeRepeating, while retries use Invoke
 * with method names as strings, so renaming those methods silently breaks the loop. Socket
 * callbacks are added in OnEnable and removed in OnDisable, which also cancels every pending
 * Invoke. LoginMsg and TakenTools build the MD5-based tokens and URL signs, and ServerInfo maps
 * server status codes to icons and labels.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Security.Cryptography;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using LitJson;

public class LoginMain : BaseMonoBehaviour
{
    /// <summary>
    /// Parent under which the WaitingPanel, NoticePanel and CreatePanel prefabs are instantiated.
    /// </summary>
    public Transform parent;
    public UIInput username;
    /// <summary>
    /// In debug login its value is used as the channel name for SetChannel and getServerState, and
    /// it is saved under the userpsw key.
    /// </summary>
    public UIInput password;
    public UIInput gameurl;
    public UIFont font;
    public UIButton testBtn;
    public UIButton outBtn;
    public UIButton debugBtn;
    public UIButton reportBtn;
    public UIButton loginBtn;
    public MobileMovie movie;
    public GameObject plane;
    private CreatePanel create;
    private NoticePanel notice;
    private WaitingPanel waiting;

    public GameObject black;
    public GameObject bg;
    public GameObject debugObj;

    public UITexture logo;
    public UITexture logo2;
    public UITexture loading;

    public BanquanPanel banquanPanel;
    public ServerSelectPanel serverSelect;

    private string channelName;
    private string userNameStr;

    /// <summary>
    /// The one request polled by checkServerState and checkServerList; each getServerList call
    /// replaces it, so only one list request can be tracked at a time.
    /// </summary>
    private WWW w;
    /// <summary>
    /// Set to true by LoginAndGetServer and cleared by getServerState, so showCheckLogin reveals
    /// the login button only while no login reply has come back.
    /// </summary>
    private bool checkLogin = false;

    /// <summary>
    /// Static, so the cn_characters asset is loaded at most once per process even when the scene is
    /// reloaded.
    /// </summary>
    private static string chineseTxt = null;
    public UILabel showInfo;
    public UILabel versionTxt;
    public UILabel userTxt;
    public UILabel showTxt;
    public UILabel qqTxt;
    public UILabel testText;
    public UILabel loadingTipTxt;
    public UITexture logoMask;
    public UITexture noLogoBg;
    public UILabel tipTxt;

    private UILabel userTxt1;
    private UILabel channelTxt;
    private UILabel skip;

    #region 国际化需要改的字段

    /// <summary>
    /// The "data" object of the last Role_logins reply; SetLoadingPercentage reads it when the
    /// cache sync ends, so loginCallBack must assign it before starting the sync.
    /// </summary>
    private JsonData dic;
    /// <summary>
    /// Dot counter for showGetInfoTxt; it cycles through 1 to 3.
    /// </summary>
    private int getCount = 0;

    #endregion

    /// <summary>
    /// Labels are found by hierarchy path under bg and the scene's "UI Root"; if a path changes,
    /// Find returns null and GetComponent throws here.
    /// </summary>
    private void InitPanel()
    {
        userTxt1 = bg.transform.Find("debugObj/username/Label").GetComponent<UILabel>();
        channelTxt = bg.transform.Find("debugObj/passwordTxt/password/Label").GetComponent<UILabel>();

        Transform uiManager = GameObject.Find("UI Root").transform;
        skip = uiManager.Find("skipBtn/Label").GetComponent<UILabel>();

        InitDefaultUIlabel();
    }

    private void InitDefaultUIlabel()
    {
        userTxt1.text = Manager.Language.GetString("LoginMain.userTxt1");
        channelTxt.text = Manager.Language.GetString("LoginMain.channelTxt");
        skip.text = Manager.Language.GetString("LoginMain.skip");
    }

    public new void Start()
    {
        DG.Tweening.DOTween.Init();
        debugBtn.gameObject.SetActive(!GlobalTools.isBanshu);
        password.gameObject.SetActive(!GlobalTools.isBanshu);
        banquanPanel.show(showEnterGame);
        gameurl.gameObject.SetActive(!GlobalTools.isBanshu);
    }

    public void Awake()
    {
        // When GotoInitDate returns false, nothing below runs, so no click handlers are
        // registered.
        if (!GlobalTools.GotoInitDate()) return;
        InitPanel();
        UIEventListener.Get(outBtn.gameObject).onClick = onClick;
        UIEventListener.Get(debugBtn.gameObject).onClick = onClick;
        UIEventListener.Get(reportBtn.gameObject).onClick = onClick;
        UIEventListener.Get(loginBtn.gameObject).onClick = onClick;

        black.SetActive(false);
        debugObj.SetActive(false);
        serverSelect.gameObject.SetActive(false);

        Cache = null;
        Tip.removeAllTips();

        //回到登录需要清除数据
        Data.clearAllData();
        noLogoBg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Forces every character in cn_characters into the dynamic font texture. It assigns them to a
    /// throwaway label, requests them from the font, logs the texture size and then destroys the
    /// label at once.
    /// </summary>
    public void FixBrokenWord()
    {
        if (string.IsNullOrEmpty(chineseTxt))
        {
            TextAsset ta = Resources.Load("cn_characters") as TextAsset;
            chineseTxt = "" + ta;
        }
        UILabel label = NGUITools.AddChild(this.gameObject, testText.gameObject).GetComponent<UILabel>();
        label.text = chineseTxt;
        font.dynamicFont.RequestCharactersInTexture(chineseTxt);
        Texture tex = font.material.mainTexture;
        Debuger.Log(string.Format("texture:{0}   {1}", tex.width, tex.height));

        DestroyImmediate(label.gameObject);
    }

    /// <summary>
    /// Scheduled 3 seconds after automatic login; the button appears only if checkLogin is still
    /// true and the SDK reports no login.
    /// </summary>
    public void showCheckLogin()
    {
        if (checkLogin && !BralezaSDK.isLogin)
        {
            loginBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// outBtn and loginBtn both call LoginGame; the report button sends the notice request over the
    /// existing socket or connects first through serverSelect.
    /// </summary>
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == outBtn.gameObject)
        {
            LoginGame();
        }
        else if (go == debugBtn.gameObject)
        {
            debugEnter();
        }
        else if (go == reportBtn.gameObject)
        {
            // Before entering, the notice is asked of the shown server.
            if (Socket.isConnected || serverSelect.connect())
            {
                Socket.Send(CMD.Notice_getinfo, null);
            }
        }
        else if (loginBtn.gameObject == go)
        {
            LoginGame();
        }
    }

    /// <summary>
    /// Callback given to Manager.login. It stops the dot animation, keeps channel and user name in
    /// fields so the delayed retries can reuse them, copies the channel into loginMsg.channelEx and
    /// requests the server list.
    /// </summary>
    private void getServerState(string channel, string userName)
    {
        CancelInvoke("showGetInfoTxt");
        showTxt.gameObject.SetActive(false);
        userTxt.text =string.Format(Manager.Language.GetString("LoginMain.userTxt"),userName);
        checkLogin = false;
        loginBtn.gameObject.SetActive(false);
        channelName = channel;
        userNameStr = userName;
        Manager.loginMsg.channelEx = channel;
        getServerListDelay();
    }


    /// <summary>
    /// Handles a polled server-state reply. A network error or negative val retries after 2
    /// seconds; an unparsable body, ok == 1 or val == 0 goes on to the server list. A positive val
    /// keeps retrying every 2 seconds and shows val in a WaitingPanel, so val 3 opens the panel
    /// with 3. The panel is destroyed only once ok == 1.
    /// </summary>
    private void checkServerState()
    {
        if (w.isDone)
        {
            CancelInvoke("checkServerState");
            if (w.error != null)
            {
                showInfo.text = string.Format(Manager.Language.GetString("LoginMain.showInfo2"),w.error);
                Invoke("getServerStateDelay", 2f);
            }
            else
            {
                Debuger.Log(string.Format(Manager.Language.GetString("LoginMain.showInfo3"),w.text));
                showInfo.text = Manager.Language.GetString("LoginMain.showInfo4");
                ServerState state = JsonUtility.FromJson<ServerState>(w.text);
                if (state == null)
                {
                    getServerListDelay();
                    return;
                }
                if (state.ok == 1)
                {
                    if (waiting != null)
                    {
                        Destroy(waiting.gameObject);
                        waiting = null;
                    }
                    getServerListDelay();
                }
                else
                {
                    if (state.val < 0)
                    {
                        Invoke("getServerStateDelay", 2f);
                        showInfo.text =Manager.Language.GetString("LoginMain.showInfo5");
                    }
                    else
                    {
       
                        if (state.val == 0)
                        {
                            getServerListDelay();
                        }
                        else
                        {
                            Invoke("getServerStateDelay", 2f);
                            if (waiting == null)
                            {
                                waiting = ToolKit.loadPrefab<WaitingPanel>("panles/WaitingPanel", parent, "WaitingPanel");
                            }
                            waiting.show(state.val);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Has no parameters so Invoke can call it by name with the stored channel and user.
    /// </summary>
    private void getServerStateDelay()
    {
        getServerState(channelName, userNameStr);
    }

    /// <summary>
    /// The server list URL has path segments for channel and user name; because the form has a
    /// field, the request is sent as a POST. Completion is checked every 0.1 seconds.
    /// </summary>
    private void getServerList(string channel, string userName)
    {
        WWWForm form = new WWWForm();
        form.AddField("getServerList", "hehe");
        string url =  BralezaSDK.instance.GetChannelUrl() + "/Tool_Version/getServers/pf/" + channel + "/name/" + userName+"/g/1";
        Debuger.Log("severList->"+url);
        w = new WWW(url, form);
        Debuger.Log(Manager.Language.GetString("LoginMain.showInfo6"));
        showInfo.text =Manager.Language.GetString("LoginMain.showInfo6");
        InvokeRepeating("checkServerList", 0.1f, 0.1f);
    }
    
    private void getServerListDelay()
    {
        getServerList(channelName,userNameStr);
    }

    /// <summary>
    /// On error the request is disposed and retried after 3 seconds. On success the body is
    /// decompressed, decoded as UTF-8 JSON and split into the full list and the player's own
    /// servers.
    /// </summary>
    private void checkServerList()
    {
        if (w.isDone)
        {
            CancelInvoke("checkServerList");
            if (w.error != null)
            {
                showInfo.text = string.Format(Manager.Language.GetString("LoginMain.showInfo7"),w.error);
                w.Dispose();
                Invoke("getServerListDelay", 3F);
            }
            else
            {
                showInfo.text =Manager.Language.GetString("LoginMain.showInfo8");
                byte[] serverByte = GameSocket.decompression(w.bytes);
                string data = Encoding.UTF8.GetString(serverByte);
                JsonData serverData = LitJson.JsonMapper.ToObject(data);
                w.Dispose();
                Debuger.Log(string.Format(Manager.Language.GetString("LoginMain.showInfo3"),data));

                IDictionary serverDic = serverData;
                if (serverDic.Contains("qq"))
                {
                    qqTxt.text = serverData["qq"].ToString();
                }

                // When "vip" is present, its text replaces the qq text set just above.
                if (serverDic.Contains("vip"))
                {
                    GlobalTools.VIP = serverDic["vip"].ToString() == "1";
                    qqTxt.text = Manager.Language.GetString("LoginMain.qqTxt");
                }

                // "list" must exist and be a JSON object; its values are read as server entries
                // and its keys are ignored.
                IDictionary all = serverData["list"];
                IDictionary self = serverData;
                bool hasSelf = self.Contains("self");
                IDictionary selfServers = null;
                if (hasSelf)
                {
                    selfServers = serverData["self"];
                    // "self" may be present but null, and that counts as having no own servers.
                    hasSelf = selfServers != null;
                }

                // Both lists are cleared first, so repeated retries don't add duplicate entries.
                Data.serverAllList.Clear();
                Data.serverSelfList.Clear();
                foreach (DictionaryEntry de in all)
                {
                    ServerInfo si = Data.role.json2info<ServerInfo>((JsonData)de.Value);
                   Data.serverAllList.Add(si);
                }

                if (hasSelf)
                {
                    foreach (DictionaryEntry de in selfServers)
                    {
                        ServerInfo si = Data.role.json2info<ServerInfo>((JsonData)de.Value);
                        Data.serverSelfList.Add(si);
                    }
                }
                debugObj.SetActive(false);
                // The list was just cleared, so this is the empty case; no server is preselected
                // and the flow stops here.
                if (Data.serverAllList == null||Data.serverAllList.Count==0)
                {
                    showInfo.text = Manager.Language.GetString("LoginMain.showInfo9");
                    return;
                }

                // Picks the own server with the largest time, keeping the first on ties; times 10,
                // 30 and 20 select the one with 30.
                ServerInfo info = null;
                if (hasSelf)
                {
                    for (int i = 0; i < Data.serverSelfList.Count; i++)
                    {
                        ServerInfo selfInfo = (ServerInfo)Data.serverSelfList[i];
                        if (info == null || selfInfo.time > info.time)
                        {
                            info = selfInfo;
                        }
                    }
                }
                Debuger.Log(string.Format(Manager.Language.GetString("LoginMain.Log"),Data.serverAllList.Count,Data.serverSelfList.Count));
                // With no own server, the last entry of the full list is shown.
                info = info??(ServerInfo)Data.serverAllList[Data.serverAllList.Count - 1];
                serverSelect.showServerInfo(info);
            }
        }
    }

    /// <summary>
    /// Logging is turned off before login starts.
    /// </summary>
    private void LoginGame()
    {
        Debuger.EnableLog = false;
        LoginAndGetServer();
    }

    /// <summary>
    /// Restores the saved debug inputs and registers the socket handlers each time the object is
    /// enabled, so they pair with the removal in OnDisable.
    /// </summary>
    public void OnEnable()
    {
        showInfo.text = string.Empty;
        if (PlayerPrefsUtility.HasKey("UserInfo.txt?tag=username"))
        {
            username.value = PlayerPrefsUtility.GetString("UserInfo.txt?tag=username");
            password.value = PlayerPrefsUtility.GetString("UserInfo.txt?tag=userpsw");
            gameurl.value = PlayerPrefsUtility.GetString("UserInfo.txt?tag=userpsw2");
        }
        if (Socket != null)
        {
            Socket.InitHandler();
            Socket.addCallBack(CMD.Role_logins, loginCallBack);
            Socket.addCallBack(CMD.Notice_getinfo, getNoticeBack);
            Socket.addCallBack(CMD.Role_version, getVersion);
        }
        showVersion(0, 0);
    }

    /// <summary>
    /// With Application.version "1.25.3", cache 4 and version 7, the text becomes
    /// "version：1.25.3.4.7" and ClientTime becomes 25. The version needs at least two numeric
    /// dot-separated parts, or the index or the conversion throws.
    /// </summary>
    private void showVersion(int cache, int version)
    {
        versionTxt.text = "version：" + Application.version + "." + cache + "." + version;

        long client = Convert.ToInt64(StringUtil.Split(Application.version, ".")[1]);
        GlobalTools.ClientTime = client;
    }

    private void testNetWork()
    {
    }

    /// <summary>
    /// CancelInvoke with no arguments stops every pending call on this behaviour, including the
    /// polls, retries and showCheckLogin.
    /// </summary>
    public void OnDisable()
    {
        if (Socket != null)
        {
            Socket.removeCallBack(CMD.Role_logins, loginCallBack);
            Socket.removeCallBack(CMD.Notice_getinfo, getNoticeBack);
            Socket.removeCallBack(CMD.Role_version, getVersion);
        }
        CancelInvoke();
    }

    private void getVersion(JsonData msg)
    {
        int ver = (int)msg["data"]["version"];
        int cache = (int)msg["data"]["cache"];
        showVersion(cache, ver);
    }

    private void getNoticeBack(JsonData msg)
    {
        NoticeInfo noticeInfo = Data.role.json2info<NoticeInfo>(msg["data"]);
        showNotice(noticeInfo);
    }

    /// <summary>
    /// Each call creates a new panel; the panel destroys itself when it is closed or when the list
    /// is empty.
    /// </summary>
    private void showNotice(NoticeInfo noticeInfo)
    {
        notice = ToolKit.loadPrefab<NoticePanel>("panles/NoticePanel", parent, "NoticePanel");
        notice.show(noticeInfo);
    }

    /// <summary>
    /// Handles the socket login reply. It records the server time, builds a signed loginServer URL
    /// from channel, user and server id and fires it without waiting (the local w shadows the
    /// field). It stores the new versions, forces an update when the server's client number is
    /// newer, and otherwise syncs the cache or goes straight to 100 percent.
    /// </summary>
    public void loginCallBack(JsonData msg)
    {
        dic = msg["data"];
        int version = (int)msg["data"]["version"];
        int client = (int)msg["data"]["client"];
        string cache_url = msg["data"]["cache_url"].ToString();
        string server_id = msg["data"]["server_id"].ToString();

        Data.role.record_server_time = StringUtil.GetTimeStamp();

        // Must be computed before CacheVer is overwritten below: stored 5 with reply 6 gives true,
        // and a first login with stored 0 gives false.
        bool haszipChanged = GlobalTools.CacheVer > 0 && GlobalTools.CacheVer != version;
        string url = BralezaSDK.instance.GetChannelUrl()+"/Tool_Version/loginServer/pf/" + channelName + "/name/" + Data.Manager.loginMsg.userName +
                     "/serverid/" + server_id + "/sign/" + TakenTools.getSign(channelName+Data.Manager.loginMsg.userName + server_id);
        Debuger.Log("loginServer->" + url);
        WWW w = new WWW(url);

        GlobalTools.ClientVer = client;
        GlobalTools.CacheVer = version;
        GlobalTools.CacheUrl = "" + cache_url + "";
        Debuger.Log("CacheUrl->" + GlobalTools.CacheUrl);
        long localClientVer = GlobalTools.ClientTime;
        // ClientTime comes from the second part of Application.version, as set in showVersion.
        if (GlobalTools.ClientVer > localClientVer)
        {
            string client_url = msg["data"]["client_url"].ToString();
            string packageName = "https://itunes.apple.com/cn/app/idYOUR_APP_ID";
            // client_url holds ";"-separated entries; the first one containing the app identifier
            // supplies the URL after "|". With "a.b|u1;c.d|u2" and identifier c.d, u2 is opened.
            string[] list = StringUtil.Split(client_url, ";");
            for (int i = 0; i < list.Length; i++)
{
                if (list[i].IndexOf(Application.identifier, StringComparison.Ordinal) != -1)
                {
                    packageName = StringUtil.Split(list[i], "|")[1];
                    break;
                }
            }
            var targetUrlStr = string.IsNullOrEmpty(packageName)?Manager.Language.GetString("LoginMain.titleStr1"): Manager.Language.GetString("LoginMain.titleStr2");
            // Confirming opens the store URL, or exits when the matched entry gave an empty URL;
            // the login goes no further either way.
            Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), targetUrlStr, (yes) =>
            {
                if (!string.IsNullOrEmpty(packageName))
                {
                    Application.OpenURL(packageName);
                    showInfo.text = Manager.Language.GetString("LoginMain.titleStr1");
                }
                else
                {
                    Manager.exit();
                }
            });
            showInfo.text = Manager.Language.GetString("LoginMain.titleStr2");
            return;
        }

        // Range with int bounds excludes the maximum, so tip keys 0 to 4 are used.
        loadingTipTxt.text=Manager.Language.GetString("LoadingTip." + UnityEngine.Random.Range(0, 5));

        logoMask.gameObject.SetActive(true);
        loading.gameObject.SetActive(true);
        // Syncs when there is no local cache or the cache version changed; otherwise progress
        // jumps straight to 100.
        if (!Res.hasCache || haszipChanged)
        {
            UnitySingleton<ResourceManager>.Instance.syncCache(tipTxt, SetLoadingPercentage);
        }
        else
        {
            SetLoadingPercentage(100);
        }
    }

    /// <summary>
    /// Progress callback of the cache sync, and the only values acted on are 100 or more. A
    /// "create" key in the login data plays the movie and then opens CreatePanel. Otherwise the
    /// role is set up, a login stat request is sent, the login is reported and the scene moves to
    /// Index.
    /// </summary>
    private void SetLoadingPercentage(int progress)
    {
        if (progress >= 100)
        {
            Manager.Language.errorList = CacheData.Instance.ErrorCodeList;

            IDictionary loginData = dic;
            if (loginData.Contains("create"))
            {
                loading.gameObject.SetActive(false);
                showMovie(() =>
                {
                    create = ToolKit.loadPrefab<CreatePanel>("panles/CreatePanel", parent, "CreatePanel");
                    create.show(username.value);
                });
            }
            else
            {
                Data.role.initData(dic);
                Data.role.init();
                // The local clock starts at the server's time from the login reply.
                Data.role.local_time = Data.role.server_time;

                var www = new WWW(BralezaSDK.instance.GetChannelUrl()+"/Tool_Stat/up/channel/" + BralezaSDK.instance.GetChannel() + "/uid/" + username.value + "/type/logined/plat/" + Application.platform + "/sign/" + TakenTools.getSign(BralezaSDK.instance.GetChannel() + username.value + "logined" + Application.platform));
                Manager.Game_Login(Data.role.uid, GameManager.Gender.reyun_o, "-1", Data.role.server_id + "", Data.role.level, Data.role.role_name);

                // A saved IsSuper flag sets both isSuper and isGm and takes precedence, so IsGM is
                // read only when IsSuper is absent.
                if (PlayerPrefsUtility.HasKey("UserInfo.txt?tag=IsSuper"))
                {
                    Data.role.isSuper = PlayerPrefsUtility.GetString("UserInfo.txt?tag=IsSuper") == "1";
                    Data.role.isGm = Data.role.isSuper;
                }
                else if (PlayerPrefsUtility.HasKey("UserInfo.txt?tag=IsGM"))
                {
                    Data.role.isGm = PlayerPrefsUtility.GetString("UserInfo.txt?tag=IsGM") == "1";
                }

                GlobalTools.GotoStage("Index");
            }
        }
    }

    /// <summary>
    /// bg is hidden while the movie plays; the callback runs before bg is shown again and the movie
    /// and plane are hidden.
    /// </summary>
    public void showMovie(Action callback)
    {
        bg.SetActive(false);
        plane.gameObject.SetActive(true);
        movie.gameObject.SetActive(true);
        movie.show(() =>
        {
            if (callback != null) callback();
            bg.SetActive(true);
            movie.gameObject.SetActive(false);
            plane.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Restarts the dot animation every second and marks the login as pending until getServerState
    /// clears it.
    /// </summary>
    public void LoginAndGetServer()
    {
        CancelInvoke("showGetInfoTxt");
        InvokeRepeating("showGetInfoTxt", 1F, 1F);
        showTxt.gameObject.SetActive(true);
        checkLogin = true;
        Manager.login(username.value,getServerState);
    }

    /// <summary>
    /// getCount runs 1, 2, 3, then reaching 4 resets it to 1, so the text shows one to three dots.
    /// </summary>
    private void showGetInfoTxt()
    {
        getCount++;
        if (getCount % 4 == 0)
        {
            getCount = 1;
        }
        string str = Manager.Language.GetString("LoginMain.str");
        for (int i = 0; i < getCount; i++)
        {
            str += ".";
        }
        showTxt.text = str;
    }

    #region debug

    /// <summary>
    /// Needs both user name and password. It saves the inputs, sets the SDK channel from password
    /// and gameurl, replaces loginMsg with one holding only the user name, and goes straight to the
    /// server list without Manager.login.
    /// </summary>
    private void debugEnter()
    {
        if (username.value == string.Empty || password.value == string.Empty)
        {
            showInfo.text = Manager.Language.GetString("LoginMain.showInfo");
            return;
        }
        PlayerPrefsUtility.SetString("UserInfo.txt?tag=username", username.value);
        PlayerPrefsUtility.SetString("UserInfo.txt?tag=userpsw", password.value);
        PlayerPrefsUtility.SetString("UserInfo.txt?tag=userpsw2", gameurl.value);
        BralezaSDK.instance.SetChannel(password.value, gameurl.value);
        Debug.Log(password.value);
        Debug.Log("gameurl = " + gameurl.value);
        Debug.Log("return  = " + BralezaSDK.instance.GetChannelUrl());

        LoginMsg msg = new LoginMsg
        {
            userName = username.value
        };
        Manager.loginMsg = msg;

        getServerState(password.value, username.value);
    }

    #endregion

    public void EnterDebug()
    {
        GlobalTools.GotoStage("Debug");
    }

    /// <summary>
    /// True whenever any connection type is reachable.
    /// </summary>
    private bool checkNetWork()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    #region 版本更新

    /// <summary>
    /// In GameDebug mode only the debug form is shown. Otherwise the login button stays hidden,
    /// comes back after 3 seconds through showCheckLogin if login is still pending, and login
    /// starts at once.
    /// </summary>
    void showEnterGame()
    {
        if (GlobalTools.GameDebug)
        {
            debugObj.SetActive(true);
            loginBtn.gameObject.SetActive(false);
        }
        else
        {
            string channel = BralezaSDK.instance.GetChannel();

            if (channel == "huawei")
            {
                GlobalTools.HasShare = false;
            }
            GlobalTools.HasShare = false;
            debugObj.SetActive(false);

            loginBtn.gameObject.SetActive(false);
            Invoke("showCheckLogin", 3f);

            LoginGame();
        }
    }

    private void showLoginMovie() {
    }

    #endregion
}



public class LoginMsg
{
    //服网址标识
    public string userName = string.Empty;
    //渠道账号
    public string channel = string.Empty;
    //代理渠道
    public string channelEx = string.Empty;
    //渠道账号ID
    public string channelUid = string.Empty;
    //充值编号
    public string productId = string.Empty;

    /// <summary>
    /// Returns the assigned token when one is set; otherwise the MD5 of the user name joined to a
    /// constant string.
    /// </summary>
    public string token
    {
        get
        {
            if (!string.IsNullOrEmpty(accessToken))
            {
                return accessToken;
            }

            string mm = (short)DateTime.Now.Month >= 10 ? DateTime.Now.Month.ToString() : "0" + DateTime.Now.Month;

            string info = userName + "SIGN_SALT_PLACEHOLDER";
            info = GetMD5(info);
            return info;
        }
        set { accessToken = value; }
    }

    /// <summary>
    /// Read-only views of the local client number and the app identifier.
    /// </summary>
    public long client
    {
        get { return GlobalTools.ClientTime; }
    }

    public string package
    {
        get { return Application.identifier; }
    }

    private string accessToken;

    /// <summary>
    /// Hashes the UTF-8 bytes with MD5 and writes each byte as two hex digits, so byte 0x0A gives
    /// "0A". The whole string is then lowercased into 32 characters.
    /// </summary>
    public static string GetMD5(string str)
    {
        byte[] pwdBytes = Encoding.UTF8.GetBytes(str);
        //摘要加密  
        MD5CryptoServiceProvider ms = new MD5CryptoServiceProvider();
        byte[] sss = ms.ComputeHash(pwdBytes);

        ms.Clear();
        string output = sss.Aggregate(string.Empty, (current, t) => current + t.ToString("X").PadLeft(2, '0'));

        return output.ToLower();
    }
}


public class TakenTools
{
    /// <summary>
    /// The input is lowercased first, so "Abc" and "abc" give the same sign: the first 4 hex
    /// characters of the MD5 of the input joined to a constant.
    /// </summary>
    public static string getSign(string value)
    {
        value = value.ToLower();
        string info = value + "SIGN_SALT_PLACEHOLDER";
        info = LoginMsg.GetMD5(info);
        return info.Substring(0, 4);
    }
}

public class RegisterMsg
{
    public string userName = string.Empty;
    public string roleName = string.Empty;
    public int mode = 1; //注册还是 1 登录还是0
}

/// <summary>
/// Filled from server-list JSON by json2info; time decides which own server is preselected.
/// </summary>
public class ServerInfo
{
    public ServerInfo()
        : base() { }

    public string id { get; set; }//服标识
    public string pf { get; set; }//平台
    public string open { get; set; }//1开启 2敬请期待 3关闭
    public string status { get; set; }//4人气服
    public string pay_status { get; set; }
    public string title { get; set; }//服名字
    public string @short { get; set; }//代号
    public string server { get; set; }//服完整编号
    public string pay { get; set; }//支付地址
    public string tips { get; set; }//描述

    public int time { get; set; }
    public string date { get; set; }

    /// <summary>
    /// Maps to sprite names: open "1" and unknown values give empty, open "3" gives maintainmark,
    /// and open "2" maps status 2 to newmark and 3 to hotmark.
    /// </summary>
    public static string getStatusIconStr(string status,string open)
    {
        string statusStr = string.Empty;

        if (open == "1")
        {
            statusStr = string.Empty;
        }
        else if (open == "2")
        {
            switch (status)
            {
                case "1":
                    statusStr = string.Empty;
                    break;
                case "2":
                    statusStr = "newmark";
                    break;
                case "3":
                    statusStr = "hotmark";
                    break;
            }
        }
        else if (open == "3")
        {
            statusStr = "maintainmark";
        }
        return statusStr;
    }

    /// <summary>
    /// For open "2", a date equal to today's local yyyy-MM-dd takes precedence over status. open
    /// "4" returns a fixed NGUI colour-tagged heart, and unknown values give an empty string.
    /// </summary>
    public static string getStatusStr(string status,string open,string date)
    {
        string statusStr = string.Empty;

        if (open == "1")
        {
            statusStr = UnitySingleton<GameManager>.Instance.Language.GetString("LoginMain.str1");
        }
        else if (open == "2")
        {
            string today=DateTime.Now.ToString("yyyy-MM-dd");
            if (date == today)
            {
                statusStr =  UnitySingleton<GameManager>.Instance.Language.GetString("LoginMain.str2");
            }
            else
            {
                switch (status)
                {
                    case "1":
                        statusStr = UnitySingleton<GameManager>.Instance.Language.GetString("LoginMain.str3");
                        break;
                    case "2":
                        statusStr = UnitySingleton<GameManager>.Instance.Language.GetString("LoginMain.str4");
                        break;
                    case "3":
                        statusStr =UnitySingleton<GameManager>.Instance.Language.GetString("LoginMain.str5");
                        break;
                }
            }
        }
        else if (open == "3")
        {
            statusStr = string.Empty;
        }
        else if (open == "4") {
            return "[FFFF00] ❤[-]";
        }
        return statusStr;
    }
}

/// <summary>
/// One notice entry; NoticePanel uses title for the tab text and tag for its icon.
/// </summary>
public class NoticeList
{
    public NoticeList()
        : base() { }

    public string title { get; set; }
    public string tag { get; set; }
    public string content { get; set; }
    public string version { get; set; }
    public int time { get; set; }
}

public class NoticeInfo
{
    public NoticeInfo()
        : base() { }

    public List<NoticeList> list { get; set; }
}

/// <summary>
/// Parsed with JsonUtility, which fills public fields only, so these must stay fields.
/// </summary>
[Serializable]
public class ServerState
{
    public int ok;
    public int val;
    //1熔断状态
    //2维护状态
}
