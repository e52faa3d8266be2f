/*
 * Exposes a long-keyed SyncDictionary through the untyped ILongKeySyncDictionary interface. Values
 * are passed as object, and the base class's add and remove notifications are forwarded to
 * optional callbacks.
 */
using System;

namespace Common
{
    public class LongKeySyncDictionary<TValue> : SyncDictionary<long, TValue>, ILongKeySyncDictionary
    {
        public Action<ILongKeySyncDictionary, long, object> OnAdd { get; set; }
        public Action<ILongKeySyncDictionary, long, object> OnRemove { get; set; }

        /// <summary>
        /// Visits entries until the callback returns false; the result tells whether the walk
        /// reached the end.
        /// </summary>
        public bool Foreach(Func<long, object, bool> callback)
        {
            foreach (var kp in this)
            {
                if (!callback(kp.Key, kp.Value))
                {
                    return false;
                }
            }

            return true;
        }

        public object GetValue(long key)
        {
            return this[key];
        }

        public void SetValue(long key, object value)
        {
            // The cast throws InvalidCastException when value is not a TValue.
            this[key] = (TValue)value;
        }

        protected override void NotifyAdd(long key, TValue value)
        {
            this.OnAdd?.Invoke(this, key, value);
        }

        protected override void NotifyRemove(long key, TValue value)
        {
            this.OnRemove?.Invoke(this, key, value);
        }
    }
}
