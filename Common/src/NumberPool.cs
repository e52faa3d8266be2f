/*
 * Hands out unique values, reusing returned ones before generating new ones with nextSeed. With
 * seed 1 and x + 1, Rent gives 1 and then 2; after Return(1), Rent gives 1 again and then 3.
 * Returning a value that is not currently rented is ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public class NumberPool<T>
    {
        T _seed;
        readonly Func<T, T> _nextSeed;
        readonly HashSet<T> _freeItems = new HashSet<T>();
        readonly HashSet<T> _usedItems = new HashSet<T>();

        public NumberPool(T seed, Func<T, T> nextSeed)
        {
            _seed = seed;
            _nextSeed = nextSeed;
        }

        public T Rent()
        {
            if (_freeItems.Count > 0)
            {
                // Which free value comes back first is not defined, since a HashSet keeps no
                // order.
                T item = _freeItems.First();

                _freeItems.Remove(item);
                _usedItems.Add(item);

                return item;
            }

            var result = _seed;

            _usedItems.Add(_seed);
            _seed = _nextSeed(_seed);

            return result;
        }

        public void Return(T item)
        {
            if (_usedItems.Remove(item))
            {
                _freeItems.Add(item);
            }
        }
    }
}
