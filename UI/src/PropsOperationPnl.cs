/*
 * Creates one pooled PropsItem for each inherent props skill under skillParent, stores the items
 * by skill id, and passes their clicks on through its own OnPropsClickEvent. The dictionary is
 * only created by Init in props mode, so OnFireRsp depends on that call having run first. Unint
 * finds the items through skillParent's children, unhooks them and returns them to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AppCore.PropsSkills;


public class PropsOperationPnl : MonoBehaviour
{
    [SerializeField] private GameObject propsLocked;      //未解锁
    [SerializeField] private Transform skillParent;  //技能父节点
    private Dictionary<ushort, PropsItem> propsItems;

    public event Action<PropsItem> OnPropsClickEvent;


    /// <summary>
    /// When props mode is off, only the locked overlay is shown and propsItems stays unset. Ids are
    /// cast to ushort as keys, and Dictionary.Add throws if two skills share an id.
    /// </summary>
    public void Init(bool isPropsMode, PropsSkill[] inherentPropsSkills)
    { 
        propsLocked.SetActive(!isPropsMode);
        if (isPropsMode)
        {
            propsItems = new Dictionary<ushort, PropsItem>();
            foreach (var skill in inherentPropsSkills)
            {
                var go = AppCore.Common.GameObjectPool.Allocate("Views/Items/PropsItem");
                var propsItem = go.GetComponent<PropsItem>();
                // Scale and position are reset after reparenting, so a reused pooled object does
                // not keep the transform from its last use.
                propsItem.transform.SetParent(skillParent);
                propsItem.transform.localScale = Vector3.one;
                propsItem.transform.localPosition = Vector3.zero;
                propsItem.gameObject.SetActive(true);
                propsItem.SetSkill(skill);
                propsItem.OnPropsClickEvent += OnPropsClick;
                propsItems.Add((ushort)skill.Id, propsItem);
            }
        }
    }

    public void Unint()
    {
        // Iterates the real children of skillParent rather than propsItems. With no children,
        // nothing happens.
        foreach (var propsItem in skillParent.GetComponentsInChildren<PropsItem>())
        {
            // The item is detached before it is freed, so it is no longer counted as a child of
            // skillParent.
            propsItem.transform.SetParent(null);
            propsItem.OnPropsClickEvent -= OnPropsClick;
            propsItem.Clear();
            AppCore.Common.GameObjectPool.Free(propsItem.gameObject);
        }
    }

    public void OnFireRsp(int errorCode, PropsSkill skill)
    {
        // Failed fire responses are ignored. Skills without a matching item are skipped by
        // TryGetValue.
        if (errorCode != AppCore.ErrorCodes.OK)
            return;

        if (propsItems.TryGetValue((ushort)skill.Id, out var propsItem))
        {
            propsItem.PlayerSoundEffect();
        }
    }

    private void OnPropsClick(PropsItem propsItem)
    {
        OnPropsClickEvent?.Invoke(propsItem);
    }
}
