/*
 * Marks the before-destroy hook, such as LogicCoroutine.DoBeforeDestroy; it carries no data.
 */
using System;

namespace Common
{
    [AttributeUsage(AttributeTargets.Method)]
    public class PoolableBeforeDestroyAttribute : Attribute
    {

    }
}
