/*
 * Each test gets a fresh game and helpers that drive it like a player: a click sends the OnClick
 * message and then advances one frame through Scenes.Frame. Console output goes into log, so tests
 * can count what the stubs logged.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the game: no scene, no saved data, billing unpaid and not set
/// up. Scenes are built and switched by the example host's Scenes, as the example joins the game.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        EngineHost.UnloadScene();
        // The billing manager survives scene unloads, so it is destroyed here to drop its
        // listeners, queued answers and purchases.
        UnityEngine.Object.Destroy(GameObject.Find("AndroidInAppPurchaseManager"));
        // Clearing GoogleIAP's private init flag lets the next test set up billing again.
        typeof(GoogleIAP).GetField("_isInited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        AndroidInAppPurchaseManager.paid = false;
        mp.MpUtils.paid = false;
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Console.SetOut(log);
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static GameManager Game { get { return Find("GameManager").GetComponent<GameManager>(); } }
    protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
    protected static string Sprite(string name) { return Find(name).GetComponent<UISprite>().spriteName; }
    protected static bool Shown(string name, string child) { return Find(name).transform.FindChild(child).gameObject.activeSelf; }

    protected static int Stars(string name)
    {
        return Find(name).transform.Cast<Transform>().Count(t => t.name.StartsWith("star") && t.gameObject.activeSelf);
    }

    protected static void Click(string name)
    {
        Find(name).SendMessage("OnClick");
        Scenes.Frame();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Scenes.Frame();
    }

    protected static void PlayToEnd()
    {
        Click("ready");
        // The cap of 20000 frames at 0.02 s each stops after 400 s of game time if the level never
        // ends.
        for (int i = 0; i < 20000 && !Global.isLevelEnd; i++)
            Scenes.Frame();
    }

    protected int Logged(string text)
    {
        // Counts lines, so a line that holds the text twice counts once.
        return log.ToString().Split('\n').Count(l => l.Contains(text));
    }
}
