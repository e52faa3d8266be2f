/*
 * Flags choosing which log levels pass. All is 7, and Info | Error is 5.
 */
using System;

namespace Common
{
    [Flags]
    public enum LogMask
    {
        Info = 1,
        Warning = 2,
        Error = 4,
        All = Info | Warning | Error,
    }
}
