// Stand-in for the Unity engine (not Unity's code): assets and the Resources folder. The game's
// Resources folder is copied beside the program: Resources.Load(name) reads name.txt (or .json)
// as a TextAsset, name.prefab as a GameObject prefab (JSON: its name, its components by class
// name with their serialised fields, its children; a field may refer to a part of the prefab as
// {"ref": "Child/Grandchild"}), and name.asset, a JSON object of the asset's
// serialised fields (with its class as m_Script where the field's type is a base class), as any
// other asset type; name.png gives a texture, blank, of the picture's size. A prefab stays out of the scene until instantiated. A field that refers to another asset holds that asset's Resources name. An asset is
// loaded once and shared until it is destroyed; it is awoken and enabled once its fields are read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject created = (ScriptableObject)Activator.CreateInstance(type, true);
            created.Enable();
            return created;
        }

        internal void Enable()
        {
            SendEngineMessage("Awake");
            SendEngineMessage("OnEnable");
        }

        internal override void DestroyNow()
        {
            if (mDestroyed)
                return;
            SendEngineMessage("OnDisable");
            SendEngineMessage("OnDestroy");
            base.DestroyNow();
        }
    }

    public class TextAsset : Object
    {
        readonly string mText;

        public TextAsset(string text) { mText = text; }

        public string text { get { return mText; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();
        static readonly string[] sTextExtensions = { ".txt", ".json", ".xml", ".bytes" };

        public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            if (sLoaded.TryGetValue(key, out Object cached) && cached != null)
                return cached;
            Object loaded = type == typeof(TextAsset) ? LoadText(path)
                : type == typeof(GameObject) || type == typeof(Object) ? LoadPrefab(path)
                : LoadAsset(path, type);
            if (loaded != null)
            {
                loaded.name = Path.GetFileName(path);
                sLoaded[key] = loaded;
            }
            return loaded;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        static GameObject LoadPrefab(string path)
        {
            string file = Path.Combine(Folder, path + ".prefab");
            return File.Exists(file) ? Build(Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(file)), Path.GetFileName(path), null) : null;
        }

        /// <summary>The prefab's objects: out of the scene from the start, so none of their behaviours wake.</summary>
        static GameObject Build(Newtonsoft.Json.Linq.JObject json, string defaultName, Transform parent)
        {
            var fields = new List<KeyValuePair<Component, Newtonsoft.Json.Linq.JObject>>();
            GameObject go = Build(json, defaultName, parent, fields);
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                ContractResolver = Serialised.Settings.ContractResolver,
                Converters = { new PrefabReferenceConverter(go.transform), Serialised.Settings.Converters[0] },
                ObjectCreationHandling = ObjectCreationHandling.Replace,
            };
            foreach (var pair in fields)
                JsonConvert.PopulateObject(pair.Value.ToString(), pair.Key, settings);
            return go;
        }

        static GameObject Build(Newtonsoft.Json.Linq.JObject json, string defaultName, Transform parent, List<KeyValuePair<Component, Newtonsoft.Json.Linq.JObject>> fields)
        {
            GameObject go = new GameObject((string)json["name"] ?? defaultName);
            if (parent == null)
                go.MarkAsAsset();
            else
                go.transform.parent = parent;
            foreach (Newtonsoft.Json.Linq.JObject component in json["components"] ?? new Newtonsoft.Json.Linq.JArray())
            {
                string typeName = (string)component["type"];
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null)
                    ?? throw new InvalidOperationException("Prefab " + defaultName + ": no component class " + typeName);
                Component added = go.GetComponent(type) ?? go.AddComponent(type);
                if (component["fields"] is Newtonsoft.Json.Linq.JObject values)
                    fields.Add(new KeyValuePair<Component, Newtonsoft.Json.Linq.JObject>(added, values));
            }
            foreach (Newtonsoft.Json.Linq.JObject child in json["children"] ?? new Newtonsoft.Json.Linq.JArray())
                Build(child, "child", go.transform, fields);
            go.SetActive((bool?)json["active"] ?? true);
            return go;
        }

        /// <summary>A field given as {"ref": "Child/Grandchild"} refers to that object of the prefab ("" for its root), or to its component of the field's type.</summary>
        class PrefabReferenceConverter : JsonConverter
        {
            readonly Transform mRoot;

            public PrefabReferenceConverter(Transform root) { mRoot = root; }

            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }
            public override bool CanWrite { get { return false; } }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                Newtonsoft.Json.Linq.JToken token = Newtonsoft.Json.Linq.JToken.ReadFrom(reader);
                if (token.Type == Newtonsoft.Json.Linq.JTokenType.String)
                    return Resources.Load((string)token, objectType);
                if (!(token is Newtonsoft.Json.Linq.JObject reference) || reference["ref"] == null)
                    return null;
                Transform target = mRoot;
                foreach (string name in ((string)reference["ref"]).Split('/', StringSplitOptions.RemoveEmptyEntries))
                    target = target.Find(name) ?? throw new InvalidOperationException("Prefab reference " + reference["ref"] + ": no child " + name);
                return objectType == typeof(GameObject) ? target.gameObject : (object)target.GetComponent(objectType);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }
        }

        /// <summary>Art is a blank placeholder of the picture's size: name.png's header gives it.</summary>
        static Texture2D LoadTexture(string path)
        {
            string file = Path.Combine(Folder, path + ".png");
            if (!File.Exists(file))
                return null;
            byte[] header = File.ReadAllBytes(file);
            int At(int i) { return header[i] << 24 | header[i + 1] << 16 | header[i + 2] << 8 | header[i + 3]; }
            return new Texture2D(At(16), At(20));
        }

        /// <summary>Every live object of the type, active or not, assets included, in an array of that type.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return Object.TypedArray(type, Object.sLive.Where(o => !o.mDestroyed && type.IsInstanceOfType(o)));
        }

        static TextAsset LoadText(string path)
        {
            string file = sTextExtensions.Select(ext => Path.Combine(Folder, path + ext)).FirstOrDefault(File.Exists);
            return file == null ? null : new TextAsset(File.ReadAllText(file));
        }

        static Object LoadAsset(string path, Type type)
        {
            if (typeof(Texture).IsAssignableFrom(type))
                return LoadTexture(path);
            string file = Path.Combine(Folder, path + ".asset");
            if (!File.Exists(file))
                return null;
            string json = File.ReadAllText(file);
            // an asset names its own class as m_Script, which may be more derived than the one asked for
            string script = (string)Newtonsoft.Json.Linq.JObject.Parse(json)["m_Script"];
            Type own = script == null ? type : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).FirstOrDefault(t => t != null);
            if (own == null || !type.IsAssignableFrom(own) || !typeof(ScriptableObject).IsAssignableFrom(own) || own.IsAbstract)
                return null;
            ScriptableObject asset = (ScriptableObject)Activator.CreateInstance(own, true);
            JsonConvert.PopulateObject(json, asset, Serialised.Settings);
            asset.name = Path.GetFileName(path);
            asset.Enable();
            return asset;
        }
    }

    /// <summary>What Unity serialises: public fields and fields marked SerializeField; assets by name.</summary>
    static class Serialised
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver(),
            Converters = { new AssetReferenceConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField), true))
                        yield return field;
        }

        class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Fields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }

        class AssetReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType) && objectType != typeof(ScriptableObject); }
            public override bool CanWrite { get { return false; } }
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return reader.Value is string name ? Resources.Load(name, objectType) : null;
            }
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>Leaves a serialised field out of the editor's inspector.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    /// <summary>The base of the attributes that change how the editor shows a field.</summary>
    public abstract class PropertyAttribute : Attribute { }

    /// <summary>Limits a number field to a range in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;

        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    /// <summary>Shows a text field as several lines in the inspector.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : PropertyAttribute { }

    /// <summary>Lets a behaviour's messages run in the editor as well.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    /// <summary>The player's preferences, kept in memory and written to PlayerPrefs.json in the player's folder on Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> sInts;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, int> Ints
        {
            get
            {
                if (sInts == null)
                    sInts = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
                return sInts;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Ints.TryGetValue(key, out int value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { Ints[key] = value; }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Ints)); }
    }

    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }

        /// <summary>The same for every run on this machine.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }
}
