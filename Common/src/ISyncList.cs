/*
 * Non-generic IList that also reports the type of its elements.
 */
using System;
using System.Collections;

namespace Common
{
    public interface ISyncList : IList
    {
        Type GetValueType();
    }
}
