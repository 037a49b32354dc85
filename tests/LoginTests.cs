/*
 * Drives the Login stage from sign-in to the next stage against the test server. A channel or
 * debug sign-in fetches the server list, and the shown server is picked from the player's own
 * servers or else from the full list. Entering that server then leads to the Index stage, role
 * creation, an update dialog or an error. Each test queues the server's answer with Reply before
 * the action that sends the request, then steps the engine until the screen or the recorded
 * requests show the expected result.
 */
using System.Linq;
using UnityEngine;
using Vectrosity;
using Xunit;

public class LoginTests : GameTest
{
    /// <summary>
    /// list holds ids 1 to 3, the last with open and status 2. self holds ids 1 and 2 with times
    /// 500 and 900, so the newest own server is id 2.
    /// </summary>
    const string Servers = "{\"qq\":\"QQ群：123\",\"list\":{"
        + "\"1\":{\"id\":\"1\",\"open\":\"1\",\"status\":\"1\",\"title\":\"一区\",\"time\":100,\"date\":\"\"},"
        + "\"2\":{\"id\":\"2\",\"open\":\"1\",\"status\":\"1\",\"title\":\"二区\",\"time\":200,\"date\":\"\"},"
        + "\"3\":{\"id\":\"3\",\"open\":\"2\",\"status\":\"2\",\"title\":\"三区\",\"time\":300,\"date\":\"\"}},"
        + "\"self\":{\"1\":{\"id\":\"1\",\"open\":\"1\",\"status\":\"1\",\"title\":\"一区\",\"time\":500,\"date\":\"\"},"
        + "\"2\":{\"id\":\"2\",\"open\":\"1\",\"status\":\"1\",\"title\":\"二区\",\"time\":900,\"date\":\"\"}}}";

    [Fact]
    public void ChannelLoginSignsInThroughTheSdkAndShowsTheServerList()
    {
        // The channel path reads the stored user name. The request path checked below carries it
        // after name/, with the platform test after pf/.
        PlayerPrefs.SetString("UserInfo.txt?tag=username", "alice");
        OpenLogin();
        Assert.True(BralezaSDK.isLogin);
        SeeText("用户：alice");
        Assert.Contains("/Tool_Version/getServers/pf/test/name/alice/g/1", server.HttpRequests);
        SeeText("Server 1");
        // With GameDebug off, the debug input group never reaches the screen.
        Assert.DoesNotContain(Stages.ScreenText(), l => l.Contains("debugObj"));
    }

    [Fact]
    public void DebugLoginSavesWhatWasTypedAndShowsTheNewestOwnServer()
    {
        // GameDebug turns on the inputs under bg/debugObj, and sign-in waits for debugBtn.
        GlobalTools.GameDebug = true;
        // The server-list reply is queued before the stage loads, so it is ready when the fetch is
        // sent.
        Reply("getServers", Servers);
        Engine.LoadStage("Login");
        Engine.Step();
        LoginMain login = Object.FindObjectOfType<LoginMain>();
        Assert.True(Shown(login, "bg/debugObj/username"));
        login.transform.Find("bg/debugObj/username").GetComponent<UIInput>().value = "bob";
        login.transform.Find("bg/debugObj/passwordTxt/password").GetComponent<UIInput>().value = "huawei";
        // The game URL field points requests at the test server, and its value is saved under the
        // userpsw2 key.
        login.gameurl.value = server.HttpUrl;
        Click(login.debugBtn);
        Assert.True(Engine.StepUntil(() => login.serverSelect.gameObject.activeSelf));
        Assert.Equal("bob", PlayerPrefs.GetString("UserInfo.txt?tag=username"));
        Assert.Equal("huawei", PlayerPrefs.GetString("UserInfo.txt?tag=userpsw"));
        Assert.Equal(server.HttpUrl, PlayerPrefs.GetString("UserInfo.txt?tag=userpsw2"));
        // The value typed in the password field fills the pf place of the request path, where the
        // channel path puts its platform name.
        Assert.Contains("/Tool_Version/getServers/pf/huawei/name/bob/g/1", server.HttpRequests);
        // The newest own server wins: self times 500 and 900 pick id 2, 二区, not the last listed id
        // 3.
        Assert.Equal("二区", login.serverSelect.nameTxt.text);
        Assert.Equal("QQ群：123", login.qqTxt.text);
        // All three entries of list are kept, not only the two own ones.
        Assert.Equal(3, Data.serverAllList.Count);
    }

    [Fact]
    public void WithoutOwnServersTheLastListedOneIsShown()
    {
        // Cutting the text at ,"self" and adding one brace drops the own servers and closes the
        // root object, leaving qq and the three-entry list.
        Reply("getServers", Servers.Substring(0, Servers.IndexOf(",\"self\"")) + "}");
        LoginMain login = OpenLogin();
        // With no own servers the last listed entry, id 3, is shown, and its status 2 reads as 新服.
        Assert.Equal("三区", login.serverSelect.nameTxt.text);
        Assert.Equal("新服", login.serverSelect.stateTxt.text);
    }

    [Fact]
    public void DebugLoginWithAnEmptyAccountOnlyAsksForIt()
    {
        GlobalTools.GameDebug = true;
        Engine.LoadStage("Login");
        Engine.Step();
        LoginMain login = Object.FindObjectOfType<LoginMain>();
        // Both fields are empty, so the click only sets the prompt and no request goes out.
        Click(login.debugBtn);
        Wait();
        Assert.Equal("请输入账号和渠道", login.showInfo.text);
        Assert.Empty(server.HttpRequests);
    }

    [Fact]
    public void AnEmptyServerListOrAFailedFetchIsShown()
    {
        // An empty list object counts as no server at all.
        Reply("getServers", "{\"list\":{}}");
        Engine.LoadStage("Login");
        LoginMain login = Object.FindObjectOfType<LoginMain>();
        Assert.True(Engine.StepUntil(() => login.showInfo.text == "暂无可用服务器"));

        // Nothing listens on port 1 of the local host, so the fetch fails; only the start of the
        // message is checked.
        BralezaSDK.channelUrl = "http://127.0.0.1:1";
        Engine.LoadStage("Login");
        login = Object.FindObjectOfType<LoginMain>();
        Assert.True(Engine.StepUntil(() => login.showInfo.text.StartsWith("获取服务器列表失败")));
    }

    [Fact]
    public void EnteringTheShownServerLogsInReadsTheCacheAndTheRoleAndStartsTheIndexStage()
    {
        LoginToIndex();
        // After entering, Role_logins is the last request the server received.
        Assert.Equal("Role_logins", server.Received.Last().Key);
        Assert.True(Res.hasCache);
        Assert.NotNull(Cache.ErrorCodeList[1]);
        Assert.Equal("玩家一号", Data.role.role_name);
        // The role's clock starts at the login reply's server_time and gains one a second. After
        // Time.time seconds it lies between that value and that value plus the elapsed seconds.
        Assert.InRange(Data.role.local_time, 1765700000, 1765700000 + (int)Time.time);
        // The stat upload for channel test can come some frames after the stage change, hence the
        // stepping.
        Assert.True(Engine.StepUntil(() => server.HttpRequests.Any(p => p.StartsWith("/Tool_Stat/up/channel/test/"))));
    }

    [Fact]
    public void ANewAccountSeesTheMovieThenCreatesItsRole()
    {
        // Inserting create 1 right after version 1 marks the account as new, which sends it
        // through the movie to CreatePanel.
        Reply("Role_logins", RoleLogins.Replace("\"version\":1,", "\"version\":1,\"create\":1,"));
        LoginMain login = OpenLogin();
        // the skip button is the movie's: it shows only while the movie plays
        Assert.DoesNotContain(Stages.ScreenText(), l => l.Contains("跳过"));
        Click(Find("enterBtn"));
        Assert.True(Engine.StepUntil(() => Object.FindObjectOfType<CreatePanel>() != null));
        // By the time CreatePanel shows, the movie object is off and its skip button is gone.
        Assert.False(login.movie.gameObject.activeSelf);
        Assert.DoesNotContain(Stages.ScreenText(), l => l.Contains("跳过"));
        CreatePanel create = Object.FindObjectOfType<CreatePanel>();
        create.nameInput.value = "新角色";
        // The second login reply has no create flag, so this time the flow goes on to Index.
        Reply("Role_logins", RoleLogins);
        Click(create.createBtn);
        // Creating sends Role_logins a second time, with the typed name as roleName.
        Assert.True(Engine.StepUntil(() => server.Received.Count(r => r.Key == "Role_logins") == 2));
        Assert.Equal("新角色", (string)Sent("Role_logins")["roleName"]);
        Assert.True(Engine.StepUntil(() => Engine.currentStage == "Index"));
    }

    [Fact]
    public void ANewerClientVersionShowsTheUpdateDialogAndGoesNoFurther()
    {
        // client 5 is above the running version. client_url holds package|url entries split by
        // ';', and only the entry whose package is this app's gives the link.
        Reply("Role_logins", RoleLogins.Replace("\"client\":0", "\"client\":5").Replace("\"client_url\":\"\"", "\"client_url\":\"other|x;com.game.client|http://dl.test/new\""));
        OpenLogin();
        Click(Find("enterBtn"));
        Assert.True(Engine.StepUntil(() => Object.FindObjectOfType<Dialog>() != null));
        Assert.Equal("发现新版本，请更新客户端后再进入游戏", Object.FindObjectOfType<Dialog>().descTxt.text);
        Wait();
        // After the dialog the stage stays on Login and the cache is never read.
        Assert.Equal("Login", Engine.currentStage);
        Assert.False(Res.hasCache);
        // confirming opens this package's download link
        Click(Object.FindObjectOfType<Dialog>().okBtn);
        Assert.Contains("OpenURL http://dl.test/new", Debug.logs);
    }

    [Fact]
    public void TheNoticeButtonShowsOneTabANoticeAndTheFirstOnesText()
    {
        Reply("Notice_getinfo", "{\"list\":[{\"title\":\"更新公告\",\"tag\":\"1\",\"content\":\"修复问题\",\"time\":1},{\"title\":\"活动\",\"tag\":\"2\",\"content\":\"活动开启\",\"time\":2}]}");
        LoginMain login = OpenLogin();
        // before entering: the notice is asked of the shown server
        Click(login.reportBtn);
        Sent("Notice_getinfo");
        // The notice comes from the shown server before any Role_logins is sent.
        Assert.DoesNotContain(server.Received, r => r.Key == "Role_logins");
        Assert.True(Engine.StepUntil(() => Object.FindObjectOfType<NoticePanel>() != null));
        NoticePanel notice = Object.FindObjectOfType<NoticePanel>();
        // Two notices give two tabs. Tag 1 gets the gengxin sprite, and the first notice's content
        // shows first.
        Assert.Equal(2, notice.btnGrid.transform.childCount);
        Assert.Equal("gengxin", notice.btnGrid.transform.GetChild(0).Find("descSp").GetComponent<UISprite>().spriteName);
        Assert.Equal("修复问题", notice.noticeItem.contentTxt.text);
        // Clicking the second tab swaps in its content.
        Click(notice.btnGrid.transform.GetChild(1).gameObject);
        Assert.Equal("活动开启", notice.noticeItem.contentTxt.text);
    }

    [Fact]
    public void TheVersionLabelShowsTheCacheAndVersionOfTheServer()
    {
        // Role_version answers version 7 and cache 3.
        Reply("Role_version", "{\"version\":7,\"cache\":3}");
        LoginMain login = OpenLogin();
        Assert.Equal("version：1.0.0.0.0", login.versionTxt.text);
        Click(Find("enterBtn"));
        // The last two parts become cache then version, so 1.0.0 is followed by .3.7.
        Assert.True(Engine.StepUntil(() => login.versionTxt.text == "version：1.0.0.3.7"));
    }

    [Fact]
    public void TheCopyrightNoticeShowsOnceForASecondThenTheLoginGoesOn()
    {
        // isShow is static. Clearing it makes this load show the notice; once shown, it stays set
        // for the second load in this test.
        BanquanPanel.isShow = false;
        Engine.LoadStage("Login");
        Engine.Step();
        LoginMain login = Object.FindObjectOfType<LoginMain>();
        Assert.True(login.banquanPanel.gameObject.activeSelf);
        float shown;
        SeeText("本游戏适合16岁以上的玩家进入");
        Engine.StepSeconds(0.5f);
        // Half a second in, no request has gone out, because the notice holds the login back.
        Assert.Empty(server.HttpRequests);
        Assert.True(Engine.StepUntil(() => login.serverSelect.gameObject.activeSelf));
        Assert.False(login.banquanPanel.gameObject.activeSelf);
        // This is the moment the first login moved on; the second load is timed from here.
        shown = Time.time;

        int requests = server.HttpRequests.Count;
        Engine.LoadStage("Login");
        // The result of this wait is not asserted; the time check below decides the test.
        Engine.StepUntil(() => server.HttpRequests.Count > requests, 2);
        Assert.True(Time.time - shown < 1f, "the second login waited for the notice");
    }

    [Fact]
    public void TheLinkLineFollowsItsTwoObjects()
    {
        // The line object is placed under an object carrying UIRoot.
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        GameObject go = new GameObject("line");
        go.transform.SetParent(root.transform);
        TestLine line = go.AddComponent<TestLine>();
        line.targetGO.transform.localPosition = new Vector3(100, 50, 0);
        // Two frames let the line be built and its points set.
        Engine.Step(2);
        // The newest auto line is the one TestLine drew, and its second point follows targetGO.
        VectorLine drawn = VectorLine.autoLines.Last();
        Assert.Equal(new Vector3(100, 50, 0), drawn.points3[1]);
        line.targetGO.transform.localPosition = new Vector3(-30, 20, 0);
        // One frame after the target moves, the same line object holds the new position.
        Engine.Step();
        Assert.Equal(new Vector3(-30, 20, 0), drawn.points3[1]);
    }

    [Fact]
    public void AnErrorReplyShowsItsTextAndCallsNoCallback()
    {
        // Role_logins answers with error code 3.
        server.SetError("Role_logins", 3);
        OpenLogin();
        Click(Find("enterBtn"));
        // The code is shown as text, and the stage stays on Login.
        SeeText("错误码：3");
        Assert.Equal("Login", Engine.currentStage);
    }
}
