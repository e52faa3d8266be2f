/*
 * Untyped view of a string-keyed dictionary, with add and remove callbacks and GetValueType naming
 * the value type.
 */
using System;

namespace Common
{
    public interface IStrKeySyncDictionary
    {
        Action<IStrKeySyncDictionary, string, object> OnAdd { get; set; }
        Action<IStrKeySyncDictionary, string, object> OnRemove { get; set; }

        bool Foreach(Func<string, object, bool> callback);
        object GetValue(string key);
        void SetValue(string key, object value);
        Type GetValueType();
        bool Remove(string key);
    }
}
