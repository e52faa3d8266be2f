/*
 * Loads text through the IConfigLoader given to Start and deserialises it into the requested type.
 * One object is kept for each pair of file and type. A single lock covers lookup, load and parse,
 * so each pair is built once even under concurrent calls. Stop empties the cache and drops the
 * loader.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace Common
{
    /// <summary>
    /// Config files read through the loader and parsed with Json.NET, cached per file and type.
    /// </summary>
    public class ConfigManager : Singleton<ConfigManager>
    {
        private readonly Dictionary<(string, Type), object> _configs = new Dictionary<(string, Type), object>();
        private IConfigLoader _loader;

        public void Start(IConfigLoader loader)
        {
            _loader = loader;
        }

        public void Stop()
        {
            lock (_configs)
            {
                _configs.Clear();
            }
            _loader = null;
        }

        public T Get<T>(string file)
        {
            return (T)this.Get(file, typeof(T));
        }

        internal object Get(string file, Type type)
        {
            lock (_configs)
            {
                // The same file asked for as two types is parsed and cached twice. A missing file
                // throws before anything is cached, so the next call tries the loader again.
                // Calling Get before Start leaves no loader to call.
                if (!_configs.TryGetValue((file, type), out var config))
                {
                    var text = _loader.Load(file);

                    if (text == null)
                    {
                        throw new FileNotFoundException("Config file not found.", file);
                    }

                    config = JsonConvert.DeserializeObject(text, type);
                    _configs.Add((file, type), config);
                }

                return config;
            }
        }
    }
}
