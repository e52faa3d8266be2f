/*
 * A poolable prop skill entity that takes the shared firing flow from PropsSkill and supplies its
 * own DoFire step.
 */
using System.Collections.Generic;
using Common;
using Models;

namespace AppCore.PropsSkills
{
    [Entity]
    [Poolable]
    public class ChongLieSkill : PropsSkill
    {
        protected override void DoFire(SortedList<int, LineGrid> lineGrids, Dictionary<int, FightContext> contexts, int targetId, LinePoint startPoint, LinePoint endPoint)
        {
            
        }
    }
}
