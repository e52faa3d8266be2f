/*
 * Untyped index-based setter that also reports the type of value it holds.
 */
using System;

namespace Common
{
    public interface ISyncIndexer
    {
        Type GetValueType();
        void SetValue(int index, object value);
    }
}
