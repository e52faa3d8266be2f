/*
 * Scrolls a notice text leftwards until it has fully passed. Static events report when the next
 * notice may start and when this one is done. Show resets the text, the width and both flags, and
 * moves the item back to the origin so it can be reused.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIGameNoticeItem : GameBehaviour
{
	[SerializeField]
	private float speed = 3;

	#region 字段

	[SerializeField]
	private Text 			_textUI = null;
	private float 			width = 0f;
	private bool 			isStartNext = false;
	private bool			isComplete = false;
	private RectTransform	rect;

	#endregion

	#region 公开接口

	/// <summary>
	/// 播放通告
	/// </summary>
	public void Show(string value, float width)
	{
		_textUI.text 			= value;
		this.width 				= width;
		isStartNext 			= false;
		isComplete 				= false;
		rect.anchoredPosition 	= new Vector2(0 , 0);
	}

	#endregion

	protected override void Awake()
	{
		rect = GetComponent<RectTransform>();
	}

	public static event Action<UIGameNoticeItem> OnStartNext;

	public static event Action<UIGameNoticeItem> OnComplete;

	

	public void Update()
	{
		
		// The distance travelled is the negated x offset, because the item moves left.
		float pos = - rect.anchoredPosition.x;

		// For example, with a rect width of 200 and a width of 300, the item scrolls until it has
		// moved 500 units. OnStartNext fires once it has moved at least 232 units.
		if( pos < rect.rect.width + width )
		{
			if( pos >= rect.rect.width + 32f && !isStartNext && OnStartNext != null)
			{
				isStartNext = true;
				OnStartNext( this );
			}

			// The speed is in anchored units per second.
			rect.anchoredPosition += Vector2.left * Time.deltaTime * speed;
		}
		else
		{
			// The flags make each event fire only once per Show, although Update keeps running.
			if (!isComplete && OnComplete != null)
			{
				isComplete = true;
				OnComplete(this);
			}
		}
	}
}
