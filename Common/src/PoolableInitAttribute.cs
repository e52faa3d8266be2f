/*
 * Marks the init hook, such as DoInit, whose parameters match the arguments given to Rent; it
 * carries no data.
 */
using System;

namespace Common
{
    [AttributeUsage(AttributeTargets.Method)]
    public class PoolableInitAttribute : Attribute
    {

    }
}
