// Stand-in for the Unity engine: UnityEngine.Object (the null test of destroyed objects), Destroy, Instantiate (deep copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b)
        {
            bool na = !Alive(a), nb = !Alive(b);
            return na || nb ? na && nb : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && !Alive(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj, float t = 0f) => Scene.DestroyLater(obj, t);
        public static void DestroyObject(Object obj, float t = 0f) => Scene.DestroyLater(obj, t);
        public static void DestroyImmediate(Object obj) => Scene.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object obj) { } // no level is ever loaded over the first scene

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Scene.LiveObjects())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public static Object Instantiate(Object original) => Clone(original);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Clone(original);
            Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        static Object Clone(Object original)
        {
            if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // Anything that is neither a GameObject nor a component gets a shallow copy here,
                // so its reference-type fields are shared with the original; Unity instead copies
                // the object's serialized data into the new instance.
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            Scene.offScene++;
            try { root = CloneTree(src, null, map); }
            finally { Scene.offScene--; }
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, 0);
            root.name = src.name + "(Clone)";
            Scene.Enter(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { activeSelfFlag = src.activeSelfFlag, isStatic = src.isStatic, layer = src.layer, blank = src.blank };
            map[src] = g;
            Transform st = src.transform, gt = g.transform;
            map[st] = gt;
            gt.lp = st.lp; gt.lr = st.lr; gt.ls = st.ls;
            if (parent != null) { gt.parentT = parent; parent.children.Add(gt); }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component d = g.AddComponentRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)d).enabledFlag = b.enabledFlag;
                map[c] = d;
            }
            foreach (Transform child in st.children.ToArray())
                if (!child.destroyed) CloneTree(child.gameObject, gt, map);
            return g;
        }

        // Unity copies a component's serialized fields; an engine component (this assembly) has all its fields copied.
        internal static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                if (TryMap(f.GetValue(src), f.FieldType, map, depth, out object v)) f.SetValue(dst, v);
        }

        // The copy of one serialized value: references into the copied tree are remapped, other objects kept.
        static bool TryMap(object v, Type type, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            // A null field stays null in the copy, whereas Unity's serializer fills a null field
            // of a serializable class type with a new instance.
            if (v == null || type.IsValueType || type == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (map.TryGetValue((Object)v, out Object m)) result = m;
                return true;
            }
            // Values nested past depth 7 are not copied, so they keep whatever the freshly built
            // clone holds; Unity's serializer goes on to a depth of 10.
            if (depth > 7) return false;
            if (type.IsArray)
            {
                var a = (Array)v;
                Type et = type.GetElementType();
                var copy = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++)
                    if (TryMap(a.GetValue(i), et, map, depth + 1, out object e)) copy.SetValue(e, i);
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object o in (IList)v)
                    copy.Add(TryMap(o, et, map, depth + 1, out object e) ? e : null);
                result = copy;
                return true;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type))
            {
                object copy = Activator.CreateInstance(v.GetType(), true);
                CopyFields(v, copy, map, depth + 1);
                result = copy;
                return true;
            }
            return false;
        }
    }

    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        /// <summary>
        /// Only the one- and two-type constructors exist in this stub, so m_Type2 is never set;
        /// Unity also offers a constructor taking three types.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}
