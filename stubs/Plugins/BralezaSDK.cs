// Stand-in for BralezaSDK, the channel and sign-in SDK (not the SDK): it signs nobody in for real.
// Login answers with the user name that was typed; the channel URL is a setting that points at this
// machine (the game server stand-in's HTTP port). Payment always answers unpaid unless a test says
// otherwise.
using System;
using UnityEngine;

public class BralezaSDK
{
    /// <summary>The setting: base URL of the channel's web server.</summary>
    public static string channelUrl = "http://127.0.0.1:8080";
    /// <summary>The setting: the channel this build was made for.</summary>
    public static string channel = "test";

    public static bool isLogin;

    static BralezaSDK _instance;
    public static BralezaSDK instance { get { return _instance ?? (_instance = new BralezaSDK()); } }

    public string GetChannel() { return channel; }

    public string GetChannelUrl() { return channelUrl; }

    /// <summary>Switches channel, and the web server when a URL is given.</summary>
    public void SetChannel(string name, string url)
    {
        channel = name;
        if (!string.IsNullOrEmpty(url)) channelUrl = url;
    }

    /// <summary>What the payment service answers; only a test's own call may set it.</summary>
    public static bool paid;

    /// <summary>Takes nobody's money: answers on the next frame with the paid setting (unpaid).</summary>
    public void Pay(int price, string productName, Action<bool> callback)
    {
        Engine.Post(() => callback(paid));
    }

    /// <summary>Signs in on the next frame, answering with the channel and the typed user name.</summary>
    public void Login(string userName, Action<string, string> callback)
    {
        Engine.Post(() =>
        {
            isLogin = true;
            callback(channel, userName);
        });
    }
}
