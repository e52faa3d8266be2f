/*
 * Maps each registered runtime type to a MessagePack serializer so sync objects turn into bytes
 * and back through one static entry point. Register must run for a type before either direction
 * works for it.
 */
using System;
using System.Collections.Generic;
using Common;
using MessagePack;

namespace Models
{
	public class ClientSyncObjectSerializer<T> : IClientSyncObjectSerializer where T : class
    {
        public byte[] Serialize(IClientSyncObject syncObject)
        {
            // The as cast yields null for an object that is not a T, and that null is what gets
            // serialized.
            return MessagePackSerializer.Serialize<T>(syncObject as T);
        }

        public IClientSyncObject Deserialize(byte[] bytes)
        {
            return MessagePackSerializer.Deserialize<T>(bytes) as IClientSyncObject;
        }
    }

    public static class ClientSyncObjectSerializer
    {
        static Dictionary<Type, IClientSyncObjectSerializer> _serializers = new Dictionary<Type, IClientSyncObjectSerializer>();

        public static void Register<T>() where T : class
        {
            // Dictionary.Add throws on a second registration of the same type.
            _serializers.Add(typeof(T), new ClientSyncObjectSerializer<T>());
        }

        public static byte[] Serialize(IClientSyncObject syncObject)
        {
            // Looks up the exact runtime type, so a subclass of a registered type is not found and
            // the result is null.
            if (_serializers.TryGetValue(syncObject.GetType(), out var serializer))
            {
                return serializer.Serialize(syncObject);
            }
            else
            {
                return null;
            }
        }

        public static IClientSyncObject Deserialize(Type type, byte[] bytes)
        {
            if (_serializers.TryGetValue(type, out var serializer))
            {
                return serializer.Deserialize(bytes);
            }
            else
            {
                return null;
            }
        }
    }
}
