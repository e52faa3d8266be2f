using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 滚动公告
/// </summary>
public class UIGameNoticeShowView : UIBasePoolView<UIGameNoticeItem>
{
	#region 结构定义

	private struct NoticeData
	{
		public Models.WorldNotificationType	Type;
		public string								Text;
	}

	#endregion

	#region 字段

	public const string VIEW_NAME			= "UISystemBroadcastView";

	/// <summary>
	/// 焦点元素
	/// </summary>
	[SerializeField]
	private RectTransform	_root				= null;

	/// <summary>
	/// 速度
	/// </summary>
	[SerializeField]
	private float 				_speed 			= 3.0f;

	/// <summary>
	/// 当前画布宽度
	/// </summary>
	private float 				_canvasWidth		= 0.0f;

	/// <summary>
	/// 待播放文本
	/// </summary>
	private List<NoticeData>	_texts				= new List<NoticeData>( );

	private int showItemCount;
	private int count;
	
	#endregion

	#region 内部接口

	protected override void Awake()
	{
		base.Awake();
		UIGameNoticeItem.OnComplete += OnComplete;
		UIGameNoticeItem.OnStartNext += OnStartNext;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		UIGameNoticeItem.OnComplete -= OnComplete;
		UIGameNoticeItem.OnStartNext -= OnStartNext;
	}

	public void OnStartNext(UIGameNoticeItem obj)
	{
		
	}

	private void OnComplete(UIGameNoticeItem obj)
	{
		// The item goes back to the pool before the view decides to close.
		showItemCount--;
		ReturnPoolObj(obj);

		// The last visible item closes the view and empties the pool when nothing is queued.
		if (showItemCount == 0 && _texts.Count == 0)
		{
			Close();
			CleanPool();
		}
		else
		{
			// Queued notices are shown one by one as each item finishes.
			if (_texts.Count > 0)
			{
				NoticeData next = _texts[0];
				
				_texts.RemoveAt(0);
				
				ShowItem(next);
			}
		}
	}

	/// <summary>
	/// 公告事件
	/// </summary>
	public void OnNotice( Models.WorldNotificationType arg, string text )
	{
		// With nothing showing, it displays at once; otherwise it waits in the queue.
		if (showItemCount == 0)
		{
			ShowItem(new NoticeData(){ Type = arg, Text = text });
			return;
		}

		_texts.Add(new NoticeData(){ Type = arg, Text = text });
	}

	private void ShowItem(NoticeData data)
	{
		showItemCount++;

		_canvasWidth = GetComponent<RectTransform>().rect.width;

		var    item = GetPoolObj();
		// The counter rises on every show, so item names are unique.
		item.name = count++.ToString();

		if( item != null )
		{
			// The scroll distance uses the root's width, so the text fully leaves the visible
			// area.
			item.Show( data.Text, _root.rect.width );
		}

		if( !IsActive() )
		{
			// The root position is reset only when the view is reopening.
			_root.anchoredPosition = Vector2.zero;
			Open( );
		}
	}


	/// <summary>
	/// 每帧更新
	/// </summary>
	public void Update( )
	{
	}

	#endregion
}
