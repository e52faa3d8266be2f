/*
 * Generic pair of bounds; RangeInt adds In, which is true when a value lies between MinValue and
 * MaxValue, both ends included.
 */
using System;

namespace Models
{
    public class Range<T>
    {
        public T MinValue { get; set; }
        public T MaxValue { get; set; }
    }
    public class RangeInt : Range<int>
    {
        public bool In(int value)
        {
            return value >= MinValue && value <= MaxValue;
        }
    }
}
