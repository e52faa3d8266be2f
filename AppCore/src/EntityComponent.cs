/*
 * Base for MonoBehaviour components bound to one entity: Init stores the entity, and Destroy
 * clears it and removes the component itself.
 */
using UnityEngine;

namespace AppCore
{
    /// <summary>
    /// 实体组件: 由 CustomEntity 按实体类型自动添加到实体的游戏对象上
    /// </summary>
    public abstract class EntityComponent<TEntity> : MonoBehaviour where TEntity : class
    {
        public TEntity Entity { get; private set; }

        public virtual void Init(TEntity entity)
        {
            Entity = entity;
        }

        public virtual void Destroy()
        {
            Entity = null;
            Destroy(this);
        }
    }
}
