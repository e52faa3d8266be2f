// Stand-in for Beebyte Obfuscator's attributes: nothing is obfuscated here, so [Skip] only marks.
using System;

namespace Beebyte.Obfuscator
{
    public sealed class SkipAttribute : Attribute { }
}
