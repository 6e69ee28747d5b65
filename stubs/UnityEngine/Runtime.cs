// Stand-in for the rest of the Unity engine that the game's scripts use: time, input, the
// application and screen, PlayerPrefs (kept in PlayerPrefs.txt in the working directory, so a
// restart keeps them as a phone does), logging, inspector attributes, and the components that
// hold state only: Rigidbody, AudioSource, Renderer, Projector, GUI, collisions and blank assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; } = 0.02f;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.up.Contains(key);
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevelAsync(string levelName) => Engine.pendingScene = levelName;
        /// <summary>
        /// Only logs the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout = -2;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class PlayerPrefs
    {
        public const string File = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;
        static Dictionary<string, int> All => prefs ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => All.TryGetValue(key, out var v) ? v : defaultValue;
        /// <summary>
        /// Writes the file on every SetInt and DeleteAll, while Unity keeps changes in memory until
        /// Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { All[key] = value; Save(); }
        public static void DeleteAll() { All.Clear(); Save(); }
        public static void Save() => System.IO.File.WriteAllLines(File, All.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class PropertyAttribute : Attribute { public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height = 8) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public class SerializeField : Attribute { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        /// <summary>What AddForce and AddTorque were given, added up; nothing moves.</summary>
        public Vector3 addedForce, addedTorque;
        public void AddForce(float x, float y, float z) => addedForce += new Vector3(x, y, z);
        public void AddTorque(float x, float y, float z) => addedTorque += new Vector3(x, y, z);
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        bool paused;
        /// <summary>
        /// True for any enabled, unpaused source, while Unity's isPlaying is true only while a clip
        /// is actually playing.
        /// </summary>
        public bool isPlaying => enabled && !paused;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // Logs the clip's name instead of playing it and ignores volumeScale, which Unity
            // multiplies into the source's volume.
            if (enabled && gameObject.activeInHierarchy) Debug.Log("[sound] " + clip?.name);
        }
        public void Pause() => paused = true;
        public void UnPause() => paused = false;
    }

    public class Material : Object { public int renderQueue = 2000; }
    public class Renderer : Component { public Material sharedMaterial; }
    public class Projector : Behaviour { public Material material; }

    public static class GUI
    {
        public static int depth;
        public static Color color = Color.white;
        /// <summary>What DrawTexture drew this frame, with the colour it drew it in.</summary>
        public static readonly List<(Texture texture, Color color)> drawn = new List<(Texture, Color)>();
        public static void DrawTexture(Rect position, Texture image) => drawn.Add((image, color));
    }

    public class Collider : Component { }
    public struct ContactPoint { public Vector3 point; }
    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public Transform transform;
    }
}

namespace UnityEngine.SceneManagement { internal static class Placeholder { } }
namespace UnityEngine.EventSystems { internal static class Placeholder { } }
