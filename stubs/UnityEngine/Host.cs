// Stand-in for the Unity engine: the player loop (the host) that places scripts and runs frames, and scene references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal enum Phase { FixedUpdate, Update, EndOfFrame }

        sealed class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]>(), cameras = new Dictionary<string, Type[]>();
        static readonly Dictionary<string, Type[][]> prefabs = new Dictionary<string, Type[][]>();
        static readonly Dictionary<string, Type> assets = new Dictionary<string, Type>();
        static readonly Dictionary<string, Action<GameObject>> joins = new Dictionary<string, Action<GameObject>>();
        static readonly List<string> sceneOrder = new List<string>();
        static string pendingLevel;
        static bool pendingAdditive;
        static AsyncOperation pendingOperation;

        public const float FrameTime = 1f / 30f;
        public static bool QuitRequested { get; internal set; }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Unregister(GameObject go) { objects.Remove(go); }
        internal static GameObject[] AllObjects() { return objects.ToArray(); }

        // ---- placing scripts ----
        // A fresh root object with the script; its scene references are filled before any Awake runs (the root's first, as the
        // scene's parts wake in hierarchy order).
        public static GameObject Place(Type script)
        {
            return Place(script.Name, "Untagged", script);
        }

        static GameObject Place(string name, string tag, params Type[] scripts)
        {
            GameObject go = new GameObject(name) { tag = tag };
            go.activeSelfField = false;
            foreach (Type script in scripts) FillSceneReferences(go.AddComponent(script));
            go.activeSelfField = true;
            go.Activate();
            return go;
        }

        public static T FillSceneReferences<T>(T script) where T : Component
        {
            FillSceneReferences((Component)script);
            return script;
        }

        // Each empty public or [SerializeField] field of a GameObject or component type (not [HideInInspector]) gets a blank
        // child named after it; an empty array or list field is an empty one, as the editor leaves it. The component put on
        // such a child has its own references filled the same way (as a prefab wires its parts), three levels deep at most;
        // the third level's templates too, each a prefab of its own.
        public static void FillSceneReferences(Component c)
        {
            FillSceneReferences(c, c, 3, null);
        }

        // In a prefab that the host holds, a field of the type of one of its scripts is that script. A [Serializable] class
        // of the scripts' own that the table puts in a field is filled the same way, its children under the owner.
        static void FillSceneReferences(object target, Component owner, int depth, List<Component> prefabScripts)
        {
            for (Type t = target.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), true)) continue;
                    Field held;
                    // what the table gives the script's own class, else the class that declares the field
                    if (!fields.TryGetValue(target.GetType().Name + "." + f.Name, out held)) fields.TryGetValue(t.Name + "." + f.Name, out held);
                    if (depth < 1 && (held == null || !held.template)) continue; // past the depth, only a template (a prefab of its own)
                    bool isList = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
                    if (f.FieldType.IsArray || isList)
                    {
                        IList value = (IList)f.GetValue(target);
                        if (value != null && (value.Count > 0 || held == null)) continue;
                        Type element = isList ? f.FieldType.GetGenericArguments()[0] : f.FieldType.GetElementType();
                        int count = held == null ? 0 : held.count;
                        value = isList ? (IList)Activator.CreateInstance(f.FieldType) : Array.CreateInstance(element, count);
                        for (int i = 0; i < count; i++)
                        {
                            object item = Part(owner, f.Name + i, element, held, depth);
                            if (isList) value.Add(item); else value[i] = item;
                        }
                        f.SetValue(target, value);
                        continue;
                    }
                    bool sceneObject = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType);
                    if (!sceneObject && (held == null || !f.FieldType.IsClass || f.FieldType == typeof(string))) continue;
                    if (f.FieldType.IsAbstract && f.FieldType != typeof(Component)) continue;
                    if (f.IsDefined(typeof(HideInInspector), true)) continue; // the editor shows no slot to fill
                    if (held != null && held.count == 0) continue; // a slot the prefab leaves empty
                    object current = f.GetValue(target);
                    if (current as Object || current != null && !(current is Object)) continue;
                    Component script = prefabScripts == null ? null : prefabScripts.FirstOrDefault(o => o != target && o.GetType() == f.FieldType);
                    f.SetValue(target, script ?? Part(owner, f.Name, f.FieldType, held, depth));
                }
        }

        // A blank child that fills a field of the owner: the object itself, its transform, or a component of the field's type,
        // with the scripts that the field holds (their references filled in turn). Of the table's fields, an asset is a blank
        // placeholder and a [Serializable] class a new one; a field of another type keeps its default.
        static object Part(Component owner, string name, Type type, Field held, int depth)
        {
            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type) || type.IsAbstract && type != typeof(Component))
            {
                if (type.IsValueType) return Activator.CreateInstance(type);
                if (held != null && typeof(Object).IsAssignableFrom(type) && !type.IsAbstract) return Resources.Placeholder(name, type);
                if (held == null || !type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(object).Assembly) return null;
                object plain = Activator.CreateInstance(type, true);
                foreach (FieldInfo text in type.GetFields().Where(f => f.FieldType == typeof(string) && f.GetValue(plain) == null))
                    text.SetValue(plain, ""); // as Unity gives a string it serialises
                if (depth > 1) FillSceneReferences(plain, owner, depth - 1, null);
                return plain;
            }
            bool template = held != null && held.template;
            GameObject child = new GameObject(name, !template);
            if (!template) child.transform.SetParentQuiet(owner.transform);
            var parts = new List<Component>();
            if (type != typeof(GameObject) && type != typeof(Transform) && type != typeof(Component)) parts.Add(child.AddComponent(type));
            if (held != null)
            {
                parts.AddRange(held.scripts.Select(child.AddComponent));
                foreach (Type part in held.partScripts)
                {
                    GameObject holder = new GameObject(part.Name);
                    holder.transform.SetParentQuiet(child.transform);
                    parts.Add(holder.AddComponent(part));
                }
                if (held.set != null) held.set(child);
            }
            // a template is a prefab of its own: its parts are filled as a prefab's are (but a template met while one is being
            // filled, such as a row's field that names its own list, no deeper than its place)
            bool fresh = template && templatesFilling == 0;
            if (fresh) templatesFilling++;
            try { if (depth > 0 || fresh) foreach (Component part in parts) FillSceneReferences(part, part, fresh ? 3 : depth - 1, null); }
            finally { if (fresh) templatesFilling--; }
            if (template) foreach (Transform t in child.GetComponentsInChildren<Transform>(true)) Unregister(t.gameObject);
            if (type == typeof(GameObject)) return child;
            return parts.Count > 0 && type != typeof(Transform) && type != typeof(Component) ? (object)parts[0] : child.transform;
        }

        static int templatesFilling;

        sealed class Field { public int count; public Type[] scripts, partScripts; public Action<GameObject> set; public bool template; }
        static readonly Dictionary<string, Field> fields = new Dictionary<string, Field>();

        // What a script's field holds in the scenes and prefabs, where the code reads parts through it: the child that fills
        // it holds these scripts too, and each part script on a child of its own; set gives them their values. An array or
        // list field holds count such children (of a field of values, count default values); a single field of count 0 stays
        // empty, as a prefab leaves a slot that the code sets.
        public static void RegisterField(Type script, string field, int count, Type[] scripts, Type[] partScripts = null, Action<GameObject> set = null)
        {
            fields[script.Name + "." + field] = new Field { count = count, scripts = scripts, partScripts = partScripts ?? new Type[0], set = set };
        }

        // A template that a script clones its rows from: a prefab of its own outside the scene, holding these scripts.
        public static void RegisterTemplate(Type script, string field, params Type[] scripts)
        {
            fields[script.Name + "." + field] = new Field { count = 1, scripts = scripts, partScripts = new Type[0], template = true };
        }

        // The root scripts placed, in order, when the game loads that level; "*" stands for every level not registered by name.
        public static void RegisterScene(string sceneName, params Type[] rootScripts)
        {
            if (!scenes.ContainsKey(sceneName)) sceneOrder.Add(sceneName);
            scenes[sceneName] = rootScripts;
        }

        // The level's main camera (Camera.main), placed before its root scripts: "Main Camera" tagged "MainCamera", with these scripts.
        public static void RegisterCamera(string sceneName, params Type[] scripts)
        {
            cameras[sceneName] = scripts;
        }

        // The scripts that a prefab holds, which the game loads by name (Resources.Load, or an asset of a bundle): its root
        // scripts on its root object, and each part script on a child of its own.
        public static void RegisterPrefab(string prefabName, Type[] rootScripts, params Type[] partScripts)
        {
            RegisterPrefab(prefabName, rootScripts, partScripts, null);
        }

        // The same, with the joins that the prefab holds (a field that names a sibling script, the tag and layer) set by join.
        public static void RegisterPrefab(string prefabName, Type[] rootScripts, Type[] partScripts, Action<GameObject> join)
        {
            prefabs[prefabName] = new[] { rootScripts, partScripts };
            if (join != null) joins[prefabName] = join; else joins.Remove(prefabName);
            Resources.Forget(prefabName);
        }

        // The prefab as an asset outside the scene, its references filled (a field of the type of one of its scripts is
        // that script).
        internal static GameObject Prefab(string name)
        {
            Type[][] scripts;
            if (!prefabs.TryGetValue(name, out scripts)) return null;
            GameObject prefab = new GameObject(name, false);
            var all = scripts[0].Select(prefab.AddComponent).ToList();
            foreach (Type part in scripts[1])
            {
                GameObject child = new GameObject(part.Name, false);
                child.transform.SetParentQuiet(prefab.transform);
                all.Add(child.AddComponent(part));
            }
            foreach (Component script in all) FillSceneReferences(script, script, 3, all);
            Action<GameObject> join;
            if (joins.TryGetValue(name, out join)) join(prefab);
            foreach (GameObject go in prefab.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject)) Unregister(go);
            return prefab;
        }

        // The type of an asset that the game loads by name as a plain Object (a bundle's material): its blank placeholder is one.
        public static void RegisterAsset(string assetName, Type type)
        {
            assets[assetName] = type;
        }

        internal static Type AssetType(string assetName, Type asked)
        {
            Type held;
            return assets.TryGetValue(assetName, out held) && asked.IsAssignableFrom(held) ? held : asked;
        }

        internal static string SceneName(int index) { return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : index.ToString(); }
        internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }

        internal static AsyncOperation RequestLevel(string name, bool additive)
        {
            pendingLevel = name;
            pendingAdditive = additive;
            return pendingOperation = new AsyncOperation();
        }

        // ---- running frames ----
        public static int Run(int frames)
        {
            int n = 0;
            while (n < frames && !QuitRequested) { Frame(); n++; }
            return n;
        }

        public static void Frame()
        {
            Time.Advance(FrameTime);
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    object r = Messages.Call(b, "Start");
                    if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, "Start");
                }
            Send("FixedUpdate");
            RunCoroutines(Phase.FixedUpdate);
            Send("Update");
            RunInvokes();
            RunCoroutines(Phase.Update);
            Send("LateUpdate");
            RunCoroutines(Phase.EndOfFrame);
            RunDestroys();
            if (pendingLevel != null) LoadPendingLevel();
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Messages.Call(b, message);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.due > Time.time + 1e-5f || !i.owner.gameObject.activeInHierarchy) continue;
                if (i.repeat < 0f) invokes.Remove(i);
                else i.due += Math.Max(i.repeat, 1e-4f);
                Messages.Call(i.owner, i.method);
            }
        }

        static void RunCoroutines(Phase phase)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.Ready(phase)) c.Step();
            coroutines.RemoveAll(c => c.done);
        }

        static void RunDestroys()
        {
            var due = destroys.Where(d => d.Value <= Time.time + 1e-5f).ToList();
            destroys.RemoveAll(due.Contains);
            foreach (var d in due) Object.DestroyImmediate(d.Key);
        }

        static void LoadPendingLevel()
        {
            string level = pendingLevel;
            AsyncOperation operation = pendingOperation;
            pendingLevel = null;
            pendingOperation = null;
            if (!pendingAdditive)
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.parent == null && !go.keepOnLoad) go.DestroyNow();
            Application.loadedLevelName = level;
            Application.loadedLevel = SceneIndex(level);
            Type[] roots;
            if (cameras.TryGetValue(scenes.ContainsKey(level) ? level : "*", out roots)) Place("Main Camera", "MainCamera", roots);
            if (scenes.TryGetValue(level, out roots) || scenes.TryGetValue("*", out roots))
                foreach (Type root in roots) Place(root);
            else Debug.LogWarning("Level '" + level + "' has no root script registered with the host");
            operation.isDone = true;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) go.DestroyNow();
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            scenes.Clear();
            sceneOrder.Clear();
            cameras.Clear();
            fields.Clear();
            pendingLevel = null;
            pendingOperation = null;
            QuitRequested = false;
            Time.Reset();
            Application.loadedLevelName = "";
            Application.loadedLevel = 0;
        }

        // ---- bookkeeping for Object and MonoBehaviour ----
        internal static void ScheduleDestroy(Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            var c = new Coroutine(owner, routine, methodName);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.Stop();
                return c;
            }
            coroutines.Add(c);
            c.Step();
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (ReferenceEquals(c.owner, owner) && (methodName == null || c.methodName == methodName)) c.Stop();
        }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (ReferenceEquals(c.owner, owner) && c.stack.Contains(routine)) c.Stop();
        }
    }
}
