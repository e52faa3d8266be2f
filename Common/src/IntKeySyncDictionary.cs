/*
 * Exposes an int-keyed SyncDictionary through the untyped IIntKeySyncDictionary interface. Values
 * are passed as object, and the base class's add and remove notifications are forwarded to
 * optional callbacks.
 */
using System;

namespace Common
{
    public class IntKeySyncDictionary<TValue> : SyncDictionary<int, TValue>, IIntKeySyncDictionary
    {
        public Action<IIntKeySyncDictionary, int, object> OnAdd { get; set; }
        public Action<IIntKeySyncDictionary, int, object> OnRemove { get; set; }

        /// <summary>
        /// Visits entries until the callback returns false; the result tells whether the walk
        /// reached the end.
        /// </summary>
        public bool Foreach(Func<int, object, bool> callback)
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

        public object GetValue(int key)
        {
            return this[key];
        }

        public void SetValue(int key, object value)
        {
            // The cast throws InvalidCastException when value is not a TValue.
            this[key] = (TValue)value;
        }

        protected override void NotifyAdd(int key, TValue value)
        {
            this.OnAdd?.Invoke(this, key, value);
        }

        protected override void NotifyRemove(int key, TValue value)
        {
            this.OnRemove?.Invoke(this, key, value);
        }
    }
}
