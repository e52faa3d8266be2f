/*
 * Untyped view of an int-keyed dictionary, with add and remove callbacks and GetValueType naming
 * the value type.
 */
using System;

namespace Common
{
    public interface IIntKeySyncDictionary
    {
        Action<IIntKeySyncDictionary, int, object> OnAdd { get; set; }
        Action<IIntKeySyncDictionary, int, object> OnRemove { get; set; }

        bool Foreach(Func<int, object, bool> callback);
        object GetValue(int key);
        void SetValue(int key, object value);
        Type GetValueType();
        bool Remove(int key);
    }
}
