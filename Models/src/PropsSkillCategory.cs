/*
 * Flags for which players a prop skill affects; All is 7, the three bits combined.
 */
using System;

namespace Models
{
    [Flags]
    public enum PropsSkillCategory
    {
        Self = 1,
        SameUnion = 2,
        NotSameUnion = 4,
        All = 7
    }
}
