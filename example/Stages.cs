// The engine's part that the start and the tests share: the builders of the Login and Index stages
// (a "UI Root" with the stage's controller, as the scenes hold) and a reading of the screen.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Stages
{
    /// <summary>Points the channel SDK at the game server's web address and gives the stage builders.</summary>
    public static void Register(string channelUrl)
    {
        BralezaSDK.channelUrl = channelUrl;
        // The Login scene points the debug account's fields at the objects inside bg/debugObj, and
        // holds the movie hidden with its skip button, the labelled skipBtn, hidden too.
        Engine.AddStage("Login", () => Build<LoginMain>(login =>
        {
            Transform debug = login.transform.Find("bg/debugObj");
            login.debugObj = debug.gameObject;
            login.username = debug.Find("username").GetComponent<UIInput>();
            login.password = debug.Find("passwordTxt/password").GetComponent<UIInput>();
            GameObject skip = login.transform.Find("skipBtn").gameObject, movie = login.transform.Find("movie").gameObject;
            skip.SetActive(false);
            movie.SetActive(false);
            login.movie = Engine.AddComponent<MobileMovie>(movie, m => m.skipBtn = skip.GetComponent<UIButton>());
        }));
        Engine.AddStage("Index", () => Build<IndexMain>(index => { }));
    }

    static void Build<T>(System.Action<T> inspector) where T : Component
    {
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        Engine.AddComponent(root, inspector);
    }

    /// <summary>"path: text" for each active label with text.</summary>
    public static List<string> ScreenText()
    {
        var lines = new List<string>();
        foreach (GameObject go in Engine.SceneObjects())
        {
            if (!go.activeInHierarchy) continue;
            foreach (UILabel label in go.GetComponents<UILabel>())
                if (!string.IsNullOrEmpty(label.text)) lines.Add(Path(go.transform) + ": " + label.text);
        }
        return lines;
    }

    static string Path(Transform t)
    {
        var names = new List<string>();
        for (; t != null; t = t.parent) names.Add(t.name);
        names.Reverse();
        return string.Join("/", names);
    }
}
