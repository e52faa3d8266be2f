/*
 * Fades the alpha of a UI Graphic, taken from the serialized field or from the same object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 渐变控制
/// </summary>
[AddComponentMenu( "Tweened/UIGraphicFadeTweened", 10 )]
public class UIGraphicFadeTweened : UIBaseFadeTweened
{
	#region 字段

	[SerializeField]
	private Graphic _graphic;

	#endregion

	#region 内部方法

	protected override Tweener DoStartFade( bool initData, float startAlpha, float endAlpha, float duration )
	{
		if( initData )
		{
			// Color is a struct, so it is copied, changed and assigned back for the new alpha to
			// take effect.
			var color = _graphic.color;
			color.a = startAlpha;
			_graphic.color = color;
		}

		// Without initData, this continues from the Graphic's current alpha.
		return _graphic.DOFade( endAlpha, duration );
	}

	protected override void Awake( )
	{
		base.Awake( );

		_graphic = _graphic ?? GetComponent<Graphic>( );
	}

	#endregion

	#region 内部字段

	public override GameObject TweenedObj
	{
		get
		{
			return _graphic.gameObject;
		}
	}

	#endregion

	protected override void Reset()
	{
		base.Reset();

		// Reset always replaces the field with the Graphic found on this object.
		_graphic = GetComponent<Graphic>();
	}
}
