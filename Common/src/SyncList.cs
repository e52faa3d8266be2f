using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common
{
    /// <summary>
    /// List raising OnAdd after each item is added and OnRemove after each item is removed;
    /// replacing a slot removes the old item, then adds the new one.
    /// </summary>
    public class SyncList<T> : Collection<T>, ISyncList
    {
        public Action<ISyncList, object> OnAdd { get; set; }
        public Action<ISyncList, object> OnRemove { get; set; }

        public Type GetValueType()
        {
            return typeof(T);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            this.OnAdd?.Invoke(this, item);
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            base.SetItem(index, item);
            this.OnRemove?.Invoke(this, old);
            this.OnAdd?.Invoke(this, item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            this.OnRemove?.Invoke(this, item);
        }

        protected override void ClearItems()
        {
            var items = this.ToArray();
            base.ClearItems();

            foreach (var item in items)
            {
                this.OnRemove?.Invoke(this, item);
            }
        }
    }
}
