using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as example/ does and drives it with example's commands.</summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected GamePlayManager gm;

    protected Play() => Console.SetOut(output);
    public void Dispose() => Assert.Empty(Engine.errors);

    /// <summary>A fresh install in a new process: empty prefs, the splash, then the menu.</summary>
    protected void Boot(int levelNo = 1, bool toMenu = true)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        MenuManager.currentLevel = 1;
        MenuManager.Instance = null;
        GamePlayManager.Instance = null;
        IM_ActionCamera.isGUI = true;
        typeof(MenuManager).GetField("First_Time", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        Scenes.Register();
        Engine.Load("1_Splash");
        if (levelNo != 1) PlayerPrefs.SetInt("LEVEL_NO", levelNo);
        if (toMenu) Engine.Run(2.1f);
    }

    /// <summary>From the menu into stage n, as a player gets there.</summary>
    protected GamePlayManager Stage(int n, int weapon = 1)
    {
        Boot(n);
        if (weapon != 1) PlayerPrefs.SetInt("SELECTED_WEAPON", weapon);
        Click("Play");
        Click("Stage" + n);
        Click("Select");
        Click("Start");
        Engine.Frame();
        return gm = One<GamePlayManager>();
    }

    /// <summary>Fires every bullet, each into ring (or into nothing), then waits for the verdict.</summary>
    protected void ShootAll(string ring)
    {
        while (gm.total_Bullets > 0) { Click("Fire"); if (ring != null) Hit(ring); }
        Wait(5);
    }

    protected static bool Click(string name) => Program.Click(name);
    protected static void Escape() => Program.Key(KeyCode.Escape);
    protected static void Hit(string name, int bottles = 1) => Program.Hit(name, bottles);
    protected static void Wait(float seconds) => Engine.Run(seconds);
    protected static GameObject Go(string name) => GameObject.Find(name);
    protected static bool On(string name) => GameObject.Find(name) != null;
    protected static string Text(string name) => Go(name).GetComponent<Text>().text;
    protected static T One<T>() where T : class => UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected string Said() { var s = output.ToString(); output.GetStringBuilder().Clear(); return s; }
}
