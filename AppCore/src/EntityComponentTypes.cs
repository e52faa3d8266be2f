/*
 * Builds a map from each entity type to the concrete classes deriving from EntityComponent of that
 * type, by scanning every loaded assembly in Start. GetItem looks the map up and Stop empties it,
 * so Start must run before lookups.
 */
using System;
using System.Collections.Generic;

namespace AppCore
{
    /// <summary>
    /// 实体类型 → 实体组件类型(EntityComponent&lt;实体类型&gt; 的非抽象子类)
    /// </summary>
    public static class EntityComponentTypes
    {
        private static readonly Dictionary<Type, List<Type>> _types = new Dictionary<Type, List<Type>>();

        public static void Start()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                // When some types fail to load, the exception's partial list is used instead; its
                // failed entries are null and skipped below.
                try { types = assembly.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; }
                foreach (var type in types)
                {
                    if (type == null || type.IsAbstract || type.IsGenericTypeDefinition)
                        continue;
                    // Walks up the base chain so indirect subclasses are found too, stopping at
                    // the first match.
                    for (var baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
                    {
                        if (baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(EntityComponent<>))
                        {
                            var entityType = baseType.GetGenericArguments()[0];
                            if (!_types.TryGetValue(entityType, out var list))
                                _types.Add(entityType, list = new List<Type>());
                            list.Add(type);
                            break;
                        }
                    }
                }
            }
        }

        public static void Stop()
        {
            _types.Clear();
        }

        public static IEnumerable<Type> GetItem(Type entityType)
        {
            _types.TryGetValue(entityType, out var list);
            // Returns null, not an empty sequence, for an entity type with no components.
            return list;
        }
    }
}
