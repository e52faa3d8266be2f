/*
 * Downcasts dictionary interfaces to the concrete synchronized dictionary types with as, so each
 * method returns null instead of throwing when the instance is some other implementation, such as
 * a plain Dictionary.
 */
using System.Collections;
using System.Collections.Generic;

namespace Common
{
    public static class IDictionaryExtensions
    {
        public static IntKeySyncDictionary<TValue> AsIntKeySyncDictionary<TValue>(this IDictionary<int, TValue> dictionary)
        {
            // A null dictionary also yields null.
            return dictionary as IntKeySyncDictionary<TValue>;
        }

        public static LongKeySyncDictionary<TValue> AsLongKeySyncDictionary<TValue>(this IDictionary<long, TValue> dictionary)
        {
            return dictionary as LongKeySyncDictionary<TValue>;
        }

        public static StrKeySyncDictionary<TValue> AsStrKeySyncDictionary<TValue>(this IDictionary<string, TValue> dictionary)
        {
            return dictionary as StrKeySyncDictionary<TValue>;
        }
    }
}
