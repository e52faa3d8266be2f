/*
 * Exposes a string-keyed SyncDictionary through the untyped IStrKeySyncDictionary interface,
 * passing values as object and forwarding the base class's add and remove notifications to OnAdd
 * and OnRemove when they are set.
 */
using System;

namespace Common
{
    public class StrKeySyncDictionary<TValue> : SyncDictionary<string, TValue>, IStrKeySyncDictionary
    {
        public Action<IStrKeySyncDictionary, string, object> OnAdd { get; set; }
        public Action<IStrKeySyncDictionary, string, object> OnRemove { get; set; }

        public bool Foreach(Func<string, object, bool> callback)
        {
            foreach (var kp in this)
            {
                if (!callback(kp.Key, kp.Value))
                {
                    // A false from the callback ends the walk and is returned, so the caller can
                    // tell it was cut short.
                    return false;
                }
            }

            return true;
        }

        public object GetValue(string key)
        {
            return this[key];
        }

        public void SetValue(string key, object value)
        {
            this[key] = (TValue)value;
        }

        protected override void NotifyAdd(string key, TValue value)
        {
            this.OnAdd?.Invoke(this, key, value);
        }

        protected override void NotifyRemove(string key, TValue value)
        {
            this.OnRemove?.Invoke(this, key, value);
        }
    }
}
