/*
 * Scales the RectTransform in x and y between configured values. By default an in play grows from
 * 0.75 to 1 and an out play shrinks back.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 大小控制
/// </summary>
[AddComponentMenu( "Tweened/UIScaleTweened", 10 )]
public class UIScaleTweened : UIRectTransformTweened
{
	#region 字段

	[SerializeField]
	private Vector2 _inStartScale = new Vector2( 0.75f, 0.75f );

	[SerializeField]
	private Vector2 _inEndScale = Vector2.one;

	[SerializeField]
	private Vector2 _outStartScale = Vector2.one;

	[SerializeField]
	private Vector2 _outEndScale = new Vector2( 0.75f, 0.75f );

	#endregion

	#region 内部接口

	protected override Tweener DoStart ( bool initData, bool forward, float duration )
	{
		var startValue		= forward ? _inStartScale : _outStartScale;
		var endValue		= forward ? _inEndScale : _outEndScale;

		if( initData )
		{
			// Assigning a Vector2 to localScale sets z to 0 when a fresh play begins.
			_rectTransform.localScale = startValue;
		}

		// The z scale target is fixed at 1, so only x and y follow the configured values.
		return _rectTransform.DOScale ( new Vector3( endValue.x, endValue.y, 1f ), duration );
	}

	#endregion
}
