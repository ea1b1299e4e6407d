// Stand-in for the Unity engine's assets and files: AssetBundle, Resources, textures, PlayerPrefs (a file
// in the data folder) and WWW/WWWForm over a real HTTP client. Loaded assets are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    internal static class Placeholders
    {
        // A blank asset of the asked type, named by its path.
        internal static Object Make(string path, Type type)
        {
            return Make(path, type, new string[0]);
        }

        // A blank prefab takes what the placeholder's text lines say it holds: "PATH x y z" places the child
        // PATH, "PATH BoxCollider w h d" gives it a box collider of that size ("... isTrigger": a trigger),
        // "PATH Layer NAME" puts it on a layer.
        internal static Object Make(string path, Type type, string[] lines)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            if (type == null || type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Engine.MakePlaceholder(name);
                foreach (string line in lines)
                {
                    // PATH may hold spaces: the words after it are read from the line's end.
                    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    int n = w.Length;
                    bool trigger = n >= 6 && w[n - 1] == "isTrigger";
                    n -= trigger ? 1 : 0;
                    if (n >= 3 && w[n - 2] == "Layer")
                    {
                        go.transform.Find(string.Join(" ", w, 0, n - 2)).gameObject.layer = LayerMask.NameToLayer(w[n - 1]);
                    }
                    else if (n >= 5 && w[n - 4] == "BoxCollider")
                    {
                        BoxCollider box = go.transform.Find(string.Join(" ", w, 0, n - 4)).gameObject.GetComponent<BoxCollider>();
                        box.size = new Vector3(Number(w[n - 3]), Number(w[n - 2]), Number(w[n - 1]));
                        box.isTrigger = trigger;
                    }
                    else if (n >= 4)
                    {
                        go.transform.Find(string.Join(" ", w, 0, n - 3)).localPosition = new Vector3(Number(w[n - 3]), Number(w[n - 2]), Number(w[n - 1]));
                    }
                }
                return typeof(Component).IsAssignableFrom(type) ? (Object)go.GetComponent(type) : go;
            }
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        static float Number(string text)
        {
            return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    // A placeholder bundle's file is text: a first line naming the type of its assets (e.g. "AudioClip"; none:
    // prefabs), then the lines of what its prefab holds (see Placeholders.Make).
    public class AssetBundle : Object
    {
        string[] lines = new string[0];

        internal static AssetBundle Make(string name, byte[] bytes)
        {
            AssetBundle bundle = new AssetBundle();
            bundle.name = name;
            if (bytes != null && bytes.Length <= 65536)
            {
                bundle.lines = Encoding.UTF8.GetString(bytes).Split('\n', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
            }
            return bundle;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            // Real bundle archives are not parsed here, unlike Unity. A file of at most 65536
            // bytes is read as the placeholder text. A larger file gives a bundle with no lines,
            // so its assets come out as blank prefabs.
            return Make(Path.GetFileName(path), new FileInfo(path).Length > 65536 ? null : File.ReadAllBytes(path));
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            return new AssetBundleCreateRequest(binary == null ? null : Make("memory", binary));
        }

        // Gives an asset of the type that the bundle's first line names; prefabs when it names none.
        public Object LoadAsset(string name)
        {
            Type kind = lines.Length == 0 || lines[0].Contains(' ') ? null : typeof(Object).Assembly.GetType("UnityEngine." + lines[0]);
            return LoadAsset(name, kind ?? typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        // The lines tell of the bundle's own prefab, the one named as its file (any one for a bundle from memory).
        public Object LoadAsset(string name, Type type)
        {
            string main = this.name == "memory" ? null : Path.GetFileNameWithoutExtension(this.name);
            // Any name gives a new blank asset here, even one the bundle does not hold, whereas
            // Unity's LoadAsset returns null then.
            return Placeholders.Make(name, type, main == null || string.Equals(main, Path.GetFileNameWithoutExtension(name), StringComparison.OrdinalIgnoreCase) ? lines : new string[0]);
        }

        public string[] GetAllAssetNames()
        {
            // Only the bundle's own file name without extension is given, whereas Unity lists the
            // full lower-case paths of the assets inside the bundle.
            return new string[] { Path.GetFileNameWithoutExtension(name) };
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            // The argument is ignored and no loaded asset is destroyed, unlike Unity, where true
            // also destroys the assets loaded from the bundle.
            destroyed = true;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        readonly AssetBundle m_bundle;

        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            m_bundle = bundle;
        }

        public AssetBundle assetBundle
        {
            get { return m_bundle; }
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            // Any path gives a new blank asset here, unlike Unity, which returns null when nothing
            // is found at that path.
            return Placeholders.Make(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Placeholders.Make(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            return Placeholders.Make(path, type);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded in this stub, whereas Unity frees assets that are no longer
            // referenced.
            return new AsyncOperation();
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;
        static string s_file;

        // Kept in "playerprefs.txt" of the data folder, one key=value a line (escaped).
        static Dictionary<string, string> Values
        {
            get
            {
                string file = Application.DataFolder + "/playerprefs.txt";
                if (s_values == null || s_file != file)
                {
                    s_file = file;
                    s_values = new Dictionary<string, string>();
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0)
                            {
                                s_values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
                            }
                        }
                    }
                }
                return s_values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until Save is called or the application quits.
            Save();
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                sb.Append(Uri.EscapeDataString(pair.Key)).Append('=').Append(Uri.EscapeDataString(pair.Value)).Append('\n');
            }
            File.WriteAllText(s_file, sb.ToString());
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string s;
            int v;
            return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string s;
            return Values.TryGetValue(key, out s) ? s : defaultValue;
        }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in fields)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('&');
                    }
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value ?? ""));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    // A web request (GET, or POST with a form) run on a real HTTP client; file:// URLs read the file.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;
        byte[] m_bytes;
        string m_error;
        AssetBundle m_bundle;
        public readonly string url;

        public WWW(string url) : this(url, (byte[])null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data)
        {
        }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            task = Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("file://"))
                    {
                        m_bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                        return;
                    }
                    if (!url.Contains("://"))
                    {
                        m_bytes = File.ReadAllBytes(url);
                        return;
                    }
                    HttpResponseMessage response;
                    if (postData == null)
                    {
                        response = await client.GetAsync(url);
                    }
                    else
                    {
                        ByteArrayContent content = new ByteArrayContent(postData);
                        content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                        response = await client.PostAsync(url, content);
                    }
                    m_bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    m_error = e.InnerException != null ? e.InnerException.Message : e.Message;
                }
            });
        }

        public bool isDone
        {
            get { return task.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !task.IsCompleted; }
        }

        public float progress
        {
            // Only 0 or 1 here, whereas Unity also reports the fraction downloaded so far.
            get { return isDone ? 1f : 0f; }
        }

        public string error
        {
            get { return isDone ? m_error : null; }
        }

        public byte[] bytes
        {
            get { return isDone && m_bytes != null ? m_bytes : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_bundle == null && isDone && m_error == null)
                {
                    m_bundle = AssetBundle.Make(Path.GetFileName(url), m_bytes);
                }
                return m_bundle;
            }
        }

        /// <summary>
        /// An empty body, so a running request goes on to completion, unlike Unity's Dispose, which
        /// ends the request and frees its resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
