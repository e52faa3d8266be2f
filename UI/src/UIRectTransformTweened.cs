/*
 * Base for tweens that animate this object's own RectTransform, which is looked up lazily and
 * cached.
 */
using UnityEngine;

/// <summary>
/// 动画基类
/// </summary>
public abstract class UIRectTransformTweened : UIBaseTweened
{
	#region 字段

	[SerializeField]
	protected RectTransform _rectTransform
	{
		get
		{
			// The RectTransform is fetched on first access, so it is available even though Awake
			// does nothing here.
			if( m_rectTransform == null )
			{
				m_rectTransform = GetComponent<RectTransform>( );
			}

			return m_rectTransform;
		}
	}

	#endregion

	#region 内部字段

	public override GameObject TweenedObj
	{
		get
		{
			return gameObject;
		}
	}

	RectTransform m_rectTransform;

	#endregion

	protected override void Awake()
	{
		
	}

	/// <summary>
	/// The RectTransform is cached before base.Reset, which may trigger a sibling controller to
	/// re-collect its tweens.
	/// </summary>
	protected override void Reset()
	{
		m_rectTransform = GetComponent<RectTransform>();

		base.Reset();
	}
}
