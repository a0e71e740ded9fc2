// Stand-in for the Unity engine: GameObject (components, active state, Find) and Transform (the object tree).
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool inScene;  // false for a prefab template loaded by Resources.Load
        internal bool blank;    // a placeholder child made for an unset field of a prefab
        readonly Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform { go = this };
            components.Add(m_Transform);
            if (Scene.offScene == 0) { inScene = true; Scene.roots.Add(m_Transform); }
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool isStatic { get; set; }
        /// <summary>
        /// Any int is stored as the layer here; Unity accepts only layers 0 to 31 and logs an error
        /// for any other value.
        /// </summary>
        public int layer { get; set; }
        public Camera camera => GetComponent<Camera>();

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (m_Transform.parentT == null || m_Transform.parentT.go.activeInHierarchy);
        internal bool Live => inScene && !destroyed && activeInHierarchy;
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            Scene.ChangeActive(this, () => activeSelfFlag = value);
        }

        public void SetActiveRecursively(bool state) => Scene.ChangeActive(this, () => SetAll(this, state));
        static void SetAll(GameObject g, bool state)
        {
            g.activeSelfFlag = state;
            foreach (Transform c in g.m_Transform.children) SetAll(c.go, state);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if ((c.GetType().Name == type || c.GetType().FullName == type) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in m_Transform.children)
            {
                c = child.go.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            list.AddRange(g.GetComponents<T>());
            foreach (Transform child in g.m_Transform.children) Collect(child.go, includeInactive, list);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_Transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            Component c = AddComponentRaw(type);
            if (Live) Scene.Awaken(c);
            return c;
        }

        internal Component AddComponentRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Scene.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Broadcast(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        static bool Broadcast(GameObject g, string methodName, object value)
        {
            bool any = Scene.Send(g, methodName, value);
            foreach (Transform c in g.m_Transform.children.ToArray()) any |= Broadcast(c.go, methodName, value);
            return any;
        }

        // Active objects by name, or by path "A/B" (a leading '/' asks for a root).
        public static GameObject Find(string name) => FindAll(name).FirstOrDefault();

        // Every active object at that name or path, in the scene's order.
        internal static IEnumerable<GameObject> FindAll(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject g in Scene.LiveObjects())
            {
                if (g.name != parts[parts.Length - 1]) continue;
                Transform t = g.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parentT;
                    if (t == null || t.go.name != parts[i]) break;
                }
                if (i < 0 && (!name.StartsWith("/") || t.parentT == null)) yield return g;
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentT == null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? lr : parentT.rotation * lr;
            set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lr * Vector3.Scale(ls, p) + lp;
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(lr) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void Rotate(Vector3 eulerAngles) => lr = lr * Quaternion.Euler(eulerAngles);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        /// <summary>
        /// Adds v straight to localPosition, so the move ignores this transform's rotation; Unity's
        /// Translate(Vector3) works in Space.Self by default and moves along the object's own
        /// rotated axes.
        /// </summary>
        public void Translate(Vector3 v) => lp += v;

        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public int GetChildCount() => children.Count;
        public Transform GetChild(int index) => children[index];
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // The child at a path "A/B" below this transform, active or not.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.go.name == part && !c.destroyed) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) => Find(name);

        // Re-parenting keeps the world position, rotation and scale, as Unity does.
        public Transform parent
        {
            get => parentT;
            set
            {
                if (value == parentT) return;
                if (value != null && value.IsChildOf(this)) { Debug.LogError("Transform.parent: would make a loop"); return; }
                Vector3 wp = position, ws = lossyScale;
                Quaternion wr = rotation;
                Scene.ChangeActive(go, () =>
                {
                    if (parentT != null) parentT.children.Remove(this);
                    else Scene.roots.Remove(this);
                    parentT = value;
                    if (value != null) value.children.Add(this);
                    else if (go.inScene) Scene.roots.Add(this);
                });
                position = wp;
                rotation = wr;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
        }
    }
}
