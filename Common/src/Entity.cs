/*
 * Base for pooled objects built from a define and an id. The pool calls DoInit on rent and
 * DoDestroy on return.
 */
namespace Common
{
    /// <summary>
    /// 由定义创建的池化实体
    /// </summary>
    [Poolable]
    public abstract class Entity<TEntity, TDefine> where TDefine : Define
    {
        public TDefine Define { get; private set; }
        public ulong Id { get; private set; }

        [PoolableInit]
        public virtual void DoInit(TDefine define, ulong id)
        {
            // Define and Id have private setters, so an override of DoInit or DoDestroy must call
            // the base method to set or reset them.
            this.Define = define;
            this.Id = id;
        }

        [PoolableAfterInit]
        public virtual void DoAfterInit()
        {
        }

        [PoolableBeforeDestroy]
        public virtual void DoBeforeDestroy()
        {
        }

        [PoolableDestroy]
        public virtual void DoDestroy()
        {
            this.Define = null;
            this.Id = 0;
        }

        public void Destroy()
        {
            // After Destroy the pool may hand this same instance to another renter, so no
            // reference to it should be kept.
            Singleton<ObjectPool>.Instance.Return(this);
        }
    }
}
