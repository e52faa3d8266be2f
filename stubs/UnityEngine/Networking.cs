// Stand-in for Unity's UnityWebRequest (over HttpClient), AssetBundle (a zip of Assets/Resources/<path>.<ext> entries), SBP's manifest types and JsonUtility (over Newtonsoft.Json).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.Networking;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        static readonly List<AssetBundle> _loaded = new List<AssetBundle>();
        readonly List<string> _names = new List<string>();
        readonly Dictionary<string, byte[]> _entries = new Dictionary<string, byte[]>();
        readonly Dictionary<string, List<Object>> _cache = new Dictionary<string, List<Object>>();

        // Reads the whole zip; throws InvalidDataException when it is not one.
        internal AssetBundle(string name, byte[] zip)
        {
            _name = name;
            using (var archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read))
                foreach (var e in archive.Entries)
                {
                    if (e.FullName.EndsWith("/")) continue;
                    using (var s = e.Open())
                    using (var m = new MemoryStream())
                    {
                        s.CopyTo(m);
                        _entries[e.FullName] = m.ToArray();
                    }
                    _names.Add(e.FullName);
                }
            // Nothing stops a second bundle with the same entries from being added; Unity refuses
            // to load a bundle whose contents are already loaded by another.
            _loaded.Add(this);
        }

        public static IEnumerable<AssetBundle> GetAllLoadedAssetBundles() => _loaded.ToArray();

        // Takes the bundle off the loaded list, so it can be loaded again; assets already built from it stay.
        public void Unload(bool unloadAllLoadedObjects) => _loaded.Remove(this);

        // The entry names as written in the zip, e.g. "Assets/Resources/Config/Misc.json".
        public string[] GetAllAssetNames() => _names.ToArray();

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;

        // By entry name (any case) or file name; built as Resources builds a file, once per entry and kind.
        public Object LoadAsset(string name, Type type)
        {
            var entry = _names.Find(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase))
                ?? _names.Find(n => string.Equals(Path.GetFileNameWithoutExtension(n), name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileName(n), name, StringComparison.OrdinalIgnoreCase));
            if (entry == null) return null;
            if (!_cache.TryGetValue(entry, out var loaded)) _cache[entry] = loaded = new List<Object>();
            var asset = loaded.Find(x => x != null && type.IsInstanceOfType(x));
            if (asset == null && typeof(Component).IsAssignableFrom(type) && loaded.Find(x => x is GameObject) is GameObject go) return go.GetComponent(type);
            if (asset != null) return asset;
            asset = Build(entry, type);
            if (asset != null) loaded.Add(asset is Component c ? c.gameObject : asset);
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }

        Object Build(string entry, Type type)
        {
            var ext = Path.GetExtension(entry);
            if (!Resources.Loaders.ContainsKey(ext)) return Resources.Create(Path.GetFileNameWithoutExtension(entry), ext, () => _entries[entry], type);
            // Registered loaders read files: the entry is written out for them.
            var dir = Path.Combine(Path.GetTempPath(), "bundle-" + Guid.NewGuid().ToString("N"));
            var file = Path.Combine(dir, Path.GetFileName(entry));
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllBytes(file, _entries[entry]);
                return Resources.LoadFile(file, type);
            }
            finally { Directory.Delete(dir, true); }
        }
    }

    // JSON carries a Hash128 as its hex string.
    sealed class Hash128Converter : JsonConverter<Hash128>
    {
        public override Hash128 ReadJson(JsonReader reader, Type objectType, Hash128 existingValue, bool hasExistingValue, JsonSerializer serializer) => Hash128.Parse(reader.Value?.ToString());
        public override void WriteJson(JsonWriter writer, Hash128 value, JsonSerializer serializer) => writer.WriteValue(value.ToString());
    }

    // As Unity's: public and [SerializeField] fields only, no properties.
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings _settings = new JsonSerializerSettings { ContractResolver = new FieldResolver() };

        /// <summary>
        /// Any type Newtonsoft.Json can read is accepted here, including top-level arrays,
        /// dictionaries and classes without [Serializable]; Unity's FromJson rejects a top-level
        /// array and skips dictionaries and non-serializable types.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, _settings);

        sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField), true)).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; private set; }
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);

        internal virtual void Receive(UnityWebRequest request, byte[] bytes) => data = bytes;
    }

    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        readonly uint _crc;
        AssetBundle _bundle;

        internal DownloadHandlerAssetBundle(uint crc) { _crc = crc; }

        public static AssetBundle GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAssetBundle)?._bundle;

        // The bundle is named after the URL's last segment; a nonzero crc must match the zip's CRC-32.
        internal override void Receive(UnityWebRequest request, byte[] bytes)
        {
            base.Receive(request, bytes);
            if (request.error != null) return;
            var name = Uri.UnescapeDataString(new Uri(request.url).Segments.Last());
            if (_crc != 0 && Crc32(bytes) != _crc)
                request.Fail($"CRC Mismatch. Provided {_crc}, calculated {Crc32(bytes)} from data. Will not load AssetBundle '{name}'");
            else
            {
                try { _bundle = new AssetBundle(name, bytes); }
                catch (InvalidDataException e) { request.Fail($"Failed to decompress data for the AssetBundle '{name}': {e.Message}"); }
            }
        }

        static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            return ~crc;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    // GET only; the body is read on a worker and handed to the loop's thread, where the request completes.
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient _http = new HttpClient();
        readonly System.Threading.CancellationTokenSource _cancel = new System.Threading.CancellationTokenSource();
        UnityWebRequestAsyncOperation _op;

        public UnityWebRequest(string url) { this.url = url; }

        public string url { get; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandler() };

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (_op != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be altered");
            _op = new UnityWebRequestAsyncOperation();
            Task.Run(Fetch);
            return _op;
        }

        async Task Fetch()
        {
            byte[] body = null;
            try
            {
                using (var response = await _http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, _cancel.Token))
                {
                    responseCode = (long)response.StatusCode;
                    var total = response.Content.Headers.ContentLength ?? 0;
                    using (var stream = await response.Content.ReadAsStreamAsync(_cancel.Token))
                    using (var buffer = new MemoryStream())
                    {
                        var chunk = new byte[81920];
                        int n;
                        while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, _cancel.Token)) > 0)
                        {
                            buffer.Write(chunk, 0, n);
                            if (total > 0) _op.progress = Math.Min(0.99f, buffer.Length / (float)total);
                        }
                        body = buffer.ToArray();
                    }
                    if (!response.IsSuccessStatusCode)
                    {
                        isHttpError = true;
                        error = $"HTTP/1.1 {responseCode} {response.ReasonPhrase}";
                    }
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = _cancel.IsCancellationRequested ? "Request aborted" : (e.InnerException ?? e).Message;
            }
            EngineLoop.Post(() =>
            {
                downloadHandler?.Receive(this, body);
                _op.Complete();
            });
        }

        internal void Fail(string message) => error = message;

        public void Dispose() => _cancel.Cancel();
    }

    public static class UnityWebRequestAssetBundle
    {
        // The hash is for Unity's bundle cache, which is not kept here.
        public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerAssetBundle(crc) };
    }
}

namespace UnityEngine.Build.Pipeline
{
    public struct BundleDetails
    {
        public string FileName;
        public uint Crc;
        public Hash128 Hash;
        public string[] Dependencies;
    }

    public class CompatibilityAssetBundleManifest : ScriptableObject
    {
        Dictionary<string, BundleDetails> _details = new Dictionary<string, BundleDetails>();

        public void SetResults(Dictionary<string, BundleDetails> results) => _details = new Dictionary<string, BundleDetails>(results);
        public string[] GetAllAssetBundles() => _details.Keys.ToArray();
        public Hash128 GetAssetBundleHash(string assetBundleName) => _details.TryGetValue(assetBundleName, out var d) ? d.Hash : default;
        public uint GetAssetBundleCrc(string assetBundleName) => _details.TryGetValue(assetBundleName, out var d) ? d.Crc : 0;
    }
}
