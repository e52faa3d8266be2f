/*
 * Flags choosing the console, a file or both (All is 3) as log outputs.
 */
using System;

namespace Common
{
    [Flags]
    public enum LogTarget
    {
        Console = 1,
        File = 2,
        All = Console | File,
    }
}
