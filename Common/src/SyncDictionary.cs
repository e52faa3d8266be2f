/*
 * Wraps a private Dictionary and sends every change through two abstract hooks, so a subclass can
 * mirror adds and removes elsewhere. Reads, enumeration and CopyTo go straight to the inner
 * dictionary and raise nothing. Writes update the dictionary first and notify afterwards, so a
 * hook already sees the new state. Clear takes a snapshot of the entries before emptying, so each
 * removed pair can still be reported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    /// <summary>
    /// Dictionary raising NotifyAdd after each entry is added and NotifyRemove after each entry is
    /// removed; overwriting a key removes the old value, then adds the new one.
    /// </summary>
    public abstract class SyncDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _items = new Dictionary<TKey, TValue>();

        public TValue this[TKey key]
        {
            get
            {
                return _items[key];
            }
            set
            {
                // A key that was absent raises only NotifyAdd. A key that was present raises
                // NotifyRemove with its old value first, even when the new value equals the old
                // one.
                var replaced = _items.TryGetValue(key, out var old);
                _items[key] = value;

                if (replaced)
                {
                    this.NotifyRemove(key, old);
                }
                this.NotifyAdd(key, value);
            }
        }

        public ICollection<TKey> Keys => _items.Keys;
        public ICollection<TValue> Values => _items.Values;
        public int Count => _items.Count;
        public bool IsReadOnly => false;

        public Type GetValueType()
        {
            return typeof(TValue);
        }

        public void Add(TKey key, TValue value)
        {
            // Dictionary.Add throws on a duplicate key before NotifyAdd runs, so a failed add
            // raises no hook.
            _items.Add(key, value);
            this.NotifyAdd(key, value);
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            this.Add(item.Key, item.Value);
        }

        public bool Remove(TKey key)
        {
            if (_items.Remove(key, out var value))
            {
                this.NotifyRemove(key, value);
                return true;
            }

            return false;
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Removes only when the key is present with an equal value; a matching key that holds
            // another value stays in place and false is returned.
            return this.Contains(item) && this.Remove(item.Key);
        }

        public void Clear()
        {
            // The array snapshot lets the hooks run after the dictionary is already empty, and
            // changes they make to this dictionary can't disturb the loop.
            var items = _items.ToArray();
            _items.Clear();

            foreach (var item in items)
            {
                this.NotifyRemove(item.Key, item.Value);
            }
        }

        public bool ContainsKey(TKey key)
        {
            return _items.ContainsKey(key);
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)_items).Contains(item);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _items.TryGetValue(key, out value);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)_items).CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// The public struct enumerator lets foreach over the concrete type avoid boxing; the
        /// interface versions return the same enumerator boxed.
        /// </summary>
        public Dictionary<TKey, TValue>.Enumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        protected abstract void NotifyAdd(TKey key, TValue value);
        protected abstract void NotifyRemove(TKey key, TValue value);
    }
}
