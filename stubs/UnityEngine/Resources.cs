// Stand-in for the Unity engine (Resources, TextAsset, AssetBundle): text assets from the Resources/ folder beside
// the build, every other asset a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Resources.Load caches one asset per type and path and builds misses through Placeholder,
    /// which AssetBundle.Load also calls.
    /// </summary>
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; } = new byte[0];
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Unity returns null for a missing asset; this stub never does, and a cached asset that
        /// tests false is built again.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (type == null) type = typeof(Object);
            string key = type.FullName + ":" + path;
            Object asset;
            if (loaded.TryGetValue(key, out asset) && asset) return asset;
            return loaded[key] = Placeholder(path, type);
        }

        internal static void Forget(string path)
        {
            foreach (string key in loaded.Keys.Where(k => k.EndsWith(":" + path)).ToList()) loaded.Remove(key);
        }

        // A prefab registered with the host, a text asset of the Resources/ folder, or a blank placeholder.
        internal static Object Placeholder(string path, Type type)
        {
            type = Host.AssetType(Path.GetFileName(path), type);
            GameObject prefab = type == typeof(Object) || type == typeof(GameObject) ? Host.Prefab(path) : null;
            if (prefab != null) return prefab;
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                foreach (string f in new[] { file, file + ".txt", file + ".bytes", file + ".csv" })
                    if (File.Exists(f)) return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(f) };
            }
            string name = Path.GetFileName(path);
            if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name, false);
            if (type == typeof(Component) || type == typeof(Transform)) return new GameObject(name, false).transform;
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, false).AddComponent(type);
            Object o = type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null ? new Object() : (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }

        public static void UnloadAsset(Object asset)
        {
            foreach (var key in loaded.Where(p => ReferenceEquals(p.Value, asset)).Select(p => p.Key).ToList()) loaded.Remove(key);
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Host.AllObjects())
            {
                if (type.IsInstanceOfType(go)) found.Add(go);
                found.AddRange(go.components.Where(type.IsInstanceOfType));
            }
            found.AddRange(loaded.Values.Where(o => o && type.IsInstanceOfType(o)));
            return found.ToArray();
        }
    }

    // A bundle read through WWW: a text asset asked from it is the file's text; other assets are placeholders named
    // after the asked name.
    public class AssetBundle : Object
    {
        internal byte[] bytes;
        public Object Load(string name) { return Load(name, typeof(Object)); }
        /// <summary>
        /// A name absent from the bundle still gives a placeholder here, where Unity returns null.
        /// </summary>
        public Object Load(string name, Type type)
        {
            if (type == typeof(TextAsset) && bytes != null && bytes.Length > 0) return new TextAsset { name = name, bytes = bytes };
            return Resources.Placeholder(name, type ?? typeof(Object));
        }
        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { asset = Load(name, type), isDone = true }; }
        /// <summary>
        /// The argument is ignored; in Unity, false leaves the objects already loaded from the
        /// bundle alive while true destroys them.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
