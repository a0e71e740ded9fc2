// Stand-in for the Unity engine: the scene and its frame: life cycle calls by reflection, coroutines, Invoke, messages, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static int offScene;  // > 0 while prefab templates or clones are being built outside the scene
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

        // Active objects of the scene, parents before children.
        internal static List<GameObject> LiveObjects()
        {
            var list = new List<GameObject>();
            foreach (Transform t in roots.ToArray()) Walk(t, list, false);
            return list;
        }
        static void Walk(Transform t, List<GameObject> list, bool all)
        {
            if (t.destroyed || !all && !t.go.activeSelfFlag) return;
            list.Add(t.go);
            foreach (Transform c in t.children) Walk(c, list, all);
        }
        static List<GameObject> Subtree(GameObject g) { var list = new List<GameObject>(); Walk(g.transform, list, true); return list; }

        // Runs a change of active state or parent, then Awake/OnEnable/OnDisable where an object came alive or stopped.
        internal static void ChangeActive(GameObject root, Action change)
        {
            List<GameObject> all = Subtree(root);
            var was = new bool[all.Count];
            for (int i = 0; i < all.Count; i++) was[i] = all[i].Live;
            change();
            for (int i = 0; i < all.Count; i++)
            {
                GameObject g = all[i];
                if (g.Live == was[i]) continue;
                if (was[i]) Deactivate(g);
                else foreach (Component c in g.components.ToArray()) if (!c.destroyed && g.Live) Awaken(c);
            }
        }

        internal static void Enter(GameObject root) => ChangeActive(root, () =>
        {
            foreach (GameObject g in Subtree(root)) g.inScene = true;
            roots.Add(root.transform);
        });

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour b)) { c.awoken = true; return; }
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (b.enabledFlag && !c.destroyed && c.go.Live) Call(c, "OnEnable");
        }

        static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c.awoken && c is MonoBehaviour b && b.enabledFlag) Call(c, "OnDisable");
            foreach (Coroutine co in coroutines)
                if (co.owner.go == g) co.done = true;
        }

        internal static void DestroyLater(Object obj, float t)
        {
            if (obj) toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            if (obj is GameObject root)
            {
                List<GameObject> all = Subtree(root);
                foreach (GameObject g in all.FindAll(x => x.Live)) Deactivate(g);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c.awoken && c is MonoBehaviour) Call(c, "OnDestroy");
                Transform p = root.transform.parentT;
                if (p != null) p.children.Remove(root.transform);
                else roots.Remove(root.transform);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) Forget(c);
                }
                return;
            }
            if (obj is Component comp)
            {
                if (comp.awoken && comp is MonoBehaviour b)
                {
                    if (b.enabledFlag && comp.go.Live) Call(comp, "OnDisable");
                    Call(comp, "OnDestroy");
                }
                comp.go.components.Remove(comp);
                Forget(comp);
                return;
            }
            obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true;
            invokes.RemoveAll(i => i.owner == c);
        }

        // One frame: pending Start, Update, Invoke, coroutines, LateUpdate, then the destroys that are due.
        internal static void Frame()
        {
            Time.Advance();
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in LiveObjects())
                foreach (Component c in g.components)
                    if (c is MonoBehaviour b) list.Add(b);
            foreach (MonoBehaviour b in list)
                if (!b.started && b.awoken && Runs(b)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in list)
                if (b.started && Runs(b)) Call(b, "Update");
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.due) continue;
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                if (!i.owner.destroyed) Invoke(i.owner, i.method, null, out _);
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.Live) { co.done = true; continue; }
                if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour b in list)
                if (b.started && Runs(b)) Call(b, "LateUpdate");
            var due = toDestroy.FindAll(p => p.Value <= Time.time + 1e-4f);
            toDestroy.RemoveAll(p => p.Value <= Time.time + 1e-4f);
            foreach (var p in due) DestroyNow(p.Key);
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabledFlag && b.go.Live;

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.go.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            if (co.stepFrame == Time.frameCount) return false;
            switch (co.waitFor)
            {
                case WaitForSeconds _: return Time.time >= co.waitUntil - 1e-4f;
                case Coroutine other: return other.done;
                case WWW www: return www.isDone;
                // Any other yielded value, null included, resumes on the next frame here, and this
                // also catches WaitForEndOfFrame and WaitForFixedUpdate, which Unity resumes at
                // the end of the same frame or after a physics step.
                default: return true;
            }
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested, then the outer one goes on.
        static void Step(Coroutine co)
        {
            co.waitFor = null;
            co.stepFrame = Time.frameCount;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; break; }
                if (co.done) break;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                if (y is WaitForSeconds || y is Coroutine || y is WWW) co.waitFor = y;
                break;
            }
        }

        internal static void Call(Component c, string method) => Invoke(c, method, null, out _);

        // SendMessage to one object: every MonoBehaviour on it that has the method. False if none had it.
        internal static bool Send(GameObject g, string method, object value)
        {
            if (!g.Live) return false;
            bool any = false;
            foreach (Component c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                Invoke(c, method, value, out bool found);
                any |= found;
            }
            return any;
        }

        // Calls a method by name (public or not, 0 or 1 parameter); a returned IEnumerator runs as a coroutine. Errors are logged.
        internal static object Invoke(Component target, string name, object value, out bool found)
        {
            MethodInfo m = FindMethod(target.GetType(), name, value != null);
            found = m != null;
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object result;
            try { result = m.Invoke(target, ps.Length == 0 ? null : new[] { Arg(value, ps[0].ParameterType) }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            catch (ArgumentException e) { Debug.LogException(e); return null; }
            if (result is IEnumerator routine && target is MonoBehaviour mb && target.go.Live && !mb.destroyed)
                return StartCoroutine(mb, routine, name);
            return result;
        }

        static object Arg(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (value is string s && type.IsEnum) return Enum.Parse(type, s, true);
            return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo zero = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && zero == null && one == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && zero == null) zero = m;
                    if (n == 1 && one == null) one = m;
                }
            return methods[key] = withArg ? one ?? zero : zero ?? one;
        }

        // Empties the scene and its queues and sets the clock back (for hosts and tests that start over).
        internal static void Reset()
        {
            foreach (Transform t in roots.ToArray()) DestroyNow(t.go);
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            Time.Reset();
        }
    }
}
