/*
 * Untyped view of a long-keyed dictionary, with add and remove callbacks and GetValueType naming
 * the value type.
 */
using System;

namespace Common
{
    public interface ILongKeySyncDictionary
    {
        Action<ILongKeySyncDictionary, long, object> OnAdd { get; set; }
        Action<ILongKeySyncDictionary, long, object> OnRemove { get; set; }

        bool Foreach(Func<long, object, bool> callback);
        object GetValue(long key);
        void SetValue(long key, object value);
        Type GetValueType();
        bool Remove(long key);
    }
}
