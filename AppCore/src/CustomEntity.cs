/*
 * Pooled game entity that owns a Unity GameObject built from its define and the components
 * attached to it. The pool calls the tagged hooks: DoInit allocates the container and prefab
 * objects, and DoAfterInit attaches the component types registered for TEntity. DoBeforeDestroy
 * tears those components down, and DoDestroy returns both objects to GameObjectPool. The component
 * list is cleared on teardown, so a reused instance starts empty.
 */
using Common;
using AppCore.Common;
using AppCore.Controllers;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;

namespace AppCore
{
    /// <summary>
    /// 自定义实体
    /// <para>注意: 不管类型是否相同，都必须使用不同的实体类型,否则会发生错误</para>
    /// <para>实体类型只用于类型区分，具体实体可以继承共用同一个实体类型</para>
    /// </summary>
    /// <typeparam name="TEntity">实体类型</typeparam>
    /// <typeparam name="TDefine">定义类型</typeparam>
    [Poolable]
    public class CustomEntity<TEntity, TDefine> : Entity<TEntity, TDefine> where TEntity : class where TDefine : Define
    {
        /// <summary>
        /// Holds the components attached in DoAfterInit; DoBeforeDestroy destroys and clears them.
        /// </summary>
        private readonly List<EntityComponent<TEntity>> _components = new List<EntityComponent<TEntity>>();

        /// <summary>
        /// 战斗控制器
        /// </summary>
        public IFightController FightController { get { return Singleton<FightManager>.Instance.Controller; } }
        /// <summary>
        /// 游戏对象
        /// </summary>
        [JsonIgnore]
        public GameObject GameObject { get; private set; }
        /// <summary>
        /// 预制体
        /// </summary>
        [JsonIgnore]
        public GameObject Prefab { get; private set; }

        /// <summary>
        /// 初始化时调用
        /// </summary>
        /// <param name="define">定义</param>
        /// <param name="id">标识ID</param>
        /// <param name="parent">父节点</param>
        [PoolableInit]
        public virtual void DoInit(TDefine define, ulong id, Transform parent)
        {
            base.DoInit(define, id);
            // With an empty EntityPrefab no objects are allocated; GameObject stays null,
            // DoAfterInit then adds no components and DoDestroy frees nothing.
            if(!string.IsNullOrEmpty(Define.EntityPrefab))
            {
                GameObject = GameObjectPool.Allocate(Define.Name, parent, false);
                // The prefab instance is parented under the container object, which is why
                // DoDestroy frees it first.
                Prefab = GameObjectPool.Allocate(Define.EntityPrefab, GameObject.transform, true);
            }
        }
        /// <summary>
        /// 初始化后调用
        /// </summary>
        [PoolableAfterInit]
        public override void DoAfterInit()
        {
            base.DoAfterInit();
            if(GameObject != null)
            {
                // 自动添加组件
                var types = EntityComponentTypes.GetItem(typeof(TEntity));
                // Null when no component types are registered for TEntity; the entity then gets no
                // components.
                if(types != null)
                {
                    foreach(var item in types)
                    {
                        var isValid = true;

                        // 检测是否有效
                        MethodInfo checkValid = item.GetMethod("CheckValid");
                        if(checkValid != null)
                            isValid = (bool)checkValid.Invoke(null, new object[] { this });

                        // 该组件有效
                        if(isValid)
                        {
                            // An existing component of the same type on the pooled object is
                            // reused instead of being added twice. The cast to TEntity means the
                            // concrete entity must derive from TEntity for Init to receive it.
                            var component = GameObject.GetOrAddComponent(item) as EntityComponent<TEntity>;
                            component.Init(this as TEntity);
                            _components.Add(component);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 销毁时调用
        /// </summary>
        [PoolableDestroy]
        public override void DoDestroy()
        {
            base.DoDestroy();
            if(Prefab != null)
            {
                // Freed before its parent container, and both references are nulled so a reused
                // instance does not keep stale objects.
                GameObjectPool.Free(Prefab);
                Prefab = null;
            }
            if(GameObject != null)
            {
                GameObjectPool.Free(GameObject);
                GameObject = null;
            }
        }
        /// <summary>
        /// 销毁前调用
        /// </summary>
        [PoolableBeforeDestroy]
        public override void DoBeforeDestroy()
        {
            base.DoBeforeDestroy();
            foreach(var item in _components)
                item.Destroy();
            // Emptying the list keeps a pooled instance from destroying these components again on
            // its next use.
            _components.Clear();
        }
    }
}
