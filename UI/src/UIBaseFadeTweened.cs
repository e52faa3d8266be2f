/*
 * Fade base that maps a play direction onto configured alpha endpoints and leaves the actual
 * fading of a component to subclasses.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 动画基类
/// </summary>
public abstract class UIBaseFadeTweened : UIBaseTweened
{
	#region 字段

	[SerializeField]
	private float _inStartAlpha = 0f;

	[SerializeField]
	private float _inEndAlpha = 1f;

	[SerializeField]
	private float _outStartAlpha = 1f;

	[SerializeField]
	private float _outEndAlpha = 0;

	#endregion

	#region 派生接口

	/// <summary>
	/// 派发动画
	/// </summary>
	protected abstract Tweener DoStartFade( bool initData, float startAlpha, float endAlpha, float duration );

	protected override Tweener DoStart ( bool initData, bool forward, float duration )
	{
		// For example, a forward play fades from _inStartAlpha 0 to _inEndAlpha 1, and a backward
		// play fades from 1 to 0 with the defaults.
		return DoStartFade( initData, forward ? _inStartAlpha : _outStartAlpha, forward ? _inEndAlpha : _outEndAlpha, duration );
	}

	#endregion
}
