// Stand-in for the Unity engine (UnityEngine.Object): not Unity's code, written from the calls in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string ownName;
        internal bool destroyed;
        internal bool keepOnLoad;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        public int GetInstanceID() { return id; }

        public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object ? this == (Object)other : (other == null && destroyed); }
        public override int GetHashCode() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // ---- creation and destruction ----
        public static Object Instantiate(Object original) { return Clone(original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Clone(original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Host.ScheduleDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// allowDestroyingAssets is ignored, so an asset is destroyed like any other object,
        /// whereas Unity refuses to destroy an asset unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject) ((GameObject)obj).DestroyNow();
            else if (obj is Component) ((Component)obj).DestroyNow();
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
            else target.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Host.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) found.Add(c);
            }
            if (!typeof(Object).IsAssignableFrom(type)) return found.ToArray();
            Object[] typed = (Object[])Array.CreateInstance(type, found.Count); // as Unity: castable to T[]
            found.CopyTo(typed);
            return typed;
        }

        // ---- Instantiate: a copy of the object, its children and its components ----
        static Object Clone(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Component)
            {
                Component c = (Component)original;
                GameObject goCopy = (GameObject)Clone(c.gameObject);
                int index = c.gameObject.components.IndexOf(c);
                return goCopy.components[index];
            }
            if (!(original is GameObject))
            {
                // A plain Object such as a ScriptableObject is copied with MemberwiseClone, so its
                // array and reference fields still point at the original's; Unity's Instantiate
                // gives the copy its own serialised data.
                Object copy = (Object)original.MemberwiseClone();
                typeof(Object).GetField("id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, ++nextId);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject src = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject dst = CopyTree(src, null, map);
            dst.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            if (dst.activeInHierarchy) dst.Activate();
            return dst;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.activeSelfField = src.activeSelf;
            map[src] = dst;
            Transform st = src.transform, dt = dst.transform;
            map[st] = dt;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            if (parent != null) dt.SetParentQuiet(parent);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = dst;
                if (c is Behaviour) ((Behaviour)copy).enabledField = ((Behaviour)c).enabled;
                dst.components.Add(copy);
                map[c] = copy;
            }
            for (int i = 0; i < st.childCount; i++) CopyTree(st.GetChild(i).gameObject, dt, map);
            return dst;
        }

        // A script's serialised fields (public or [SerializeField], not [NonSerialized]) are copied, its arrays, lists and
        // [Serializable] classes as copies of their own; its other fields start as the class initialises them. The engine's
        // and NGUI's own components keep their whole state.
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool script = t.Assembly != typeof(Object).Assembly && t.Assembly.GetName().Name != "NGUI";
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!script) f.SetValue(dst, Remap(f.GetValue(src), map));
                    else if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), true))
                        f.SetValue(dst, Copy(f.GetValue(src), map));
            }
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is Object || value is string) return Remap(value, map);
            Type type = value.GetType();
            IList list = value as IList;
            if (list != null && (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                IList copy = type.IsArray ? (IList)Array.CreateInstance(type.GetElementType(), list.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < list.Count; i++)
                    if (type.IsArray) copy[i] = Copy(list[i], map); else copy.Add(Copy(list[i], map));
                return copy;
            }
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(object).Assembly) return value;
            object plain = Activator.CreateInstance(type, true);
            CopyFields(value, plain, map);
            return plain;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object mapped;
            if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped)) return mapped;
            Array array = value as Array;
            if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    // A data object of the scripts' own, outside the scene.
    public class ScriptableObject : Object { }
}
