// Base of the tests: each test starts from a fresh engine and a fresh game server stand-in, loads
// the Login stage as the start does, and drives the game through its buttons.
using System;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly GameServer server;

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        GlobalTools.GameDebug = false;
        GlobalTools.VIP = false;
        GlobalTools.CacheVer = 0;
        BralezaSDK.isLogin = false;
        BralezaSDK.channel = "test";
        BralezaSDK.paid = false;
        BanquanPanel.isShow = true;
        server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data"));
        server.Start();
        server.SetReply("Role_logins", RoleLogins);
        server.SetReply("Role_version", "{\"version\":1,\"cache\":1}");
        Stages.Register(server.HttpUrl);
    }

    /// <summary>Fails the test when anything the game ran threw or logged an error (the engine
    /// logs and goes on, as Unity does).</summary>
    public void Dispose()
    {
        string[] thrown = Debug.logs.Where(l => l.StartsWith("Exception:") || l.StartsWith("Error:")).ToArray();
        Engine.Reset();
        server.Dispose();
        Assert.True(thrown.Length == 0, string.Join("\n", thrown));
    }

    /// <summary>JSON written with ' for ".</summary>
    protected static string J(string json) { return json.Replace('\'', '"'); }

    /// <summary>The login reply: versions and the role.</summary>
    protected const string RoleLogins = "{\"version\":1,\"client\":0,\"server_id\":\"1\",\"client_url\":\"\",\"role\":{\"uid\":\"10001\",\"role_name\":\"玩家一号\",\"mod\":\"1001\",\"level\":30,\"server_id\":1,\"server_day\":30,\"server_time\":1765700000,\"coin\":125000,\"gold\":880,\"ticket\":35,\"food\":52000,\"wood\":41000,\"iron\":23000,\"rock\":16000,\"union_pos\":2}}";

    protected DataManager Data { get { return DataManager.Instance; } }

    protected CacheData Cache { get { return CacheData.Instance; } }

    protected IndexMain main { get { return BaseMonoBehaviour.main; } }

    /// <summary>Loads the Login stage and steps until the server's enter button shows.</summary>
    protected LoginMain OpenLogin()
    {
        Engine.LoadStage("Login");
        Assert.True(Engine.StepUntil(() => Find("enterBtn") != null), "the server list never showed");
        return UnityEngine.Object.FindObjectOfType<LoginMain>();
    }

    /// <summary>Logs in and enters the shown server, stepping until the Index stage has started.</summary>
    protected IndexMain LoginToIndex()
    {
        OpenLogin();
        Click(Find("enterBtn"));
        Assert.True(Engine.StepUntil(() => Engine.currentStage == "Index" && main != null), "the Index stage never started");
        Engine.Step();
        return main;
    }

    /// <summary>Presses a button as a touch would: through its UIEventListener.</summary>
    protected static void Click(GameObject go)
    {
        Assert.True(go.activeInHierarchy, go.name + " is not on screen");
        UIEventListener.Get(go).onClick(go);
    }

    protected static void Click(Component c) { Click(c.gameObject); }

    /// <summary>The text of the label at path under c.</summary>
    protected static string Text(Component c, string path) { return c.transform.Find(path).GetComponent<UILabel>().text; }

    /// <summary>Whether the object at path under c is on screen.</summary>
    protected static bool Shown(Component c, string path) { return c.transform.Find(path).gameObject.activeInHierarchy; }

    /// <summary>The active object of that name (or path ending), or null.</summary>
    protected static GameObject Find(string name) { return GameObject.Find(name); }

    private readonly System.Collections.Generic.Dictionary<string, int> seen = new System.Collections.Generic.Dictionary<string, int>();

    /// <summary>Steps until the server has received the command once more than when this was last
    /// asked for it, and gives the data of that newest request.</summary>
    protected JsonData Sent(string cmd)
    {
        int before;
        seen.TryGetValue(cmd, out before);
        Assert.True(Engine.StepUntil(() => server.Received.Count(r => r.Key == cmd) > before, 5), cmd + " was not sent");
        seen[cmd] = server.Received.Count(r => r.Key == cmd);
        string data = server.Received.Last(r => r.Key == cmd).Value;
        return data == "null" ? null : JsonMapper.ToObject(data);
    }

    /// <summary>Holds the reply that the server gives to the command.</summary>
    protected void Reply(string cmd, string dataJson) { server.SetReply(cmd, dataJson); }

    /// <summary>Steps until the text shows on an active label.</summary>
    protected static void SeeText(string text)
    {
        Assert.True(Engine.StepUntil(() => Stages.ScreenText().Any(l => l.Contains(text)), 5),
            "not on screen: " + text + "\n" + string.Join("\n", Stages.ScreenText()) + "\nlog:\n" + string.Join("\n", Debug.logs));
    }

    /// <summary>Steps frames (a second of game time by default) with a little real time between
    /// them, so that replies arrive.</summary>
    protected static void Wait(int frames = 20)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Step();
            System.Threading.Thread.Sleep(2);
        }
    }
}
