// The start: it does the engine's part only. It starts the game server stand-in (or takes the
// address of one already running), loads the Login stage, builds the Index stage when the game asks
// for it, steps frames, presses the server's enter button once it shows, and prints what the screen
// shows and what the game logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string url = args.Length > 0 ? args[0] : null;
        GameServer server = null;
        if (url == null)
        {
            server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data"), FindReplies());
            server.Start();
            url = server.HttpUrl;
        }
        Console.WriteLine("game server: " + url);
        Stages.Register(url);
        Engine.LoadStage("Login");
        int printed = 0;
        bool entered = false;
        Engine.StepUntil(() =>
        {
            printed = PrintLog(printed);
            GameObject enter = GameObject.Find("enterBtn");
            if (!entered && enter != null)
            {
                PrintScreen();
                Console.WriteLine("> press enterBtn");
                UIEventListener.Get(enter).onClick(enter);
                entered = true;
            }
            return Engine.currentStage == "Index";
        }, 20);
        Engine.StepSeconds(2);
        PrintLog(printed);
        PrintScreen();
        if (server != null) server.Dispose();
        return Engine.currentStage == "Index" ? 0 : 1;
    }

    static string FindReplies()
    {
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
        {
            string file = Path.Combine(d.FullName, "stubs", "GameServer", "replies.json");
            if (File.Exists(file)) return file;
        }
        return null;
    }

    static int PrintLog(int from)
    {
        lock (Debug.logs)
        {
            for (int i = from; i < Debug.logs.Count; i++) Console.WriteLine("log: " + Debug.logs[i]);
            return Debug.logs.Count;
        }
    }

    /// <summary>The text of every active label, with its path.</summary>
    public static void PrintScreen()
    {
        Console.WriteLine("== screen (" + Engine.currentStage + ")");
        foreach (string line in Stages.ScreenText()) Console.WriteLine("  " + line);
    }
}
