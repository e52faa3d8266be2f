/*
 * Gives MessagePack formatters for the two engine vectors, for lists of Vec2, Vec3, Vector2 and
 * Vector3, and for any closed IntKeySyncDictionary, LongKeySyncDictionary, StrKeySyncDictionary or
 * SyncList type. GetFormatter reads a static cache for each type, and CreateFormatter fills that
 * cache once. It first tries a fixed instance from _formatters, then builds a formatter by
 * reflection from the generic definition. Unknown types get null, which a MessagePack composite
 * resolver takes as a cue to ask its next resolver.
 */
using System;
using System.Collections.Generic;
using AppCore.Formatters.UnityEngine;
using MessagePack;
using MessagePack.Formatters;
using UnityEngine;

namespace Common.MessagePackExtensions
{
    /// <summary>
    /// Serves what GeneratedResolver does not list: the sync collections and the engine vectors.
    /// </summary>
    public class CustomResolver : IFormatterResolver
    {
        public static readonly IFormatterResolver Instance = new CustomResolver();

        /// <summary>
        /// Shared instances for closed types that need no reflection. The lookup is by exact Type
        /// equality, so a derived or differently closed type misses here.
        /// </summary>
        private static readonly Dictionary<Type, object> _formatters = new Dictionary<Type, object>
        {
            { typeof(Vector2), new Vector2Formatter() },
            { typeof(Vector3), new Vector3Formatter() },
            { typeof(List<Vec2>), new ListFormatter<Vec2>() },
            { typeof(List<Vec3>), new ListFormatter<Vec3>() },
            { typeof(List<Vector2>), new ListFormatter<Vector2>() },
            { typeof(List<Vector3>), new ListFormatter<Vector3>() },
        };

        /// <summary>
        /// Maps each sync-dictionary generic definition to its key type. The value type always
        /// comes from the closed type's first generic argument.
        /// </summary>
        private static readonly Dictionary<Type, Type> _dictionaryKeyTypes = new Dictionary<Type, Type>
        {
            { typeof(IntKeySyncDictionary<>), typeof(int) },
            { typeof(LongKeySyncDictionary<>), typeof(long) },
            { typeof(StrKeySyncDictionary<>), typeof(string) },
        };

        private CustomResolver()
        {
        }

        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            return FormatterCache<T>.Formatter;
        }

        private static object CreateFormatter(Type t)
        {
            if (_formatters.TryGetValue(t, out var formatter))
            {
                return formatter;
            }
            if (!t.IsGenericType)
            {
                return null;
            }
            var definition = t.GetGenericTypeDefinition();
            // Only the first generic argument is read. It is used as the value type for the
            // dictionaries and as the element type for SyncList.
            var valueType = t.GetGenericArguments()[0];
            if (_dictionaryKeyTypes.TryGetValue(definition, out var keyType))
            {
                // Example: IntKeySyncDictionary<Foo> has the definition IntKeySyncDictionary<>,
                // gets key int from the table and value Foo, and so gets
                // GenericDictionaryFormatter<int, Foo, IntKeySyncDictionary<Foo>>.
                return Activator.CreateInstance(typeof(GenericDictionaryFormatter<,,>).MakeGenericType(keyType, valueType, t));
            }
            if (definition == typeof(SyncList<>))
            {
                return Activator.CreateInstance(typeof(GenericCollectionFormatter<,>).MakeGenericType(valueType, t));
            }
            return null;
        }

        private static class FormatterCache<T>
        {
            /// <summary>
            /// This initialiser runs once per T, on the first GetFormatter&lt;T&gt;, so the
            /// reflection is paid once. A null result is cached as well, so that T keeps getting
            /// null from this resolver.
            /// </summary>
            internal static readonly IMessagePackFormatter<T> Formatter = (IMessagePackFormatter<T>)CreateFormatter(typeof(T));
        }
    }
}
