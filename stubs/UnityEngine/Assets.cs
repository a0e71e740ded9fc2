// Stand-in for the Unity engine: Resources (text assets and prefabs from the game's Resources folder), TextAsset, PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] data = new byte[0];
        public byte[] bytes => data;
        public string text
        {
            get
            {
                int bom = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, bom, data.Length - bom);
            }
        }
    }

    public static class Resources
    {
        static string folder;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".protodata" };

        // The Resources folder; by default Assets/Resources beside the Game.sln found above the current or the program's folder.
        public static string Folder
        {
            get => folder ??= Path.Combine(FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory) ?? ".", "Assets", "Resources");
            set { folder = value; loaded.Clear(); }
        }

        static string FindRoot(string dir)
        {
            for (; dir != null; dir = Path.GetDirectoryName(dir))
                if (File.Exists(Path.Combine(dir, "Game.sln"))) return dir;
            return null;
        }

        public static Object Load(string path) => Load(path, null);

        // A prefab (an inactive template outside the scene, for Instantiate) or a TextAsset; null when there is no such file.
        public static Object Load(string path, Type type)
        {
            bool wantPrefab = type == null || type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            bool wantText = type == null || type == typeof(Object) || type == typeof(TextAsset);
            string file = Path.Combine(Folder, path);
            Object asset = null;
            if (wantPrefab && !loaded.TryGetValue(path + ".prefab", out asset) && File.Exists(file + ".prefab"))
                loaded[path + ".prefab"] = asset = PrefabLoader.Load(file + ".prefab");
            if (asset is GameObject g && type != null && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            if (asset != null || !wantText) return asset;
            foreach (string ext in textExtensions)
            {
                if (loaded.TryGetValue(path + ext, out asset)) return asset;
                if (File.Exists(file + ext)) return loaded[path + ext] = new TextAsset { name = Path.GetFileName(path), data = File.ReadAllBytes(file + ext) };
            }
            return null;
        }

        /// <summary>
        /// Does nothing here. Unity's UnloadUnusedAssets frees assets that nothing references and
        /// returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    // Prefab file <Resources>/<path>.prefab: one line per GameObject, a parent before its children; '#' starts a comment line.
    //   <path> [active=false] [layer=N] [Component [field=value]...]...
    // <path>: the object's path from the prefab root: "Root", then "Root/Panel", "Root/Panel/Label" (the first line is the root).
    // A bare word is a component class, found by name (or full name) in the loaded assemblies (Game, Plugins, UnityEngine);
    // field=value after it sets a field or property of that component (public or not). Values:
    //   "text with spaces" (\" \\ \n escapes) or a bare word: a string, number, true/false or enum name;
    //   @Other/Prefab: that prefab (for a GameObject or component field: the field holds the prefab, to be instantiated);
    //   $Child/Path: the object at that path below the root ($ alone: the root), or its component of the field's type;
    //   [a,b,...]: an array or List (elements as above); a bare number for an array or List: its length (new elements of a
    //   [Serializable] plain class, else null);
    //   x,y[,z[,w]]: a Vector2/3/4, Quaternion, Color (r,g,b[,a]) or Rect (x,y,w,h).
    // Then every public or [SerializeField] field of a UnityEngine.Object type still null (and each null element of such an array)
    // on a component named in the file gets a blank child object named after the field (array elements: field name + index)
    // with a component of the field's type (a GameObject field: the blank child itself; another asset type: a new empty one);
    // a null field of a [Serializable] plain class, array or List gets a new, empty one, as Unity's deserializing never leaves them null.
    internal static class PrefabLoader
    {
        internal static GameObject Load(string file)
        {
            var objects = new Dictionary<string, GameObject>();
            var settings = new List<(Component c, string field, string value, int line)>();
            var named = new List<Component>();
            GameObject root = null;
            string[] lines = File.ReadAllLines(file);
            Scene.offScene++;
            try
            {
                for (int n = 0; n < lines.Length; n++)
                {
                    List<string> tokens = Tokens(lines[n]);
                    if (tokens.Count == 0 || tokens[0].StartsWith("#")) continue;
                    string path = tokens[0];
                    int slash = path.LastIndexOf('/');
                    var go = new GameObject(path.Substring(slash + 1));
                    if (root == null) { root = go; objects[""] = go; }
                    else
                    {
                        string rel = path.Substring(path.IndexOf('/') + 1), parentRel = rel.Contains('/') ? rel.Substring(0, rel.LastIndexOf('/')) : "";
                        if (slash < 0 || !objects.TryGetValue(parentRel, out GameObject p)) throw Error(file, n, "no parent declared for " + path);
                        go.transform.parentT = p.transform;
                        p.transform.children.Add(go.transform);
                        objects[rel] = go;
                    }
                    Component current = null;
                    foreach (string tok in tokens.GetRange(1, tokens.Count - 1))
                    {
                        int eq = tok.IndexOf('=');
                        if (eq < 0)
                        {
                            Type t = FindType(tok) ?? throw Error(file, n, "no component class " + tok);
                            current = go.AddComponent(t);
                            named.Add(current);
                        }
                        else if (current == null)
                        {
                            string k = tok.Substring(0, eq), v = Unquote(tok.Substring(eq + 1));
                            if (k == "active") go.activeSelfFlag = bool.Parse(v);
                            else if (k == "layer") go.layer = int.Parse(v);
                            else throw Error(file, n, "unknown object setting " + k);
                        }
                        else settings.Add((current, tok.Substring(0, eq), tok.Substring(eq + 1), n));
                    }
                }
                if (root == null) throw Error(file, 0, "empty prefab");
                foreach (var s in settings)
                {
                    try { Set(s.c, s.field, s.value, root); }
                    catch (Exception e) when (!(e is FormatException && e.Message.StartsWith(file))) { throw Error(file, s.line, s.field + ": " + e.Message); }
                }
                foreach (Component c in named) FillBlanks(c);
            }
            finally { Scene.offScene--; }
            return root;
        }

        static Exception Error(string file, int line, string message) => new FormatException(file + ":" + (line + 1) + ": " + message);

        static List<string> Tokens(string line)
        {
            var list = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (quoted && ch == '\\' && i + 1 < line.Length) { sb.Append(ch).Append(line[++i]); continue; }
                if (ch == '"') quoted = !quoted;
                if (!quoted && char.IsWhiteSpace(ch)) { if (sb.Length > 0) list.Add(sb.ToString()); sb.Clear(); }
                else sb.Append(ch);
            }
            if (sb.Length > 0) list.Add(sb.ToString());
            return list;
        }

        static string Unquote(string v)
        {
            if (v.Length < 2 || v[0] != '"' || v[v.Length - 1] != '"') return v;
            var sb = new StringBuilder();
            for (int i = 1; i < v.Length - 1; i++)
            {
                char ch = v[i];
                if (ch == '\\' && i + 1 < v.Length - 1) { ch = v[++i]; if (ch == 'n') ch = '\n'; }
                sb.Append(ch);
            }
            return sb.ToString();
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        // A component class by name in the loaded assemblies, then in the assemblies they reference (not yet loaded).
        internal static Type FindType(string name, bool loadMore = true)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in loaded)
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type t in all)
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                        return types[name] = t;
            }
            if (!loadMore) return null;
            foreach (Assembly a in loaded)
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                    try { Assembly.Load(r); } catch (Exception) { }
            return FindType(name, false);
        }

        static void Set(Component c, string name, string raw, GameObject root)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0) { p.SetValue(c, Value(raw, p.PropertyType, root)); return; }
                FieldInfo f = t.GetField(name, all | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(c, Value(raw, f.FieldType, root)); return; }
            }
            throw new MissingMemberException(c.GetType().Name + " has no field " + name);
        }

        static object Value(string raw, Type type, GameObject root)
        {
            if (raw.StartsWith("\"")) return Simple(Unquote(raw), type);
            Type et = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (et != null)
            {
                var items = new List<object>();
                if (raw.StartsWith("[") && raw.EndsWith("]"))
                {
                    string inner = raw.Substring(1, raw.Length - 2);
                    if (inner.Trim().Length > 0) foreach (string part in Split(inner)) items.Add(Value(part.Trim(), et, root));
                }
                else for (int i = int.Parse(raw); i > 0; i--) items.Add(et.IsValueType ? Activator.CreateInstance(et) : Plain(et, 0));
                if (type.IsArray)
                {
                    Array a = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object o in items) list.Add(o);
                return list;
            }
            if (raw.StartsWith("@"))
            {
                Object asset = Resources.Load(raw.Substring(1), type == typeof(Object) ? typeof(GameObject) : type);
                return asset ?? throw new FileNotFoundException("no asset " + raw.Substring(1));
            }
            if (raw.StartsWith("$"))
            {
                Transform t = raw.Length == 1 ? root.transform : root.transform.Find(raw.Substring(1));
                if (t == null) throw new ArgumentException("no object " + raw);
                if (type.IsAssignableFrom(typeof(GameObject))) return t.gameObject;
                return t.GetComponent(type) ?? throw new ArgumentException(raw + " has no " + type.Name);
            }
            return Simple(raw, type);
        }

        static IEnumerable<string> Split(string s)
        {
            var sb = new StringBuilder();
            bool quoted = false;
            foreach (char ch in s)
            {
                if (ch == '"') quoted = !quoted;
                if (ch == ',' && !quoted) { yield return sb.ToString(); sb.Clear(); }
                else sb.Append(ch);
            }
            yield return sb.ToString();
        }

        static object Simple(string v, Type type)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (type == typeof(string) || type == typeof(object)) return v;
            if (type.IsEnum) return Enum.Parse(type, v, true);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Quaternion) || type == typeof(Color) || type == typeof(Rect))
            {
                string[] parts = v.Split(',');
                float F(int i) => i < parts.Length ? float.Parse(parts[i], inv) : type == typeof(Color) && i == 3 ? 1f : 0f;
                if (type == typeof(Vector2)) return new Vector2(F(0), F(1));
                if (type == typeof(Vector3)) return new Vector3(F(0), F(1), F(2));
                if (type == typeof(Vector4)) return new Vector4(F(0), F(1), F(2), F(3));
                if (type == typeof(Quaternion)) return new Quaternion(F(0), F(1), F(2), F(3));
                if (type == typeof(Color)) return new Color(F(0), F(1), F(2), F(3));
                return new Rect(F(0), F(1), F(2), F(3));
            }
            FieldInfo named = type.IsClass ? type.GetField("name") : null;  // a plain class known by its name (UIAtlas.Sprite)
            if (named != null && named.FieldType == typeof(string)) { object o = Activator.CreateInstance(type); named.SetValue(o, v); return o; }
            return Convert.ChangeType(v, type, inv);
        }

        static void FillBlanks(Component c)
        {
            foreach (FieldInfo f in Object.SerializedFields(c.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                Type t = f.FieldType;
                if (GameScript(t.IsArray ? t.GetElementType() : t)) continue;  // a game script is wired by the code, never a placeholder
                if (typeof(Object).IsAssignableFrom(t))
                {
                    if (!(f.GetValue(c) as Object)) f.SetValue(c, Blank(c.gameObject, f.Name, t));
                }
                else if (f.GetValue(c) == null) f.SetValue(c, Plain(t, 0));
                else if (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()) && f.GetValue(c) is Array a)
                {
                    for (int i = 0; i < a.Length; i++)
                        if (!(a.GetValue(i) as Object)) a.SetValue(Blank(c.gameObject, f.Name + i, t.GetElementType()), i);
                }
            }
        }

        // As Unity deserializes them, a [Serializable] plain class is never null: a new one, its null arrays empty, its plain classes new.
        static object Plain(Type t, int depth)
        {
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            bool list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
            if (depth > 3 || !list && (!t.IsClass || !t.IsSerializable || t.Assembly == typeof(object).Assembly || typeof(Object).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null)) return null;
            object o = Activator.CreateInstance(t);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(o) == null && (f.FieldType.IsArray || f.FieldType.IsClass)) f.SetValue(o, Plain(f.FieldType, depth + 1));
            return o;
        }

        static bool GameScript(Type t) => typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly.GetName().Name != "UnityEngine" && t.Assembly.GetName().Name != "Plugins";

        static Object Blank(GameObject owner, string name, Type type)
        {
            if (type.IsAbstract || type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
            {
                ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor == null) return null;
                var asset = (Object)ctor.Invoke(null);
                asset.name = name;
                return asset;
            }
            var go = new GameObject(name) { blank = true };
            go.transform.parentT = owner.transform;
            owner.transform.children.Add(go.transform);
            if (type == typeof(GameObject)) return go;
            return go.GetComponent(type) ?? go.AddComponent(type);
        }
    }

    // Kept in one file (FilePath, set by the host: lines "type<TAB>key<TAB>value", with \t \n \\ escaped); in memory only while it is null.
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, object> prefs;

        public static string FilePath
        {
            get => path;
            set { path = value; prefs = null; SystemInfo.Forget(); }
        }

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (path == null || !File.Exists(path)) return prefs;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), v = Unescape(p[2]);
                    prefs[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                }
                return prefs;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s) => s.Replace("\\\\", "\0").Replace("\\t", "\t").Replace("\\n", "\n").Replace("\0", "\\");

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        /// <summary>
        /// Each Set call, DeleteKey and DeleteAll rewrites the file at once. Unity keeps changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Prefs[key] = value; Save(); }
        public static void SetString(string key, string value) { Prefs[key] = value ?? ""; Save(); }
        public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }

        public static void Save()
        {
            if (path == null) return;
            var sb = new StringBuilder();
            foreach (var kv in Prefs)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllText(path, sb.ToString());
        }
    }
}
