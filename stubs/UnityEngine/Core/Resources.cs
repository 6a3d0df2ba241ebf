// Stand-in for the Unity engine (UnityEngine), which can't be had here: Resources (prefabs in the JSON format, text assets, placeholders) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public partial class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> assetExtensions = new Dictionary<string, Type> { { ".ttf", typeof(Font) }, { ".mat", typeof(Material) } };
        static readonly string[] textExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml" };

        internal static void ResetCache()
        {
            cache.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.FullName;
            Object found;
            if (cache.TryGetValue(key, out found) && !Object.IsNull(found))
            {
                return found;
            }
            found = LoadUncached(path, systemTypeInstance);
            if (found != null)
            {
                cache[key] = found;
            }
            return found;
        }

        static Object LoadUncached(string path, Type type)
        {
            string full = Path.Combine(EngineHost.ResourcesPath, path);
            bool wantsPrefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (wantsPrefab && File.Exists(full + ".prefab.json"))
            {
                GameObject prefab = PrefabLoader.Load(full + ".prefab.json");
                if (typeof(Component).IsAssignableFrom(type))
                {
                    return prefab.GetComponent(type);
                }
                return prefab;
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                foreach (string ext in textExtensions)
                {
                    if (File.Exists(full + ext))
                    {
                        return new TextAsset(File.ReadAllBytes(full + ext)) { name = Path.GetFileName(path) };
                    }
                }
            }
            // Imported assets other than text: the file's extension tells the asset's type, as Unity's importer does.
            if (type == typeof(Object))
            {
                foreach (KeyValuePair<string, Type> asset in assetExtensions)
                {
                    if (File.Exists(full + asset.Key))
                    {
                        type = asset.Value;
                    }
                }
            }
            if (type != typeof(Object) && type != typeof(GameObject) && type != typeof(TextAsset) && !typeof(Component).IsAssignableFrom(type)
                && typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
            {
                Object placeholder = (Object)Activator.CreateInstance(type, true);
                placeholder.name = Path.GetFileName(path);
                return placeholder;
            }
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll(path, typeof(Object));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return LoadAll(path, typeof(T)).OfType<T>().ToArray();
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(EngineHost.ResourcesPath, path);
            if (!Directory.Exists(dir))
            {
                return new Object[0];
            }
            List<Object> found = new List<Object>();
            foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
            {
                string name = Path.GetFileName(file);
                string stem = name.EndsWith(".prefab.json") ? name.Substring(0, name.Length - 12) : Path.GetFileNameWithoutExtension(name);
                if (name.EndsWith(".meta"))
                {
                    continue;
                }
                Object o = Load(path.TrimEnd('/') + "/" + stem, systemTypeInstance);
                if (o != null && systemTypeInstance.IsInstanceOfType(o) && !found.Contains(o))
                {
                    found.Add(o);
                }
            }
            return found.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return EngineHost.FindObjects(type, true);
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray();
        }
    }

    public partial class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this(new byte[0])
        {
        }

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text))
        {
        }

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public string text
        {
            get { return Decode(data); }
        }

        // UTF-8 without its byte-order mark, as the engine reads text.
        internal static string Decode(byte[] data)
        {
            string s = Encoding.UTF8.GetString(data);
            return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
        }

        public override string ToString()
        {
            return text;
        }
    }
}
