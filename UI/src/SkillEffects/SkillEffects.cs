/*
 * Turns a props skill's fire event into on-screen effects on the fight view. Each BaseSkillEffect
 * subscribes to its skill's OnFireEvent when it is constructed, and SkillsEffectFactory picks the
 * subclass from the skill's type. Init must supply the LineFightView before the skill fires,
 * because OnFire reads that view's board map, and UnInit removes the subscription. On each fire,
 * the subclass's DoFire runs first, then the hit sound plays, then an icon flies from the
 * attacker's board to the target's.
 */
using UnityEngine;
using DG.Tweening;
using AppCore.Common;
using AppCore.PropsSkills;

namespace SkillEffects
{
    public abstract class BaseSkillEffect
    {
        protected PropsSkill propsSkill = null;
        protected LineFightView view = null;

        protected abstract void DoFire(PropsSkill skill, int attackerId, int targetId);

        public BaseSkillEffect(PropsSkill skill) {
            propsSkill = skill;
            // The subscription lasts until UnInit, so each constructed effect needs one UnInit
            // call to stop it reacting to later fires.
            propsSkill.OnFireEvent += OnFire;
        }

        public void Init(LineFightView view) {
            this.view = view;
        }

        public void UnInit() {
            propsSkill.OnFireEvent -= OnFire;
        }

        private void OnFire(PropsSkill skill, int attackerId, int targetId) {
            DoFire(skill, attackerId, targetId);
            if (!string.IsNullOrEmpty (skill.Define.HitSound)) {
                UISound.GetInstance ().PlayOneShot (skill.Define.HitSound);
            }
            CellCheckerboard attacker = null;
            CellCheckerboard target = null;
            // The flying icon needs both boards. If either id is missing from the view's board
            // map, only DoFire and the sound happen.
            if (view.CellCheckerboards.TryGetValue(attackerId, out attacker) &&
                view.CellCheckerboards.TryGetValue(targetId, out target)) {  
                // The effect object is taken from the pool and returned to it when the move tween
                // completes, so later fires reuse it.
                GameObject effect = AppCore.Common.GameObjectPool.Allocate (skill.Define.FireEffect);
                var propsEffect = effect.GetComponent<PropsHitEffectItem>();
                propsEffect.transform.SetParent (view.transform);
                // Start scale and position come from the attacker's board and end values from the
                // target's. Move and scale use the same attacker duration, so they finish
                // together.
                propsEffect.transform.localScale = attacker.EffectStartScale;
                propsEffect.transform.position = attacker.EffectStartPos;
                propsEffect.SetIcon(skill.Define.Icon);
                effect.SetActive (true);
                propsEffect.transform.DOMove (target.EffectEndPos, attacker.PropsEffectFlyDuration).OnComplete (() => {
                    AppCore.Common.GameObjectPool.Free (effect);
                });
                propsEffect.transform.DOScale (target.EffectEndScale, attacker.PropsEffectFlyDuration);
            }
        }
    }

    /// <summary>
    /// Adds nothing in DoFire, so only the base sound and the flying icon show.
    /// </summary>
    public class ChongLieSkill:BaseSkillEffect
    {
        public ChongLieSkill(PropsSkill skill):base(skill)
        {
        }

        protected override void DoFire(PropsSkill skill, int attackerId, int targetId)
        {

        }
    }

    /// <summary>
    /// Used for every skill type the factory does not list, so these skills get only the base sound
    /// and flying icon.
    /// </summary>
    public class SkillNotNeedEffect:BaseSkillEffect
    {
        public SkillNotNeedEffect(PropsSkill skill) : base(skill)
        {
        }

        protected override void DoFire(PropsSkill skill, int attackerId, int targetId)
        {

        }
    }

    public static class SkillsEffectFactory
    {
        /// <summary>
        /// Any PropsSkillType value not matched by a case, including one added later, falls to
        /// SkillNotNeedEffect.
        /// </summary>
        public static BaseSkillEffect CreateSkillEffect(PropsSkill skill)
        {
            switch (skill.Define.SkillType)
            {
                case Models.PropsSkillType.ChongLieSkill:
                    return new ChongLieSkill(skill);
                case Models.PropsSkillType.ZhaDanSkill:
                    return new ZhaDanSkill(skill);
                case Models.PropsSkillType.ZhiNanZhenSkill:
                    return new ZhiNanZhenSkill(skill);
                default:
                    return new SkillNotNeedEffect(skill);
            }
        }
    }

    public class ZhaDanSkill : BaseSkillEffect
    {
        public ZhaDanSkill(PropsSkill skill) : base(skill)
        {
        }

        protected override void DoFire(PropsSkill skill, int attackerId, int targetId)
        {
            // The cast works only when the runtime skill object is the core ZhaDanSkill class. Any
            // other class throws InvalidCastException.
            var zhaDanSkill = (AppCore.PropsSkills.ZhaDanSkill)skill;
            CellCheckerboard target = null;
            if(!view.CellCheckerboards.TryGetValue(targetId, out target))
            {
                return;
            }

            // Clears the start and end cells on every board whose union matches the target's, so
            // all boards on the target's side lose the same two cells. A pooled hit effect is
            // placed at each cleared cell.
            foreach(var kv in view.CellCheckerboards)
            {
                if (kv.Value.FightContext.Union == target.FightContext.Union)
                {
                    kv.Value.CellCtrller.SetCellNull(zhaDanSkill.StartPoint);
                    var effect = AppCore.Common.GameObjectPool.Allocate(skill.Define.HitEffect);
                    effect.transform.SetParent(view.transform);
                    effect.transform.localScale = Vector3.one;
                    effect.transform.position = kv.Value.CellCtrller.GetCellPosition(zhaDanSkill.StartPoint);

                    kv.Value.CellCtrller.SetCellNull(zhaDanSkill.EndPoint);
                    var effect2 = AppCore.Common.GameObjectPool.Allocate(skill.Define.HitEffect);
                    effect2.transform.SetParent(view.transform);
                    effect2.transform.localScale = Vector3.one;
                    effect2.transform.position = kv.Value.CellCtrller.GetCellPosition(zhaDanSkill.EndPoint);

                    // Combo info is refreshed with the flag true only on the attacker's own board.
                    kv.Value.UpdateComboInfoAndTotalValidCellsCount(attackerId == kv.Value.FightContext.UserId);
                }
            }
        }
    }

    public class ZhiNanZhenSkill : BaseSkillEffect
    {
        public ZhiNanZhenSkill(PropsSkill skill) : base(skill)
        {
        }

        protected override void DoFire(PropsSkill skill, int attackerId, int targetId)
        {
            var zhiNanZhenSkill = (AppCore.PropsSkills.ZhiNanZhenSkill)skill;
            CellCheckerboard target = null;
            if (view.CellCheckerboards.TryGetValue(targetId, out target))
            {
                // Nothing happens unless the target board exists and the skill has at least one
                // corner.
                if (zhiNanZhenSkill.Corners.Count > 0)
                {
                    target.CellCtrller.BlinkCell(zhiNanZhenSkill.StartPoint);
                    var duration = target.CellCtrller.BlinkCell(zhiNanZhenSkill.EndPoint);
                    var positons = target.CellCtrller.GetCornersPosition(zhiNanZhenSkill.Corners);
                    // The connect effect lasts as long as the end cell's blink. For example, a
                    // blink of 0.5 is scaled to 500 and truncated to an int.
                    target.PlayerConnectEffect(positons, true, (int)(duration * 1000));
                }
            }
        }
    }
}
