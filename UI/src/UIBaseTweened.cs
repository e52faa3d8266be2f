/*
 * Base for one DOTween animation on a UI object, played in or out by Play with easing and duration
 * from an AimArg. Subclasses supply the target object and build the tweener in DoStart, and this
 * class attaches the ease and the start and complete hooks. On start, the target is activated if
 * SetGameObjectActive is set, and the caller's start callback fires once. On completion, the
 * complete callback fires, a backward play deactivates the target, and the stored tweener is
 * cleared.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 动画基类
/// </summary>
public abstract class UIBaseTweened : GameBehaviour
{
	#region 字段

	[SerializeField]
	private bool SetGameObjectActive = true;

	#endregion

	#region 派生接口

	public abstract GameObject TweenedObj
	{
		get;
	}

	protected abstract Tweener DoStart ( bool initData, bool forward, float duration );

	#endregion

	#region 内部字段

	private bool				_forward;

	private Tweener			_tweener;

	private TweenCallback	_onStart;

	private TweenCallback	_onComplete;

	#endregion

	#region 公开接口

	public UIBaseTweened Play( bool forward, UITweenedCtrler.AimArg arg, TweenCallback onStart, TweenCallback onComplete )
	{
		_forward		= forward;
		_onStart		= onStart;
		_onComplete	= onComplete;

		if( _tweener == null )
		{
			// OnStart(DoStart) binds the parameterless overload below, not the abstract tween
			// builder.
			_tweener = DoStart( true, forward, arg.Duration )
								.SetEase( arg.Ease )
								.OnStart( DoStart )
								.OnComplete( DoComplete );
		}
		else if( _tweener.IsPlaying( ) )
		{
			// A running tween is killed without completing, so its complete hook is skipped. The
			// new tween then continues from the current value, because initData is false.
			_tweener.Kill( false );
			_tweener = DoStart( false, forward, arg.Duration )
								.SetEase( arg.Ease )
								.OnStart( DoStart )
								.OnComplete( DoComplete );
		}
		else
		{
			_tweener = DoStart( true, forward, arg.Duration )
								.SetEase( arg.Ease )
								.OnStart( DoStart )
								.OnComplete( DoComplete );
		}

		return this;
	}

	#endregion

	#region 内部接口

	protected virtual void DoStart( )
	{
		if( SetGameObjectActive )
		{
			TweenedObj.SetActive( true );
		}

		if( _onStart != null )
		{
			_onStart( );
			// The start callback is cleared so that it fires at most once per Play.
			_onStart = null;
		}
	}

	protected virtual void DoComplete( )
	{
		if( _onComplete != null )
		{
			_onComplete( );
		}

		// Only a backward (out) play hides the object afterwards.
		if( SetGameObjectActive && !_forward )
		{
			TweenedObj.SetActive( false );
		}

		_tweener = null;
	}

	/// <summary>
	/// An editor Reset asks a sibling UITweenedCtrler to re-collect its tween components, so this
	/// one joins that list.
	/// </summary>
	protected override void Reset()
	{
		base.Reset();

		UITweenedCtrler ctrler = GetComponent<UITweenedCtrler>();

		if( ctrler != null)
		{
			ctrler.UpdateComponents();
		}
	}

	#endregion
}
