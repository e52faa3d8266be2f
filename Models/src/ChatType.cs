/*
 * Bit flags for chat channels; each is a power of two, so channels combine and zero means none.
 */
using System;

namespace Models
{
    [Flags]
    public enum ChatType
    {
        Unkown = 0,
        Player = 1,
        Room = 2,
        World = 4
    }
}
