/*
 * Downcasts an IList to SyncList or SyncIndexer with as; the result is null when the list is of
 * another type, so callers must check it.
 */
using System.Collections;
using System.Collections.Generic;

namespace Common
{
    public static class IListExtensions
    {
        public static SyncList<T> AsSyncList<T>(this IList<T> list)
        {
            return list as SyncList<T>;
        }

        public static SyncIndexer<T> AsSyncIndexer<T>(this IList<T> list)
        {
            return list as SyncIndexer<T>;
        }
    }
}
