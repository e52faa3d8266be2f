/*
 * Base class for prop skill entities, built from a define name through DefineManager and reset by
 * the pool hooks. Firing runs in stages: DoBeforeFire may check or fill a request message against
 * a grid and return an error code. OnFire then runs the subclass's DoFire against the grids and
 * raises OnFireEvent. DoAfterFire can read the notify message.
 */
using System;
using System.Collections.Generic;

using Common;
using Models;

namespace AppCore.PropsSkills
{
    [Entity]
    [Poolable]
    public abstract class PropsSkill : Entity<PropsSkill, PropsSkillDefine>
    {
        /// <summary>
        /// Subclasses change the target's grid here; the attacker id is not passed in.
        /// </summary>
        protected abstract void DoFire(SortedList<int, LineGrid> lineGrids, Dictionary<int, FightContext> contexts, int targetId, LinePoint startPoint, LinePoint endPoint);
        
        public PropsSkillStatus SkillStatus
        {
            get;
            set;
        }
        
        /// <summary>
        /// Raised after each DoFire with this skill, the attacker id and the target id.
        /// </summary>
        public event Action<PropsSkill, int, int> OnFireEvent;

        public static PropsSkill Create(string defineName, ulong id)
        {
            return Singleton<DefineManager>.Instance.CreateEntity<PropsSkill, PropsSkillDefine, ulong>(defineName, id);
        }

        [PoolableInit]
        public override void DoInit(PropsSkillDefine define, ulong id)
        {
            base.DoInit(define, id);
        }

        [PoolableDestroy]
        public override void DoDestroy()
        {
            base.DoDestroy();
        }
        
        /// <summary>
        /// DoFire runs before the event, so handlers see the grid state DoFire left behind.
        /// </summary>
        public void OnFire(SortedList<int, LineGrid> lineGrids, Dictionary<int, FightContext> contexts, int attackerId, int targetId, LinePoint startPoint, LinePoint endPoint)
        {
            DoFire(lineGrids, contexts, targetId, startPoint, endPoint);
            OnFireEvent?.Invoke(this, attackerId, targetId);
        }
        
        /// <summary>
        /// The default returns OK and leaves reqMsg unchanged.
        /// </summary>
        public virtual int DoBeforeFire(ref Models.Msgs.FireSkillReqMsg reqMsg, Models.LineGrid lineGrid)
        {
            return ErrorCodes.OK;
        }
        
        public virtual void DoAfterFire(ref Models.Msgs.NotifyFireSkillMsg notifyMsg, Models.LineGrid lineGrid)
        {
            
        }
    }
}
