/*
 * Builds a registry of map definitions, keyed by name, from Maps.json at Start and clears it at
 * Stop. Loading first gives each entry that names another through Extend that entry's missing
 * fields. It then deserializes each entry into the MapAttribute class whose simple name matches
 * the entry's Type field.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Common;

namespace Models
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MapAttribute : Attribute { }

    public class MapManager : Singleton<MapManager>
    {
        public IDictionary<string, Map> Maps => _maps;

        public void Start()
        {
            LoadMaps();
        }

        public void Stop()
        {
            _maps.Clear();
        }

        /// <summary>
        /// Returns null for a null name or a name with no loaded map instead of throwing.
        /// </summary>
        public Map GetMapByName(string name)
        {
            return (name != null && _maps.TryGetValue(name, out var ret)) ? ret : null;
        }

        private void LoadMaps()
        {
            _maps.Clear();
            var jmaps = ConfigManager.Instance.Get<Dictionary<string, JObject>>("Maps.json");
            foreach (var pair in jmaps)
            {
                var jm = pair.Value;
                // 地图合并
                var extendKey = (string)jm["Extend"];
                if (extendKey != null && jmaps.TryGetValue(extendKey, out var jparent))
                {
                    // The child is merged over a copy of its parent so the child's values win, and
                    // that result is merged back into the child so it gains the parent's other
                    // fields; arrays are replaced, not joined.
                    var jmerged = jparent.DeepClone() as JObject;
                    jmerged.Merge(jm, _jsonMergeSettings);
                    jm.Merge(jmerged, _jsonMergeSettings);
                }
            }
            AttributeHelper.Foreach<MapAttribute>((attribute, type) =>
            {
                foreach (var pair in jmaps)
                {
                    var jm = pair.Value;
                    // Entries whose Type matches no marked class are never added to the registry.
                    if ((string)jm["Type"] == type.Name)
                    {
                        var map = jm.ToObject(type) as Map;
                        map.Name = pair.Key;
                        _maps.Add(pair.Key, map);
                    }
                }
                return true;
            });
        }

        private readonly Dictionary<string, Map> _maps = new Dictionary<string, Map>();
        private readonly JsonMergeSettings _jsonMergeSettings = new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace };
    }
}
