/*
 * Reads a config file's text from Unity resources under a base folder, dropping the extension, so
 * "items.json" under "Configs" loads "Configs/items"; a missing asset yields null.
 */
using System.IO;
using Common;
using UnityEngine;

namespace AppCore.Common
{
    internal class ConfigLoader : IConfigLoader
    {
        private readonly string _path;

        public ConfigLoader(string path)
        {
            _path = path;
        }

        public string Load(string file)
        {
            TextAsset asset = Singleton<ResourceLoader>.Instance.Load<TextAsset>(Path.Combine(_path, Path.ChangeExtension(file, null)));
            if (asset != null)
            {
                return asset.text;
            }
            return null;
        }
    }
}
