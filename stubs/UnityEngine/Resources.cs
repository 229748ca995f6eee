// Part of the plain stand-in for the Unity engine: Resources (the Resources/ folder beside the program), TextAsset and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text
        {
            get
            {
                int bom = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, bom, m_Bytes.Length - bom);
            }
        }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) { return Create(type, null); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        internal static ScriptableObject Create(Type type, Action<ScriptableObject> fill)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            fill?.Invoke(so);
            Engine.Call(so, "Awake", null, 0);
            Engine.Call(so, "OnEnable", null, 0);
            return so;
        }
    }

    public static class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml" };
        static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        internal static void Clear() { cache.Clear(); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = (path, systemTypeInstance);
            if (cache.TryGetValue(key, out var hit) && hit) return hit;
            var asset = LoadFile(path, systemTypeInstance);
            if (asset != null) cache[key] = asset;
            return asset;
        }

        /// <summary>
        /// Frees nothing and returns an operation that is already finished, unlike Unity, which
        /// unloads unreferenced assets over the following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }

        static string Existing(string basePath, IEnumerable<string> extensions)
        {
            return extensions.Select(e => basePath + e).FirstOrDefault(File.Exists);
        }

        static Object LoadFile(string path, Type type)
        {
            // Assets come from loose files in a Resources folder beside the program's base
            // directory, with the extensions tried in listed order, rather than from assets packed
            // into the build as in Unity.
            var basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
            var name = Path.GetFileName(path);
            string file;
            // The .asset file is parsed here as JSON whose properties fill serialized fields by
            // name, whereas Unity's .asset files are YAML.
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract && File.Exists(basePath + ".asset"))
            {
                using (var doc = JsonDocument.Parse(File.ReadAllText(basePath + ".asset")))
                {
                    var root = doc.RootElement.Clone();
                    var so = ScriptableObject.Create(type, o => Json.Fill(o, root));
                    so.name = name;
                    return so;
                }
            }
            if (type.IsAssignableFrom(typeof(TextAsset)) && (file = Existing(basePath, TextExtensions)) != null)
                return new TextAsset(File.ReadAllBytes(file)) { name = name };
            if ((file = Existing(basePath, ImageExtensions)) != null)
            {
                if (type.IsAssignableFrom(typeof(Sprite))) return Sprite.FromFile(file, name);
                if (type.IsAssignableFrom(typeof(Texture2D))) return Texture2D.FromFile(file, name);
            }
            return null;
        }
    }

    // Fills serialized fields (public or [SerializeField]) from JSON by field name.
    internal static class Json
    {
        internal static void Fill(object target, JsonElement json)
        {
            if (json.ValueKind != JsonValueKind.Object) return;
            foreach (var f in Object.MarkedFields(target.GetType()))
            {
                if (!json.TryGetProperty(f.Name, out var value))
                {
                    var match = json.EnumerateObject().FirstOrDefault(p => string.Equals(p.Name, f.Name, StringComparison.OrdinalIgnoreCase));
                    if (match.Name == null) continue;
                    value = match.Value;
                }
                f.SetValue(target, Convert(value, f.FieldType, f.GetValue(target)));
            }
        }

        static object Convert(JsonElement e, Type type, object existing)
        {
            if (e.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (type == typeof(bool))
                return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0)
                       || (e.ValueKind == JsonValueKind.String && e.GetString().Equals("true", StringComparison.OrdinalIgnoreCase));
            if (type.IsEnum)
                return e.ValueKind == JsonValueKind.Number ? Enum.ToObject(type, e.GetInt64()) : Enum.Parse(type, e.GetString(), true);
            if (type.IsPrimitive || type == typeof(decimal))
            {
                var text = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
                return System.Convert.ChangeType(double.Parse(text, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
            }
            if (typeof(Object).IsAssignableFrom(type))
                return e.ValueKind == JsonValueKind.String ? Resources.Load(e.GetString(), type) : null;
            if (type.IsArray)
            {
                var items = e.EnumerateArray().Select(x => Convert(x, type.GetElementType(), null)).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in e.EnumerateArray()) list.Add(Convert(x, type.GetGenericArguments()[0], null));
                return list;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var args = type.GetGenericArguments();
                var dict = (IDictionary)Activator.CreateInstance(type);
                foreach (var p in e.EnumerateObject())
                {
                    object k = args[0].IsEnum ? Enum.Parse(args[0], p.Name, true)
                             : args[0] == typeof(string) ? p.Name
                             : System.Convert.ChangeType(p.Name, args[0], CultureInfo.InvariantCulture);
                    dict[k] = Convert(p.Value, args[1], null);
                }
                return dict;
            }
            var instance = existing ?? Activator.CreateInstance(type, true);
            Fill(instance, e);
            return instance;
        }
    }
}
