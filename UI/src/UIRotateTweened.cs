/*
 * Rotates the RectTransform between configured Euler angles for in and out plays.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 旋转控制
/// </summary>
[AddComponentMenu( "Tweened/UIRotateTweened", 10 )]
public class UIRotateTweened : UIRectTransformTweened
{
	#region 字段

	[SerializeField]
	private Vector3 _inStartAngles = new Vector3( );

	[SerializeField]
	private Vector3 _inEndAngles = new Vector3( );

	[SerializeField]
	private Vector3 _outStartAngles = new Vector3( );

	[SerializeField]
	private Vector3 _outEndAngles = new Vector3( );

	#endregion

	#region 内部接口

	protected override Tweener DoStart ( bool initData, bool forward, float duration )
	{
		var startValue		= forward ? _inStartAngles : _outStartAngles;
		var endValue		= forward ? _inEndAngles : _outEndAngles;

		// The start angles are set only for a fresh play; an interrupted play rotates on from the
		// current angles.
		if( initData )
		{
			_rectTransform.localEulerAngles = startValue;
		}

		// DORotate works on Euler angles with DOTween's default rotate mode.
		return _rectTransform.DORotate ( endValue, duration );
	}

	#endregion
}
