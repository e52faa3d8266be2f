/*
 * Marker attribute for methods; it carries no data, and only its presence counts.
 */
using System;

namespace Common
{
    [AttributeUsage(AttributeTargets.Method)]
    public class PoolableAfterInitAttribute : Attribute
    {

    }
}
