// Stand-in for Unity's Resources loader and SceneManager (UnityEngine, UnityEngine.SceneManagement): assets are read
// from the Resources folder beside the program; prefabs are JSON descriptions built into objects outside the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Resources
    {
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f)
                .Select(load).FirstOrDefault(o => o != null && type.IsInstanceOfType(o));
        }

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) { Object one = Load(path, type); return one == null ? new Object[0] : new[] { one }; }
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(load).Where(o => o != null && type.IsInstanceOfType(o)).ToArray();
        }

        private static Object load(string file)
        {
            if (cache.TryGetValue(file, out Object cached)) return cached;
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".xml": case ".json": case ".txt": asset = new TextAsset(File.ReadAllText(file)); break;
                case ".png":
                    byte[] png = File.ReadAllBytes(file);
                    // Width and height come from the PNG header and no pixels are read; the image
                    // becomes only a Sprite, whereas Unity can also load it as a Texture2D.
                    int w = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], h = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
                    asset = Sprite.Create(new Texture2D(w, h) { name = name }, new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
                    break;
                // Fonts and audio clips are empty objects and nothing is read from the file,
                // unlike Unity, which imports the font and the sound data.
                case ".ttf": asset = new Font(); break;
                case ".wav": case ".ogg": case ".mp3": asset = new AudioClip(); break;
                case ".prefab": asset = Prefab.build(JsonNode.Parse(File.ReadAllText(file)).AsObject()); break;
                default: return null;
            }
            asset.name = name;
            cache[file] = asset;
            return asset;
        }
    }

    /// <summary>Builds a GameObject tree, outside the scene, from a prefab description.</summary>
    internal static class Prefab
    {
        internal static GameObject build(JsonObject description)
        {
            bool outer = Engine.loadingAsset;
            Engine.loadingAsset = true;
            try
            {
                List<Action> references = new List<Action>();
                GameObject root = make(description, null, references);
                foreach (Action resolve in references) resolve();
                return root;
            }
            finally { Engine.loadingAsset = outer; }
        }

        private static GameObject make(JsonObject d, GameObject root, List<Action> references)
        {
            JsonArray components = d["components"]?.AsArray() ?? new JsonArray();
            bool rect = components.Any(c => (string)c["type"] == "RectTransform");
            GameObject go = new GameObject((string)d["name"] ?? "GameObject", false, rect ? new[] { typeof(RectTransform) } : new Type[0]);
            root = root ?? go;
            if (d["tag"] != null) go.tag = (string)d["tag"];
            if (d["active"] != null) go.activeSelfValue = (bool)d["active"];
            if (d["position"] != null) go.transform.localPosition = (Vector3)value(d["position"], typeof(Vector3));
            if (d["scale"] != null) go.transform.localScale = (Vector3)value(d["scale"], typeof(Vector3));
            foreach (JsonObject c in components.Select(c => c.AsObject()))
            {
                string typeName = (string)c["type"];
                Component component = typeName == "RectTransform" || typeName == "Transform" ? go.transform : go.AddComponent(find(typeName));
                foreach (KeyValuePair<string, JsonNode> key in c.Where(k => k.Key != "type")) set(component, key.Key, key.Value, root, references);
            }
            foreach (JsonNode child in d["children"]?.AsArray() ?? new JsonArray())
                make(child.AsObject(), root, references).transform.SetParent(go.transform, false);
            return go;
        }

        internal static Type find(string name)
        {
            Type t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
                .Where(x => x.Name == name && typeof(Component).IsAssignableFrom(x)).OrderBy(x => x.Assembly == typeof(Prefab).Assembly ? 0 : 1).FirstOrDefault();
            return t ?? throw new ArgumentException("Unknown component type in prefab: " + name);
        }

        private static void set(Component c, string key, JsonNode node, GameObject root, List<Action> references)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo f = null; PropertyInfo p = null;
            for (Type t = c.GetType(); t != null && f == null && p == null; t = t.BaseType)
            {
                f = t.GetField(key, flags | BindingFlags.DeclaredOnly);
                if (f == null) p = t.GetProperty(key, flags | BindingFlags.DeclaredOnly);
            }
            if (f == null && (p == null || !p.CanWrite)) throw new ArgumentException($"Prefab key {key} not on {c.GetType().Name}");
            Type type = f?.FieldType ?? p.PropertyType;
            Action<object> assign = v => { if (f != null) f.SetValue(c, v); else p.SetValue(c, v); };
            if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
            {
                string path = (string)node;
                references.Add(() =>
                {
                    Transform t = path == "." ? root.transform : root.transform.Find(path);
                    assign(type == typeof(GameObject) ? (object)t?.gameObject : type == typeof(Transform) ? t : t?.GetComponent(type));
                });
            }
            else assign(value(node, type));
        }

        internal static object value(JsonNode node, Type type)
        {
            if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color))
            {
                float[] n = node.AsArray().Select(x => (float)x).ToArray();
                float at(int i, float d) => i < n.Length ? n[i] : d;
                if (type == typeof(Vector2)) return new Vector2(at(0, 0), at(1, 0));
                if (type == typeof(Color)) return new Color(at(0, 1), at(1, 1), at(2, 1), at(3, 1));
                return new Vector3(at(0, 0), at(1, 0), at(2, 0));
            }
            if (type.IsEnum) return Enum.Parse(type, (string)node);
            if (type == typeof(string)) return (string)node;
            if (type == typeof(bool)) return (bool)node;
            if (type.IsPrimitive) return Convert.ChangeType(node.GetValue<double>(), type, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(type)) return Resources.Load((string)node, type);
            throw new ArgumentException("Prefab value of type " + type.Name + " not supported");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Unlike Unity's Scene, this one carries only a name: no build index, path or loaded state.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scenes by build index: 0 Menu, 1 GameArea, 2 Options, 3 Shop, 4 LevelEditor.</summary>
        public static string[] sceneNames = { "Menu", "GameArea", "Options", "Shop", "LevelEditor" };
        /// <summary>Set by the host: builds the objects of the scene with the given build index.</summary>
        public static Action<int> builder;
        private static Scene active;
        private static int? pending;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int buildIndex) => pending = buildIndex;

        internal static void reset() { active = new Scene(); pending = null; Physics2D.reset(); }

        /// <summary>Replaces the scene now: everything not kept by DontDestroyOnLoad goes, and the host builds the new one.</summary>
        public static void loadNow(int buildIndex)
        {
            pending = null;
            Engine.unloadScene();
            Physics2D.reset();
            active = new Scene { name = sceneNames[buildIndex] };
            Console.WriteLine("[Scene] " + active.name);
            Engine.build(() => builder(buildIndex));
        }

        internal static void endOfFrame() { if (pending.HasValue) loadNow(pending.Value); }
    }
}
