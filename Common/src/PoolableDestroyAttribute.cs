/*
 * Marks the destroy hook, such as DoDestroy on LogicCoroutine and LogicTimer; it carries no data.
 */
using System;

namespace Common
{
    [AttributeUsage(AttributeTargets.Method)]
    public class PoolableDestroyAttribute : Attribute
    {

    }
}
