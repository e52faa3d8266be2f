/*
 * Flags for where a map may be used, written by Json.NET as names; All is 7, the three bits
 * combined.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Models
{
    [Flags]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MapUsage
    {
        All = 7,
        Direct = 1,
        Match = 2,
        Room = 4
    }
}
