/*
 * Marks poolable classes such as LogicCoroutine and LogicTimer; it carries no data.
 */
using System;

namespace Common
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PoolableAttribute : Attribute
    {
    }
}
