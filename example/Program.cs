// The start: opens the main scene as the engine does, with the stand-in game server on this machine,
// runs frames and prints the boot up to the title screen.
// dotnet run --project example [seconds of game time, default 12]
using System;
using System.IO;
using StandInServer;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // The argument is parsed with the invariant culture, so "12.5" reads the same in any
        // locale. With no argument the run lasts 12 seconds of game time.
        float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 12f;
        using GameServer server = new GameServer();
        // The server address goes into the environment before the scene is built, so game code
        // that reads GAME_SERVER_URL sees the local server from its first frame.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
        // Without GAME_DATA_PATH, each run gets a new temp folder named with a fresh GUID, so it
        // starts with no saved data.
        string dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "game-example-" + Guid.NewGuid().ToString("N"));
        Console.WriteLine("stand-in game server on " + server.Url + ", data in " + dataPath);

        StringWriter gameLog = new StringWriter();
        // The game's own log is collected into a string and never printed. Only the lines written
        // below reach the console.
        Debug.Output = gameLog;
        EngineHost.Reset(dataPath);
        EngineHost.RegisterScene("scene_splash", () => new GameObject("scene_splash", typeof(SplashScript)));
        EngineHost.RegisterScene("scene_intro_main", () => new GameObject("scene_intro_main", typeof(Intro_Main)));
        MainScene main = MainScene.Build();

        string shownScene = null, shownTime = null;
        bool splashDone = false, adsStarted = false;
        // The loop is bounded by game time advanced by the frames, not by wall-clock time.
        while (Time.time < seconds)
        {
            EngineHost.Frame();
            SceneManager sceneManager = SceneManager.Instance;
            GameObject splash = GameObject.Find("scene_splash");
            // shownTime is assigned inside the print, so the server time is reported once: on the
            // first frame it is non-empty.
            if (shownTime == null && StartMain.serverTime != string.Empty)
                Console.WriteLine(Stamp() + "server time bound: " + (shownTime = StartMain.serverTime));
            if (!adsStarted && BecomeAdPlugin.Instance.isInitSuccess)
                Console.WriteLine(Stamp() + "ad start-up succeeded: " + (adsStarted = true));
            // While a load runs, the stack already holds the new scene's name, so the top is read
            // only when no load is in progress. A scene is therefore reported after it has loaded.
            string top = sceneManager.mIsLoading ? null : TopScene(sceneManager);
            if (top != null && top != shownScene)
            {
                shownScene = top;
                Console.WriteLine(Stamp() + "scene: " + top + "  (server time " + StartMain.serverTime + ")");
                TitleView bar = main.TitleView;
                Console.WriteLine(Stamp() + "title bar: " + (bar.gameObject.activeSelf ? "shown" : "hidden") + ", gold " + bar.goldTxt.text
                    + ", back " + bar.gObjBack.activeSelf + ", free " + bar.gObjFree.activeSelf + ", gold button " + bar.gObjGold.activeSelf
                    + ", event " + bar.gObjEvent.activeSelf + ", option " + bar.gObjOption.activeSelf);
                Console.WriteLine(Stamp() + "ads: front ad shown and closed " + BC21ADLib.IsClosedADFront + ", icon " + BC21ADLib.IsIconShown
                    + ", banner shown " + BecomeAdPlugin.Instance.banner.IsShown);
            }
            // The splash scene's end is played out by calling goNextScene once, only after the
            // splash object exists and no load is running.
            if (!splashDone && splash != null && !sceneManager.mIsLoading)
            {
                splashDone = true;
                Console.WriteLine(Stamp() + "splash animation ends: goNextScene");
                splash.GetComponent<SplashScript>().goNextScene();
            }
        }
        // Errors the host recorded while running frames are printed after the loop.
        foreach (Exception ex in EngineHost.Exceptions) Console.WriteLine("game error: " + ex.Message);
        Console.WriteLine(Stamp() + "stopped; server time now " + StartMain.serverTime);
    }

    static string TopScene(SceneManager sceneManager)
    {
        // An InvalidOperationException from lastSceneName is taken to mean that no scene is on top
        // yet.
        try { return sceneManager.lastSceneName(); }
        catch (InvalidOperationException) { return null; }
    }

    /// <summary>
    /// The game time is shown with two decimals and the invariant culture, for example "[3.50s] ".
    /// </summary>
    static string Stamp() { return "[" + Time.time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "s] "; }
}
