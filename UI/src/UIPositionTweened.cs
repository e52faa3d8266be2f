/*
 * Moves the RectTransform's anchored position between configured points for in and out plays.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 位置控制
/// </summary>
[AddComponentMenu( "Tweened/UIPositionTweened", 10 )]
public class UIPositionTweened : UIRectTransformTweened
{
	#region 字段

	[SerializeField]
	private Vector2 _inStartPos = new Vector2( );

	[SerializeField]
	private Vector2 _inEndPos = new Vector2( );

	[SerializeField]
	private Vector2 _outStartPos = new Vector2( );

	[SerializeField]
	private Vector2 _outEndPos = new Vector2( );

	#endregion

	#region 内部接口

	protected override Tweener DoStart ( bool initData, bool forward, float duration )
	{
		var	startValue	= forward ? _inStartPos : _outStartPos;
		var	endValue		= forward ? _inEndPos : _outEndPos;

		// The start point is applied only on a fresh play, so an interrupted play moves on from
		// wherever it stopped.
		if( initData )
		{
			_rectTransform.anchoredPosition = startValue;
		}

		// The target is reached after the duration, for example from (0,-100) to (0,0) for a
		// slide-in.
		return _rectTransform.DOAnchorPos ( endValue, duration );
	}

	#endregion
}
