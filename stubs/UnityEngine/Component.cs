// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour): written from the calls in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject == null ? null : gameObject.transform; } }
        public override string name { get { return gameObject == null ? null : gameObject.name; } set { if (gameObject != null) gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObject.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.BroadcastMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessageUpwards(methodName, value, options); }

        internal virtual void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            if (gameObject != null) gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get { return enabledField; }
            set { if (enabledField == value) return; enabledField = value; Refresh(); }
        }
        public bool isActiveAndEnabled { get { return enabledField && gameObject != null && gameObject.activeInHierarchy; } }
        internal virtual void Refresh() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, isOn, started;

        public static void print(object message) { Debug.Log(message); }

        // Awake once the object is active, OnEnable/OnDisable as the enabled state in the hierarchy changes.
        internal override void Refresh()
        {
            if (destroyed || gameObject == null) return;
            bool active = gameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Messages.Call(this, "Awake");
                if (destroyed) return;
            }
            bool on = active && enabledField && awoken;
            if (on && !isOn) { isOn = true; Messages.Call(this, "OnEnable"); }
            else if (!on && isOn) { isOn = false; Messages.Call(this, "OnDisable"); }
            if (!gameObject.activeInHierarchy) Host.StopCoroutines(this, null);
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (isOn) { isOn = false; Messages.Call(this, "OnDisable"); }
            if (awoken) Messages.Call(this, "OnDestroy");
            Host.StopCoroutines(this, null);
            Host.CancelInvokes(this, null);
            base.DestroyNow();
        }

        public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Host.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { Host.CancelInvokes(this, methodName); }
        public bool IsInvoking() { return Host.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object routine = Messages.Call(this, methodName, value);
            return routine is IEnumerator ? Host.StartCoroutine(this, (IEnumerator)routine, methodName) : null;
        }
        public void StopCoroutine(string methodName) { Host.StopCoroutines(this, methodName); }
        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopAllCoroutines() { Host.StopCoroutines(this, null); }
    }

    // Unity's messages are methods found by name (of any access) on the script's own classes.
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            var key = (type, name);
            MethodInfo[] found;
            if (cache.TryGetValue(key, out found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            return cache[key] = list.ToArray();
        }

        public static bool Has(Component target, string name) { return Find(target.GetType(), name).Length > 0; }

        // Calls the method; a one-argument method gets the value. Exceptions are logged as Unity does.
        public static object Call(Component target, string name, object value = null)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            if (methods.Length == 0) return null;
            MethodInfo none = Array.Find(methods, m => m.GetParameters().Length == 0);
            MethodInfo one = Array.Find(methods, m => m.GetParameters().Length == 1 && (value == null
                ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            MethodInfo pick = value == null ? none ?? one : one ?? none;
            if (pick == null) { Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": wrong parameters"); return null; }
            try
            {
                return pick.Invoke(target, pick.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}
