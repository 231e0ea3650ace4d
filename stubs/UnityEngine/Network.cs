// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm as real HTTP requests, and asset
// bundles in a plain format of this stand-in's own (one asset path a line; the assets are blank
// placeholders), cached per version under the data folder. The GAME_SERVER_URL environment variable
// points the game's server hosts (*.example) at the stand-in server on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
    }

    public class WWW : YieldInstruction, IEngineWaitable, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        readonly Task task;
        byte[] data;
        string mError;
        AssetBundle mBundle;
        readonly int cacheVersion = -1;

        public string url { get; }

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Fetch(ResolveUrl(url), form);
        }

        WWW(string url, int version, byte[] cached)
        {
            this.url = url;
            cacheVersion = version;
            if (cached != null) { data = cached; task = Task.CompletedTask; }
            else task = Fetch(ResolveUrl(url), null);
        }

        /// <summary>Where a URL of the game's servers goes: GAME_SERVER_URL replaces the scheme and host
        /// of any host under .example; other URLs stay as they are.</summary>
        public static string ResolveUrl(string url)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || !uri.Host.EndsWith(".example")) return url;
            return server.TrimEnd('/') + uri.PathAndQuery;
        }

        async Task Fetch(string target, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null
                    ? await client.GetAsync(target).ConfigureAwait(false)
                    : await client.PostAsync(target, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) { mError = (int)response.StatusCode + " " + response.ReasonPhrase; return; }
                data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
            catch (Exception ex) { mError = ex.GetBaseException().Message; }
        }

        /// <summary>A request to this machine is answered within the frame that asks: asking waits for it
        /// (at most 15 s), so runs do not depend on how fast frames go.</summary>
        public bool isDone { get { WaitUntilDone(); return task.IsCompleted; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        void WaitUntilDone() { try { task.Wait(TimeSpan.FromSeconds(15)); } catch (AggregateException) { } }
        public string error { get { return isDone ? mError : "timeout"; } }
        public string text { get { WaitUntilDone(); return data == null ? string.Empty : System.Text.Encoding.UTF8.GetString(data); } }

        public AssetBundle assetBundle
        {
            get
            {
                WaitUntilDone();
                if (mBundle != null || data == null || mError != null) return mBundle;
                if (cacheVersion >= 0) Caching.Store(url, cacheVersion, data);
                mBundle = AssetBundle.FromBytes(data);
                return mBundle;
            }
        }

        /// <summary>A bundle from the cache at that version, else downloaded (and cached once read).</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url, version, Caching.Read(url, version));
        }

        public void Dispose() { }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }

        static string Folder { get { return Path.Combine(Application.persistentDataPath, "Cache"); } }

        static string FileFor(string url, int version)
        {
            string name = string.Concat(url.Select(c => char.IsLetterOrDigit(c) || c == '.' || c == '_' ? c : '_'));
            return Path.Combine(Folder, name + "@" + version);
        }

        public static bool IsVersionCached(string url, int version) { return File.Exists(FileFor(url, version)); }

        internal static byte[] Read(string url, int version)
        {
            string file = FileFor(url, version);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        internal static void Store(string url, int version, byte[] data)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(FileFor(url, version), data);
        }
    }

    /// <summary>A bundle in this stand-in's plain format: one asset path a line, e.g.
    /// assets/sound/00_main.mp3; each asset loads as a blank placeholder named after its file.</summary>
    public class AssetBundle : Object
    {
        readonly string[] assetNames;

        AssetBundle(string[] assetNames) { this.assetNames = assetNames; }

        internal static AssetBundle FromBytes(byte[] data)
        {
            string[] names = System.Text.Encoding.UTF8.GetString(data).Split('\n')
                .Select(l => l.Trim().ToLowerInvariant()).Where(l => l.Length > 0).ToArray();
            return new AssetBundle(names);
        }

        public string[] GetAllAssetNames() { return (string[])assetNames.Clone(); }

        public Object LoadAsset(string name, Type type)
        {
            string path = assetNames.FirstOrDefault(n => n == name.ToLowerInvariant() || Path.GetFileNameWithoutExtension(n) == name.ToLowerInvariant());
            if (path == null) return null;
            string assetName = Path.GetFileNameWithoutExtension(path);
            if (type == typeof(Sprite)) return Sprite.Placeholder(assetName);
            if (type == typeof(AudioClip)) return new AudioClip { name = assetName };
            if (type == typeof(Texture2D)) return new Texture2D(1, 1) { name = assetName };
            if (type == typeof(TextAsset)) return new TextAsset(string.Empty) { name = assetName };
            return null;
        }
    }
}
