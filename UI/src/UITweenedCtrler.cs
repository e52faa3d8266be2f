/*
 * Plays every UIBaseTweened in its list together, in or out, and reports the start and end of the
 * group once. Play picks the in or out AimArg, resets a counter and gives StartTween and
 * CompleteTween to each tween as callbacks. Each tween's start raises the counter and each
 * completion lowers it. The first start freezes UIViewManager and runs the arg's events, the
 * caller's start callback and ITweenedStart children. Reaching zero again runs the matching end
 * steps with ITweeComplete children, then unfreezes. Awake adds sibling tween components to the
 * list.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using System.Collections.Generic;

/// <summary>
/// 动画控制器
/// </summary>
[AddComponentMenu( "Tweened/UITweenedCtrler", 10 )]
public class UITweenedCtrler : GameBehaviour
{
	#region 结构定义

	/// <summary>
	/// Easing, duration and events for one direction. Start and Complete invoke the serialized
	/// UnityEvents, then any private one-shot callbacks, which they clear.
	/// </summary>
	[System.Serializable]
	public class AimArg
	{
		[SerializeField]
		public Ease Ease;

		[SerializeField]
		public float Duration;

		[SerializeField]
		public UnityEvent OnStart = new UnityEvent( );

		[SerializeField]
		public UnityEvent OnComplete = new UnityEvent( );

		/// <summary>
		/// This is overwritten with the controller's own m_bFreeze on every Play.
		/// </summary>
		public bool m_bFreeze = true;

		public void Start()
		{
			if( m_bFreeze ) UIViewManager.Freeze();
			OnStart.Invoke();

			if( OnStartCallback != null )
			{
				OnStartCallback();
				OnStartCallback = null;
			}
		}

		public void Complete()
		{
			if( m_bFreeze ) UIViewManager.Unfreeze();
			OnComplete.Invoke();

			if( OnCompleteCallback != null )
			{
				OnCompleteCallback();
				OnCompleteCallback = null;
			}
		}

		private event TweenedAction OnStartCallback;
		private event TweenedAction OnCompleteCallback;
	}

	#endregion

	#region 字段

	public bool m_bFreeze = true;

	/// <summary>
	/// 播放配置
	/// </summary>
	[SerializeField]
	private AimArg _inAimArg = new AimArg( )
	{
		Ease		= Ease.OutBack,
		Duration = 0.3f
	};

	/// <summary>
	/// 播放配置
	/// </summary>
	[SerializeField]
	private AimArg _outAimArg = new AimArg( )
	{
		Ease		= Ease.InBack,
		Duration = 0.3f,
	};

	/// <summary>
	/// 动画列表
	/// </summary>
	[SerializeField]
	private List<UIBaseTweened>	_actions = new List<UIBaseTweened>( );

	#endregion

	#region 公开属性

	public AimArg InAimArg
	{
		get
		{
			return _inAimArg;
		}
		set
		{
			_inAimArg = value;
		}
	}

	public AimArg OutAimArg
	{
		get
		{
			return _outAimArg;
		}
		set
		{
			_outAimArg = value;
		}
	}

	public List< UIBaseTweened > Actions
	{
		get
		{
			return _actions;
		}

		set
		{
			_actions = value;
		}
	}

	#endregion

	#region 内部接口

	private void CompleteTween( )
	{
		// Each finished tween lowers the count, and the end steps run only when the last started
		// tween finishes.
		_tweeCount--;
		if( _tweeCount == 0 )
		{
			// The arg's Complete, including its own unfreeze, is skipped if the object became
			// inactive during the tween.
			if( _curArg != null && gameObject.activeInHierarchy )
			{
				_curArg.Complete();
			}
			
			if( _onComplete != null )
			{
				_onComplete( );
				_onComplete = null;
			}

			// Children implementing ITweeComplete receive the direction, for example false after
			// an out play.
			var complete = GetComponentsInChildren<ITweeComplete>();
			for (int i = 0, count = complete.Length; i < count; i++)
			{
				complete[i].OnCompletePlay(_forward);
			}

			if( m_bFreeze ) UIViewManager.Unfreeze( );
		}
	}

	private void StartTween( )
	{
		// Only the first tween to start triggers the group start; later ones only add to the
		// count.
		if( _tweeCount == 0 )
		{
			if( m_bFreeze ) UIViewManager.Freeze( );

			if( _curArg != null )
			{
				_curArg.Start();
			}

			if( _onStart != null )
			{
				_onStart( );
				_onStart = null;
			}

			var start = GetComponentsInChildren<ITweenedStart >();
			for (int i = 0, count = start.Length; i < count; i++)
			{
				start[i].OnStartPlay( _forward );
			}
		}

		_tweeCount++;
	}

	protected override void Awake()
	{
		base.Awake();
		UpdateComponents( );
	}

	public void UpdateComponents()
	{
		var	tweened = GetComponents<UIBaseTweened>();
		for( int i = 0; i < tweened.Length; i++ )
		{
			// Tweens already listed are kept, so repeated calls add no duplicates.
			if( !_actions.Contains( tweened[i] ) )
			{
				_actions.Add( tweened[i] );
			}
		}
	}

	public void AddAction( UIBaseTweened action )
	{
		_actions.Add( action );
	}

	public void RemoveAction( UIBaseTweened action )
	{
		_actions.Remove( action );
	}

	#endregion

	#region 公开接口

	public void Play( )
	{
		Play ( true, null, null );
	}

	public void Play( bool forward )
	{
		Play ( forward, null, null );
	}

	protected override void OnDisable( )
	{
		// Disabling releases one controller-level freeze, matching the Freeze taken in StartTween.
		if( m_bFreeze ) UIViewManager.Unfreeze( );
		base.OnDisable();
	}

	/// <summary>
	/// 播放动画
	/// </summary>
	public UITweenedCtrler Play( bool forward, TweenedAction onStartCallback, TweenedAction onCompleteCallback )
	{
		_forward 	= forward;
		_curArg 		= _forward ? _inAimArg : _outAimArg;
		// The arg's own Freeze and Unfreeze follow the controller's setting.
		_curArg.m_bFreeze = m_bFreeze;
		_onStart 	= onStartCallback;
		_onComplete = onCompleteCallback;
		// The count starts from zero, and each tween's start callback adds one, so the group ends
		// only after every started tween completes.
		_tweeCount	= 0;

		if( _actions != null && _actions.Count > 0 )
		{
			for( var i = 0; i < _actions.Count; i++ )
			{
				if( _actions[i] != null )
				{
					// DoPlay lets a subclass replace or wrap each tween before it plays, and null
					// entries are skipped.
					DoPlay( _actions[i] ).Play( forward, _curArg, StartTween, CompleteTween );
				}
			}
		}
		else
		{
			// With no tweens, the start and end steps run at once, so callers still get both
			// callbacks.
			StartTween( );
			CompleteTween( );
		}

		return this;
	}

	protected virtual UIBaseTweened DoPlay( UIBaseTweened tweened )
	{
		return tweened;
	}

	[ContextMenu("播放打开动画")]
	public void PlayForward()
	{
		Play(true);
	}

	[ContextMenu("播放关闭动画")]
	public void PlayFallback()
	{
		Play(false);
	}
	#endregion

	#region 内部字段

	private AimArg					_curArg;

	private TweenedAction		_onComplete;

	private TweenedAction		_onStart;

	private int						_tweeCount;

	private bool					_forward;

	#endregion
}
