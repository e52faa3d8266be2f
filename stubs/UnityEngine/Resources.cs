// Stand-in for the Unity engine's Resources and asset types (TextAsset; blank Sprite/Texture2D/AudioClip/SpriteAtlas placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        // The player's built-in resources: a folder "Resources" next to the program unless a host points elsewhere.
        public static string RootPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        // Loaders by file extension (e.g. ".prefab"), given the file path and the requested type; they win over the built-in kinds.
        public static readonly Dictionary<string, Func<string, Type, Object>> Loaders = new Dictionary<string, Func<string, Type, Object>>(StringComparer.OrdinalIgnoreCase) { [".prefab"] = Prefab.Load };

        static readonly Dictionary<string, List<Object>> _cache = new Dictionary<string, List<Object>>();
        static readonly string[] _text = { ".txt", ".json", ".bytes", ".xml", ".csv", ".yaml", ".html", ".htm", ".fnt", ".md" };
        static readonly string[] _images = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif" };
        static readonly string[] _audio = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        // `path` has no extension; the first file of that name whose asset fits the type is taken (same instance on later loads).
        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (var file in Find(path))
            {
                var ext = Path.GetExtension(file);
                var kind = Loaders.ContainsKey(ext) ? systemTypeInstance : Kind(ext, systemTypeInstance);
                if (kind == null) continue;
                if (!_cache.TryGetValue(file, out var loaded)) _cache[file] = loaded = new List<Object>();
                var asset = loaded.Find(x => x != null && kind.IsInstanceOfType(x)) ?? LoadFile(file, systemTypeInstance);
                if (asset == null || !systemTypeInstance.IsInstanceOfType(asset)) continue;
                if (!loaded.Contains(asset)) loaded.Add(asset);
                return asset;
            }
            return null;
        }

        // Loads at once; the request completes at the start of the next frame.
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest { asset = Load(path, type) };
            EngineLoop.Post(request.Complete);
            return request;
        }

        internal static Object LoadFile(string file, Type type)
        {
            var ext = Path.GetExtension(file);
            return Loaders.TryGetValue(ext, out var loader) ? loader(file, type) : Create(Path.GetFileNameWithoutExtension(file), ext, () => File.ReadAllBytes(file), type);
        }

        // The built-in kinds: text files become TextAssets, images/audio/atlases blank placeholders.
        internal static Object Create(string name, string ext, Func<byte[]> read, Type type)
        {
            var kind = Kind(ext, type);
            if (kind == null) return null;
            var asset = kind == typeof(TextAsset) ? new TextAsset(read()) : (Object)Activator.CreateInstance(kind, true);
            asset._name = name;
            return asset;
        }

        static Type Kind(string ext, Type type)
        {
            ext = ext.ToLowerInvariant();
            var kind = _text.Contains(ext) ? typeof(TextAsset)
                : _images.Contains(ext) ? (type == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D))
                : _audio.Contains(ext) ? typeof(AudioClip)
                : ext == ".spriteatlas" ? typeof(U2D.SpriteAtlas) : null;
            return kind != null && type.IsAssignableFrom(kind) ? kind : null;
        }

        // Resolves each part of the path without regard to case, as Unity does.
        static IEnumerable<string> Find(string path)
        {
            var parts = path.Split('/', '\\');
            var dir = RootPath;
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
                dir = Directory.Exists(dir) ? Directory.EnumerateDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) : null;
            if (dir == null || !Directory.Exists(dir)) return Enumerable.Empty<string>();
            return Directory.EnumerateFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), parts[^1], StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase));
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] _bytes;

        public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { _bytes = bytes; }

        public byte[] bytes => _bytes;
        public string text
        {
            get
            {
                using (var reader = new StreamReader(new MemoryStream(_bytes), Encoding.UTF8, true))
                    return reader.ReadToEnd();
            }
        }
        public override string ToString() => text;
    }

    public sealed class Sprite : Object { }
    public class Texture2D : Object { }
    public class AudioClip : Object { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name) => new Sprite { name = name };
    }
}
