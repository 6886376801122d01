// Stands in for the Unity engine's player loop, scenes, time, input, saved prefs, logging and
// settings. The renderer is not rebuilt: Engine.ScreenText prints the active objects instead.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static bool building;
        internal static int frame;
        internal static List<string> guiLabels = new List<string>();
        internal static Dictionary<string, int> sceneIndex = new Dictionary<string, int>();
        internal static Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
        internal static Scene active;
        static Scene? pending;

        public const float FrameTime = 0.02f;

        // The host says which builder makes which scene; it builds the objects in code.
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            sceneIndex[name] = buildIndex;
            sceneBuilders[buildIndex] = build;
        }

        internal static void RequestLoad(Scene scene) { pending = scene; }

        // Loads a scene now: the old scene's objects go, but those kept by DontDestroyOnLoad.
        public static void LoadNow(string name)
        {
            int index = sceneIndex[name];
            foreach (GameObject go in roots.ToList())
                if (!kept.Contains(go)) go.DestroyTree();
            active = new Scene { name = name, buildIndex = index };
            Console.WriteLine("[scene] " + name);
            List<GameObject> before = roots.ToList();
            building = true;
            try { sceneBuilders[index](); }
            finally { building = false; }
            foreach (GameObject go in roots.Except(before).ToList()) go.Wake();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return roots.ToList().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>())
                .Where(mb => mb.live && mb.enabled && mb.gameObject.activeInHierarchy).ToList();
        }

        // One frame: Start for new scripts, Update, coroutines, LateUpdate, OnGUI, then a pending load.
        public static void Frame()
        {
            frame++;
            // Each frame lasts a fixed 0.02 s times timeScale in this stub, while Unity measures
            // the real frame time.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour mb in Live())
                if (!mb.started && mb.live) { mb.started = true; mb.Call("Start"); }
            foreach (MonoBehaviour mb in Live()) if (mb.started) mb.Call("Update");
            foreach (Coroutine c in routines.ToList())
                if (routines.Contains(c) && c.resumeFrame <= frame && c.resumeAt <= Time.time) Step(c);
            foreach (MonoBehaviour mb in Live()) if (mb.started) mb.Call("LateUpdate");
            guiLabels.Clear();
            // OnGUI runs once a frame here, while Unity may call it several times a frame, once
            // per GUI event.
            foreach (MonoBehaviour mb in Live()) if (mb.started) mb.Call("OnGUI");
            if (pending != null)
            {
                string name = pending.Value.name;
                pending = null;
                LoadNow(name);
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += FrameTime) Frame();
        }

        // Runs a coroutine to its next yield: WaitForSeconds waits in scaled time, anything else a frame.
        internal static void Step(Coroutine c)
        {
            try
            {
                if (c.routine.MoveNext())
                {
                    c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
                    c.resumeFrame = frame + 1;
                    return;
                }
            }
            catch (Exception ex) { Debug.LogError(ex.ToString()); }
            routines.Remove(c);
        }

        // The object at a path of names from a root, active or not.
        public static GameObject Find(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            GameObject root = roots.LastOrDefault(r => r.name == parts[0]);
            if (root == null || parts.Length == 1) return root;
            return root.transform.Find(parts[1])?.gameObject;
        }

        // The renderer's stand-in: every active object that is not scaled to zero, with its text and its
        // colour, fill, sprite, button state, a playing animation and the GUI labels.
        public static string ScreenText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject r in roots.ToList()) Print(r, r.name, sb);
            foreach (string l in guiLabels) sb.AppendLine("GUI: " + l);
            return sb.ToString();
        }

        static void Print(GameObject go, string path, StringBuilder sb)
        {
            if (!go.activeInHierarchy || go.transform.localScale.magnitude == 0) return;
            sb.Append(path);
            Text text = go.GetComponent<Text>();
            if (text != null) sb.Append(" text=\"" + text.text + "\"");
            if (text != null && !text.color.Equals(Color.white)) sb.Append(string.Format(CultureInfo.InvariantCulture, " color=RGBA({0}, {1}, {2}, {3})", text.color.r, text.color.g, text.color.b, text.color.a));
            Image image = go.GetComponent<Image>();
            if (image != null) sb.Append(" fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            if (image != null && image.sprite != null) sb.Append(" sprite=" + image.sprite.name);
            Button button = go.GetComponent<Button>();
            if (button != null) sb.Append(" interactable=" + button.interactable);
            Animation animation = go.GetComponent<Animation>();
            if (animation != null && animation.isPlaying) sb.Append(" playing");
            sb.AppendLine();
            foreach (Transform child in go.transform.children.ToList()) Print(child.gameObject, path + "/" + child.name, sb);
        }

        // Clears every scene object, coroutine, pref and clock: a new run of the player.
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList()) go.DestroyTree();
            kept.Clear();
            routines.Clear();
            pending = null;
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Time.time = 0;
            Input.BeginFrame();
        }
    }

    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode { None, Escape, UpArrow }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static void Press(KeyCode key) { pressed.Add(key); }
        internal static void BeginFrame() { down = pressed; pressed = new HashSet<KeyCode>(); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in memory and are lost when the process ends, while Unity saves them on
        /// the device.
        /// </summary>
        internal static SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
        public static string Dump() { return string.Join(Environment.NewLine, values.Select(kv => kv.Key + " = " + kv.Value)); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public static class Application
    {
        /// <summary>
        /// No browser opens here; the link is only logged.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("[open url] " + url); }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
        public static int antiAliasing;
        /// <summary>
        /// Only the level is logged: no settings change, and the second argument is ignored.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { Debug.Log("[quality] level " + index); }
    }

    // A device: vibration is only printed.
    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("[vibrate]"); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable numbers here, while Unity's Screen size follows the real
        /// window or device.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class GUI
    {
        /// <summary>
        /// The position is ignored and nothing is drawn; the text is only kept for ScreenText to
        /// print.
        /// </summary>
        public static void Box(Rect position, string text) { Engine.guiLabels.Add("box " + text); }
        public static void Label(Rect position, string text) { Engine.guiLabels.Add(text); }
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) { return random.Next(minInclusive, maxExclusive); }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load takes effect at the end of the frame; code after the call still runs.
        public static void LoadScene(string sceneName) { Engine.RequestLoad(new Scene { name = sceneName }); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(Engine.sceneIndex.First(kv => kv.Value == sceneBuildIndex).Key); }
        public static Scene GetActiveScene() { return Engine.active; }
    }
}
