// Part of the Unity engine stand-in: PlayerPrefs, Resources, TextAsset, JsonUtility, Application and Debug.
#pragma warning disable SYSLIB0050 // Unity's [NonSerialized]/[Serializable] rules are read from these flags
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only two members; Unity's ThreadPriority also has Normal and High.
    /// </summary>
    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1
    }

    /// <summary>
    /// Unity's NetworkReachability also has ReachableViaCarrierDataNetwork, which this stub lacks.
    /// </summary>
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        internal static NetworkReachability _reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        internal static readonly List<string> _openedUrls = new List<string>();

        public static int targetFrameRate { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; }

        /// <summary>
        /// Unity reports the device's actual connection; this stub returns _reachability, which is
        /// the local-network value until it is changed through internal code.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get { return _reachability; }
        }

        /// <summary>
        /// Unity opens the URL in a browser or app; this stub only records it in _openedUrls.
        /// </summary>
        public static void OpenURL(string url)
        {
            _openedUrls.Add(url);
        }

        internal static void Reset()
        {
            _reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            _openedUrls.Clear();
            targetFrameRate = -1;
            backgroundLoadingPriority = ThreadPriority.BelowNormal;
        }
    }

    public static class Debug
    {
        internal static readonly List<string> _errors = new List<string>();

        /// <summary>
        /// Log and LogWarning print to standard output only while Host.Verbose is set, whereas
        /// Unity always writes them to its console and log.
        /// </summary>
        public static void Log(object message)
        {
            if (Host.Verbose)
            {
                Console.WriteLine(message);
            }
        }

        public static void LogWarning(object message)
        {
            if (Host.Verbose)
            {
                Console.WriteLine("Warning: " + message);
            }
        }

        /// <summary>
        /// Errors and exceptions are also collected in _errors, besides being written to standard
        /// error; Unity only sends them to its console and log.
        /// </summary>
        public static void LogError(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            _errors.Add(text);
            Console.Error.WriteLine("Error: " + text);
        }

        public static void LogException(Exception exception)
        {
            string text = exception == null ? "Null exception" : exception.ToString();
            _errors.Add(text);
            Console.Error.WriteLine("Exception: " + text);
        }
    }

    /// <summary>
    /// Only int and float values can be set here; Unity's PlayerPrefs also has SetString,
    /// GetString, HasKey, DeleteKey and DeleteAll.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _store = new Dictionary<string, object>();
        private static string _file;

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return _store.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _store[key] = value;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return _store.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            _store[key] = value;
        }

        /// <summary>
        /// Unity keeps prefs in a platform store such as the registry or a plist; this stub writes
        /// a JSON file grouped by value type, and only once the internal Open has named a file, so
        /// before that values live in memory only.
        /// </summary>
        public static void Save()
        {
            if (_file == null)
            {
                return;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
                {
                    w.WriteStartObject();
                    WriteSection(w, "ints", typeof(int));
                    WriteSection(w, "floats", typeof(float));
                    WriteSection(w, "strings", typeof(string));
                    w.WriteEndObject();
                }
                File.WriteAllBytes(_file, ms.ToArray());
            }
        }

        private static void WriteSection(Utf8JsonWriter w, string name, Type type)
        {
            w.WriteStartObject(name);
            foreach (KeyValuePair<string, object> p in _store)
            {
                if (p.Value.GetType() != type)
                {
                    continue;
                }
                if (type == typeof(int))
                {
                    w.WriteNumber(p.Key, (int)p.Value);
                }
                else if (type == typeof(float))
                {
                    w.WriteNumber(p.Key, (float)p.Value);
                }
                else
                {
                    w.WriteString(p.Key, (string)p.Value);
                }
            }
            w.WriteEndObject();
        }

        internal static string File_
        {
            get { return _file; }
        }

        internal static void Open(string file)
        {
            _store = new Dictionary<string, object>();
            _file = file;
            if (!File.Exists(file))
            {
                return;
            }
            string text = File.ReadAllText(file);
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            using (JsonDocument doc = JsonDocument.Parse(text))
            {
                JsonElement root = doc.RootElement;
                JsonElement section;
                if (root.TryGetProperty("ints", out section))
                {
                    foreach (JsonProperty p in section.EnumerateObject())
                    {
                        _store[p.Name] = p.Value.GetInt32();
                    }
                }
                if (root.TryGetProperty("floats", out section))
                {
                    foreach (JsonProperty p in section.EnumerateObject())
                    {
                        _store[p.Name] = p.Value.GetSingle();
                    }
                }
                if (root.TryGetProperty("strings", out section))
                {
                    foreach (JsonProperty p in section.EnumerateObject())
                    {
                        _store[p.Name] = p.Value.GetString();
                    }
                }
            }
        }
    }

    public class TextAsset : Object
    {
        private readonly string _text;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            _text = text ?? "";
        }

        public string text
        {
            get { return _text; }
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// Unity loads any asset type from the built Resources folders; this stub only reads a text
        /// file, path plus .json and then .txt, from a Resources folder beside the program, and
        /// gives null for any other type or a missing file. Because the check is assignability,
        /// asking for Object also yields a TextAsset.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file))
                {
                    file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                }
                if (!File.Exists(file))
                {
                    return null;
                }
                TextAsset asset = new TextAsset(File.ReadAllText(file));
                asset.name = Path.GetFileName(path);
                return asset;
            }
            return null;
        }
    }

    public static class JsonUtility
    {
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null)
            {
                throw new ArgumentNullException("objectToOverwrite");
            }
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw new ArgumentException("JSON must represent an object type.");
                }
                Fill(doc.RootElement, objectToOverwrite);
            }
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0)
                    {
                        continue;
                    }
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static object Fill(JsonElement e, object target)
        {
            Dictionary<string, FieldInfo> fields = new Dictionary<string, FieldInfo>();
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                fields[f.Name] = f;
            }
            foreach (JsonProperty p in e.EnumerateObject())
            {
                FieldInfo f;
                if (!fields.TryGetValue(p.Name, out f))
                {
                    continue;
                }
                if (typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    continue;
                }
                bool ok;
                object value = Convert(p.Value, f.FieldType, f.GetValue(target), out ok);
                if (ok)
                {
                    f.SetValue(target, value);
                }
            }
            return target;
        }

        private static object Convert(JsonElement e, Type type, object existing, out bool ok)
        {
            ok = true;
            if (e.ValueKind == JsonValueKind.Null || e.ValueKind == JsonValueKind.Undefined)
            {
                ok = false;
                return null;
            }
            if (type == typeof(string))
            {
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            }
            if (type == typeof(bool))
            {
                if (e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False)
                {
                    return e.GetBoolean();
                }
                if (e.ValueKind == JsonValueKind.Number)
                {
                    return e.GetDouble() != 0;
                }
                ok = false;
                return null;
            }
            if (type.IsEnum)
            {
                if (e.ValueKind == JsonValueKind.Number)
                {
                    return Enum.ToObject(type, e.GetInt64());
                }
                if (e.ValueKind == JsonValueKind.String)
                {
                    try
                    {
                        return Enum.Parse(type, e.GetString());
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                ok = false;
                return null;
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                double d;
                if (e.ValueKind == JsonValueKind.Number)
                {
                    d = e.GetDouble();
                }
                else if (e.ValueKind == JsonValueKind.String && double.TryParse(e.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                }
                else if (e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.False)
                {
                    d = e.GetBoolean() ? 1 : 0;
                }
                else
                {
                    ok = false;
                    return null;
                }
                if (type == typeof(float)) return (float)d;
                if (type == typeof(double)) return d;
                if (type == typeof(int)) return (int)d;
                if (type == typeof(long)) return (long)d;
                if (type == typeof(short)) return (short)d;
                if (type == typeof(byte)) return (byte)d;
                if (type == typeof(uint)) return (uint)d;
                if (type == typeof(ulong)) return (ulong)d;
                if (type == typeof(char)) return (char)(int)d;
                return System.Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
            }
            if (type.IsArray)
            {
                if (e.ValueKind != JsonValueKind.Array)
                {
                    ok = false;
                    return null;
                }
                Type elem = type.GetElementType();
                List<object> items = ReadItems(e, elem);
                Array arr = Array.CreateInstance(elem, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    arr.SetValue(items[i], i);
                }
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (e.ValueKind != JsonValueKind.Array)
                {
                    ok = false;
                    return null;
                }
                Type elem = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in ReadItems(e, elem))
                {
                    list.Add(item);
                }
                return list;
            }
            if (e.ValueKind == JsonValueKind.Object)
            {
                object target = existing ?? Activator.CreateInstance(type, true);
                Fill(e, target);
                return target;
            }
            ok = false;
            return null;
        }

        private static List<object> ReadItems(JsonElement e, Type elem)
        {
            List<object> items = new List<object>();
            foreach (JsonElement item in e.EnumerateArray())
            {
                bool ok;
                object v = Convert(item, elem, null, out ok);
                if (!ok)
                {
                    v = elem.IsValueType ? Activator.CreateInstance(elem) : (elem == typeof(string) ? "" : null);
                }
                items.Add(v);
            }
            return items;
        }
    }
}
