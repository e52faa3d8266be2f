/*
 * Shows a head icon sprite taken from an atlas by name, and re-raises button clicks with this icon
 * as the argument. When marked as the local player, it observes the local player's string value
 * and refreshes the sprite whenever that value changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Models;
using AppCore;
using Common;
using UnityEngine.U2D;
using UnityEngine.Events;

public class HeadIcon : MonoBehaviour
{
	public event Action<HeadIcon> OnClickEvent;
	[SerializeField] private StringObserver _headIconObserver;
	[SerializeField] private Image headIcon;
	[SerializeField] private SpriteAtlas spriteAtlas;
	
	public bool m_bIsSelf;
	
	public void SetIsSelf(bool bSelf)
	{
        m_bIsSelf = bSelf;
        // Only the local player's icon follows the observer; for others, the listener is removed.
        if (m_bIsSelf)
        {
	        _headIconObserver.Events.AddListener(this.Refresh);
	        _headIconObserver.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
        }
        else
        {
	        _headIconObserver.Events.RemoveListener(this.Refresh);
        }
	}

	public void Refresh(string name)
	{
		// The name is used directly as the sprite's entry name in the atlas.
		headIcon.sprite = spriteAtlas.GetSprite(name);
	}

    public void OnClick()
    {
	    this.OnClickEvent?.Invoke(this);
    }
}
