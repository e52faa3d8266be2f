using System;
using System.Collections.ObjectModel;

namespace Common
{
    /// <summary>
    /// List whose slots are updated by index from sync messages.
    /// </summary>
    public class SyncIndexer<T> : Collection<T>, ISyncIndexer
    {
        public Type GetValueType()
        {
            return typeof(T);
        }

        public void SetValue(int index, object value)
        {
            this[index] = (T)PropertyHelper.ChangeType(value, typeof(T));
        }
    }
}
