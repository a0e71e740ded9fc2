// Stand-in for the Unity engine: the player (frames at a fixed step, typed commands, the screen as text), Time, Debug, Input, Screen, Application, SystemInfo.
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    // Commands, one a line: click <object> | send <object> <method> [arg] | type <object> <text> | wait <seconds> | show | quit.
    // <object>: a name or a path Parent/Child, quoted when it has blanks; path#n picks the n-th (from 0) object at that path.
    // <object> is a name or a path Parent/Child among active objects ("quoted" when it has spaces).
    public class Player
    {
        public TextWriter Out { get; set; } = Console.Out;
        public float Step { get => Time.step; set => Time.step = value; }
        public Func<bool> Busy { get; set; }         // the host's "still waiting" test (e.g. a network message not yet handled)
        public int FramesAfterCommand { get; set; } = 5;
        public float BusyTimeout { get; set; } = 10f; // real seconds

        public void RunFrames(int n) { for (int i = 0; i < n; i++) Scene.Frame(); }

        public void RunFor(float seconds)
        {
            float end = Time.time + seconds;
            int cap = (int)Math.Ceiling(seconds / Time.step) + 1;
            for (int i = 0; Time.time < end - 1e-4f && (Time.timeScale > 0 || i < cap); i++) Scene.Frame();
        }

        // Runs a few frames, then frames while a WWW request is pending or Busy says so (up to BusyTimeout real seconds).
        public void Settle()
        {
            RunFrames(FramesAfterCommand);
            var clock = Stopwatch.StartNew();
            while ((WWW.pending > 0 || Busy != null && Busy()) && clock.Elapsed.TotalSeconds < BusyTimeout)
            {
                Scene.Frame();
                System.Threading.Thread.Sleep(1);
            }
            RunFrames(FramesAfterCommand);
        }

        public void Run(TextReader input)
        {
            Settle();
            string line;
            while ((line = input.ReadLine()) != null)
                if (!Execute(line)) break;
        }

        // Runs one command; false for quit.
        public bool Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            string cmd = Next(ref line);
            switch (cmd)
            {
                case "quit": return false;
                case "show": Out.Write(Screen()); return true;
                case "wait":
                    if (float.TryParse(line, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float s)) { RunFor(s); Settle(); }
                    else Out.WriteLine("error: wait <seconds>");
                    return true;
                case "click":
                case "send":
                case "type":
                    string path = Next(ref line);
                    GameObject go = Find(path);
                    if (go == null) { Out.WriteLine("error: no active object " + path); return true; }
                    Collider col = go.GetComponent<Collider>();
                    if (cmd == "click" && col != null && !col.enabled) Out.WriteLine("disabled: " + path);
                    else if (cmd == "click") go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
                    else if (cmd == "send")
                    {
                        string method = Next(ref line);
                        go.SendMessage(method, line.Length > 0 ? Unquote(line) : null, SendMessageOptions.RequireReceiver);
                    }
                    else if (!SetText(go, Unquote(line))) Out.WriteLine("error: no text input on " + path);
                    Settle();
                    return true;
                default:
                    Out.WriteLine("error: unknown command " + cmd);
                    return true;
            }
        }

        static string Next(ref string line)
        {
            line = line.TrimStart();
            int end = line.StartsWith("\"") ? line.IndexOf('"', 1) + 1 : line.IndexOf(' ');
            if (end <= 0) end = line.Length;
            string word = Unquote(line.Substring(0, end));
            line = line.Substring(end).Trim();
            return word;
        }

        // An object by name or path; "path#n" is the n-th (from 0) of the objects at that path, e.g. the rows of a list.
        static GameObject Find(string path)
        {
            int hash = path.LastIndexOf('#');
            if (hash < 0 || !int.TryParse(path.Substring(hash + 1), out int n)) return GameObject.Find(path);
            return GameObject.FindAll(path.Substring(0, hash)).ElementAtOrDefault(n);
        }

                static string Unquote(string s) => s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;

        // Sets the text of the object's input: the first component with a writable string "text" (one named like an input first).
        static bool SetText(GameObject go, string text)
        {
            var comps = go.components.FindAll(c => c.GetType().Name.Contains("Input"));
            comps.AddRange(go.components.FindAll(c => !c.GetType().Name.Contains("Input")));
            foreach (Component c in comps)
            {
                PropertyInfo p = c.GetType().GetProperty("text", BindingFlags.Public | BindingFlags.Instance);
                if (p != null && p.PropertyType == typeof(string) && p.CanWrite) { p.SetValue(c, text); return true; }
                FieldInfo f = c.GetType().GetField("text", BindingFlags.Public | BindingFlags.Instance);
                if (f != null && f.FieldType == typeof(string)) { f.SetValue(c, text); return true; }
            }
            return false;
        }

        internal static string TextOf(GameObject go, string member = "text")
        {
            foreach (Component c in go.components)
            {
                if (c.destroyed) continue;
                PropertyInfo p = c.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
                object v = p != null && p.PropertyType == typeof(string) && p.CanRead && p.GetIndexParameters().Length == 0 ? p.GetValue(c)
                    : c.GetType().GetField(member, BindingFlags.Public | BindingFlags.Instance)?.GetValue(c);
                if (v is string s && s.Length > 0) return s;
            }
            return null;
        }

        // The screen: each active object as an indented tree of names, with the text of any component that has one, else its sprite's name.
        public string Screen()
        {
            var sb = new StringBuilder();
            foreach (Transform t in Scene.roots.ToArray()) Print(t.go, 0, sb);
            return sb.ToString();
        }

        static void Print(GameObject g, int depth, StringBuilder sb)
        {
            if (!g.Live || g.blank && !HasText(g)) return;
            string text = TextOf(g);
            sb.Append(' ', depth * 2).Append(g.name);
            if (text != null) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
            else if (TextOf(g, "spriteName") is string sprite) sb.Append(" [").Append(sprite).Append(']');
            sb.Append('\n');
            foreach (Transform c in g.transform.children.ToArray()) Print(c.go, depth + 1, sb);
        }

        static bool HasText(GameObject g)
        {
            if (!g.Live) return false;
            if (TextOf(g) != null) return true;
            foreach (Transform c in g.transform.children) if (HasText(c.go)) return true;
            return false;
        }

        // Destroys every object, stops every coroutine and sets the clock back to 0.
        public static void Reset() => Scene.Reset();
    }

    public static class Time
    {
        internal static float step = 1f / 30f;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float deltaTime { get; private set; } = step;
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float smoothDeltaTime => deltaTime;
        /// <summary>
        /// Always the fixed step, unlike Unity, where unscaledDeltaTime is the measured frame time,
        /// independent of timeScale.
        /// </summary>
        public static float unscaledDeltaTime => step;
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = step * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { time = 0; frameCount = 0; timeScale = 1f; deltaTime = step; }
    }

    public static class Debug
    {
        public static TextWriter Out { get; set; } = Console.Error;
        /// <summary>
        /// The context argument is ignored; in Unity it links the message to an object in the
        /// editor.
        /// </summary>
        public static void Log(object message, Object context = null) => Out.WriteLine(message);
        public static void LogWarning(object message, Object context = null) => Out.WriteLine("Warning: " + message);
        public static void LogError(object message, Object context = null) => Out.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Out.WriteLine("Exception: " + e);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // No touch screen and no mouse: the player's commands stand for the user's hand.
    public static class Input
    {
        /// <summary>
        /// Never any touches, unlike Unity on a touch device.
        /// </summary>
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => default;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here; in Unity width and height are read-only and give the real screen size.
        /// </summary>
        public static int width { get; set; } = 640;
        public static int height { get; set; } = 960;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string absoluteURL => "";  // not a web player
        /// <summary>
        /// Always the local network, unlike Unity, which reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class SystemInfo
    {
        static string id;
        // A stable id: kept in "deviceid" beside the PlayerPrefs file, or made from the machine name.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null) return id;
                string dir = PlayerPrefs.FilePath == null ? null : Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath));
                if (dir == null)
                {
                    byte[] h = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                    return id = Convert.ToHexString(h).ToLowerInvariant();
                }
                string file = Path.Combine(dir, "deviceid");
                if (File.Exists(file)) return id = File.ReadAllText(file).Trim();
                Directory.CreateDirectory(dir);
                File.WriteAllText(file, id = Guid.NewGuid().ToString("N"));
                return id;
            }
        }
        internal static void Forget() => id = null;
    }
}
