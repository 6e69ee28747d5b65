// The host: does Unity's part for the game. It registers the scenes (Scenes.cs), loads 1_Splash,
// then reads one command a line from standard input, running frames between them.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static void Main()
    {
        Scenes.Register();
        Engine.Load("1_Splash");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Console.WriteLine("> " + string.Join(" ", w));
            switch (w[0])
            {
                case "click": Click(w[1]); break;
                case "key": Key(Enum.Parse<KeyCode>(w[1])); break;
                case "hit": Hit(w[1], w.Length > 2 ? int.Parse(w[2]) : 1); break;
                case "drag": Drag(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
                case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
                case "show": Show(); break;
                case "prefs": if (File.Exists(PlayerPrefs.File)) Console.Write(File.ReadAllText(PlayerPrefs.File)); break;
                case "quit": return;
                default: Console.WriteLine("commands: click NAME, key Escape, hit NAME [BOTTLES], drag DX, wait SECONDS, show, prefs, quit"); break;
            }
        }
    }

    /// <summary>Clicks button NAME if it is on screen and interactable.</summary>
    public static bool Click(string name)
    {
        var button = Engine.Scene().Where(g => g.name == name && g.activeInHierarchy)
            .Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled);
        bool can = button != null && button.interactable;
        if (can) Engine.Guard(button.onClick.Invoke);
        else Console.WriteLine("can't click " + name + (button == null ? ": not on screen" : ": locked"));
        Engine.Frame();
        return can;
    }

    /// <summary>Presses the key and releases it a frame later.</summary>
    public static void Key(KeyCode key)
    {
        Engine.Press(key);
        Engine.Frame();
        Engine.Release(key);
        Engine.Frame();
    }

    /// <summary>A bullet reaches NAME in the bullet camera's slow motion; while a stage is on, the
    /// bullet reports its hit to FloatingTextController.</summary>
    public static bool Hit(string name, int bottles)
    {
        var target = GameObject.Find(name);
        if (target == null) { Console.WriteLine("can't hit " + name + ": not on screen"); return false; }
        Time.timeScale = 0.25f;
        var bullet = new GameObject("Bullet") { tag = "Bullet" };
        bullet.AddComponent<Collider>();
        bullet.transform.position = target.transform.position;
        Engine.Collide(target, bullet);
        var scoring = (FloatingTextController)UnityEngine.Object.FindObjectOfType(typeof(FloatingTextController));
        if (scoring != null) Engine.Guard(() => scoring.showText(target.tag, GamePlayManager.Instance.total_Bullets, bottles));
        Engine.Frame();
        return true;
    }

    /// <summary>Drags the stage list by dx.</summary>
    public static void Drag(float dx)
    {
        var scroll = (ScrollManager)UnityEngine.Object.FindObjectOfType(typeof(ScrollManager));
        scroll.beginDrag();
        scroll.content.localPosition += new Vector3(dx, 0, 0);
        Engine.Frame();
        scroll.endDrag();
        Engine.Frame();
    }

    /// <summary>What is on screen: each active object, indented under its parent, with its text,
    /// its sprite and whether it is a locked button; then the ad banners showing.</summary>
    public static void Show()
    {
        foreach (var g in Engine.Scene().Where(g => g.activeInHierarchy))
        {
            int depth = 0;
            for (var t = g.transform.parent; t != null; t = t.parent) depth++;
            var text = g.GetComponent<Text>();
            var image = g.GetComponent<Image>();
            var button = g.GetComponent<Button>();
            var sound = g.GetComponent<AudioSource>();
            Console.WriteLine(new string(' ', 2 * depth) + g.name
                + (text != null ? " \"" + text.text.Replace("\n", "\\n") + "\"" : "")
                + (image != null && image.sprite != null ? " <" + image.sprite.name + ">" : "")
                + (button != null && !button.interactable ? " [locked]" : "")
                + (sound != null && sound.isPlaying ? " (sound, volume " + sound.volume + ")" : ""));
        }
        Console.WriteLine("banners: " + string.Join(", ", admob.Admob.Instance().banners));
    }
}
