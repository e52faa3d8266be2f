/*
 * Builds two matching maps, type to id and id to type, by scanning an assembly for types that
 * carry NetMessageAttribute. Start can be called for several assemblies and adds to the maps each
 * time; Stop clears both maps. All access takes the lock on _ids, so lookups from network threads
 * are serialized with registration.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Network
{
    /// <summary>
    /// Maps each [NetMessage] type to its id and back.
    /// </summary>
    public class NetMessageManager : Singleton<NetMessageManager>
    {
        private readonly Dictionary<Type, ushort> _ids = new Dictionary<Type, ushort>();
        private readonly Dictionary<ushort, Type> _types = new Dictionary<ushort, Type>();

        /// <summary>
        /// Adds the messages of the assembly; an id taken by another type throws.
        /// </summary>
        public void Start(string assemblyName)
        {
            lock (_ids)
            {
                foreach (var type in Assembly.Load(assemblyName).GetTypes())
                {
                    // With inherit set to false, only an attribute declared on the type itself
                    // counts.
                    var attribute = type.GetCustomAttribute<NetMessageAttribute>(false);

                    if (attribute != null)
                    {
                        // Registering the same type again with the same id passes, so loading one
                        // assembly twice does not throw.
                        if (_types.TryGetValue(attribute.Id, out var other) && other != type)
                        {
                            // Types already added from this assembly stay in the maps when this
                            // throws.
                            throw new InvalidOperationException($"Net message id {attribute.Id} is used by both {other.FullName} and {type.FullName}.");
                        }

                        _ids[type] = attribute.Id;
                        _types[attribute.Id] = type;
                    }
                }
            }
        }

        public void Stop()
        {
            lock (_ids)
            {
                _ids.Clear();
                _types.Clear();
            }
        }

        public ushort GetId<T>()
        {
            return this.GetId(typeof(T));
        }

        public ushort GetId(Type type)
        {
            lock (_ids)
            {
                if (_ids.TryGetValue(type, out var id))
                {
                    return id;
                }
            }

            // An unknown type throws here, unlike GetType(ushort), which returns null.
            throw new KeyNotFoundException($"{type.FullName} is not a registered net message.");
        }

        /// <summary>
        /// Null for an unknown id.
        /// </summary>
        public Type GetType(ushort id)
        {
            lock (_ids)
            {
                return _types.TryGetValue(id, out var type) ? type : null;
            }
        }
    }
}
