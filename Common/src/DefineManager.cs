/*
 * At Start, every [Define] class has its JSON file loaded through ConfigManager as an array of
 * that class. Its rows go into a per-class dictionary keyed by Name, so ConfigManager must be
 * started first. GetDefine and ForeEachDefines read these tables by the exact class asked for.
 * CreateEntity combines a row with a pool rent: the row's EntityType picks an [Entity] class,
 * which is found by reflection once per base type and name. ObjectPool then builds that class with
 * the row and the id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    /// <summary>
    /// Loads the table of every [Define] class: a JSON array of defines, looked up by Name.
    /// </summary>
    public class DefineManager : Singleton<DefineManager>
    {
        private readonly Dictionary<Type, Dictionary<string, Define>> _defines = new Dictionary<Type, Dictionary<string, Define>>();
        private readonly Dictionary<(Type, string), Type> _entityTypes = new Dictionary<(Type, string), Type>();

        public void Start()
        {
            AttributeHelper.Foreach<DefineAttribute>((attribute, type) =>
            {
                var defines = (IEnumerable<Define>)Singleton<ConfigManager>.Instance.Get(attribute.JsonFile, type.MakeArrayType());
                // ToDictionary throws if two rows share a Name or a Name is null, and that aborts
                // Start.
                _defines[type] = defines.ToDictionary(d => d.Name);
                return true;
            });
        }

        public void Stop()
        {
            _defines.Clear();
            _entityTypes.Clear();
        }

        /// <summary>
        /// Null when no define of that name is loaded.
        /// </summary>
        public T GetDefine<T>(string name) where T : Define
        {
            // Tables are keyed by exact type, so asking for a base define class does not find rows
            // loaded for a derived class.
            if (name != null && _defines.TryGetValue(typeof(T), out var defines) && defines.TryGetValue(name, out var define))
            {
                return (T)define;
            }

            return null;
        }

        public void ForeEachDefines<T>(Func<T, bool> callback) where T : Define
        {
            if (_defines.TryGetValue(typeof(T), out var defines))
            {
                foreach (var define in defines.Values)
                {
                    // Returning false from the callback stops the walk. The order follows the
                    // dictionary, not any sort.
                    if (!callback((T)define))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rents from ObjectPool the [Entity] class derived from TEntity whose name is the define's
        /// EntityType, and initialises it with the define and id.
        /// </summary>
        public TEntity CreateEntity<TEntity, TDefine, TId>(string defineName, TId id) where TEntity : class where TDefine : Define
        {
            var define = this.GetDefine<TDefine>(defineName);

            if (define == null)
            {
                throw new KeyNotFoundException($"{typeof(TDefine).Name} '{defineName}' is not defined.");
            }

            // The id is converted to ulong because the pool matches init methods by runtime
            // argument type and Entity.DoInit takes a ulong. A negative or too-large id makes
            // Convert.ToUInt64 throw OverflowException.
            return (TEntity)Singleton<ObjectPool>.Instance.Rent(this.GetEntityType(typeof(TEntity), define.EntityType), define, Convert.ToUInt64(id));
        }

        private Type GetEntityType(Type baseType, string entityType)
        {
            lock (_entityTypes)
            {
                if (!_entityTypes.TryGetValue((baseType, entityType), out var type))
                {
                    AttributeHelper.Foreach<EntityAttribute>((attribute, t) =>
                    {
                        // Only the simple class name is compared, so [Entity] classes with that
                        // name in different namespaces all qualify, and the first one seen wins.
                        if (t.Name == entityType && !t.IsAbstract && baseType.IsAssignableFrom(t))
                        {
                            type = t;
                            return false;
                        }
                        return true;
                    });

                    // Misses are not cached, so every call with an unknown name scans all [Entity]
                    // classes again before throwing.
                    if (type == null)
                    {
                        throw new KeyNotFoundException($"No [Entity] class '{entityType}' derives from {baseType.Name}.");
                    }
                    _entityTypes.Add((baseType, entityType), type);
                }

                return type;
            }
        }
    }
}
