/*
 * Fades a CanvasGroup's alpha, so the whole group under it fades together. The group is taken from
 * the serialized field or found on the same object.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 渐变控制
/// </summary>
[AddComponentMenu( "Tweened/UICanvasGroupFadeTweened", 10 )]
public class UICanvasGroupFadeTweened : UIBaseFadeTweened
{
	#region 字段

	[SerializeField]
	private CanvasGroup _canvasGroup;

	#endregion

	#region 内部接口

	protected override Tweener DoStartFade( bool initData, float startAlpha, float endAlpha, float duration )
	{
		// The starting alpha is set only for a fresh play; an interrupted play fades onward from
		// the current alpha.
		if( initData )
		{
			_canvasGroup.alpha = startAlpha;
		}

		return _canvasGroup.DOFade( endAlpha, duration );
	}

	protected override void Awake( )
	{
		base.Awake( );

		_canvasGroup = _canvasGroup ?? GetComponent<CanvasGroup>( );
	}

	#endregion

	#region 内部字段

	public override GameObject TweenedObj
	{
		get
		{
			return _canvasGroup.gameObject;
		}
	}

	#endregion

	/// <summary>
	/// Reset adds a CanvasGroup if the object lacks one, so the fade always has a target.
	/// </summary>
	protected override void Reset()
	{
		base.Reset();

		_canvasGroup = GetComponent<CanvasGroup>();

		if( _canvasGroup == null)
		{
			_canvasGroup = gameObject.AddComponent<CanvasGroup>();
		}
	}
}
