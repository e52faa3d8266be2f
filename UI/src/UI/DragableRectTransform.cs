/*
 * Lets the user drag a UI rect with the pointer and keeps it inside its parent once the drag ends.
 * Awake caches the rect's edges relative to its pivot. During the drag, the anchored position
 * follows the pointer delta. On release, the edges are clamped to the parent's size and the
 * position is rebuilt from the clamped edges. An optional Selectable is switched off while
 * dragging and back on at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UI
{
	[RequireComponent (typeof (RectTransform))]
	public class DragableRectTransform : MonoBehaviour ,IBeginDragHandler,IDragHandler,IEndDragHandler
	{
		[SerializeField]private RectTransform m_rectTransform;

		[SerializeField]private Selectable m_selectable;

        float _bottom;

        float _left;

        float _top;

        float _right;

		void Awake()
		{
			// Edge offsets measured from the pivot. For example, width 100 with pivot x 0.5 gives
			// left -50 and right 50. Size changes after Awake are not picked up.
			Rect rect = m_rectTransform.rect;

			_left = (0 - m_rectTransform.pivot.x) * rect.width;
			_right = (1 - m_rectTransform.pivot.x) * rect.width;
			_bottom = (0 - m_rectTransform.pivot.y) * rect.height;
			_top = (1 - m_rectTransform.pivot.y) * rect.height;
		}

		void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
		{
			if (m_selectable != null)
			{
				m_selectable.enabled = false;
			}
		}

		void IDragHandler.OnDrag(PointerEventData eventData)
		{
			// Adds the pointer's screen-space movement directly to the anchored position.
			m_rectTransform.anchoredPosition += eventData.delta;
		}

		void IEndDragHandler.OnEndDrag(PointerEventData eventData)
		{
			if (m_selectable != null)
			{
				m_selectable.enabled = true;
			}
			// Converts the cached offsets into edge positions. The clamps below compare them with
			// 0 and the parent's size, which treats anchored coordinates as measured from the
			// parent's lower-left corner.
			float left = m_rectTransform.anchoredPosition.x + _left;
			float right = m_rectTransform.anchoredPosition.x + _right;
            float bottom = m_rectTransform.anchoredPosition.y + _bottom;
            float top = m_rectTransform.anchoredPosition.y + _top;

			Rect parentRect = m_rectTransform.parent.GetComponent<RectTransform> ().rect;
			float max_height = parentRect.height;
			float max_width = parentRect.width;

			Rect rect = m_rectTransform.rect;

			// Each edge is clamped separately. For example, a parent 800 wide with a rect 100
			// wide, left 750 and right 850, clamps to 700 and 800.
			left = Mathf.Clamp (left, 0, max_width - rect.width);
			right = Mathf.Clamp (right, rect.width, max_width);

			bottom = Mathf.Clamp (bottom, 0, max_height - rect.height);
			top = Mathf.Clamp (top, rect.height, max_height);

			// The midpoint of the clamped edges is the rect's center, and the offset shifts it
			// back to the pivot. For example, with pivot x 0, center 750 plus 100 * -0.5 gives
			// 700, which is the left edge.
			Vector2 offset = (m_rectTransform.pivot - new Vector2 (0.5f, 0.5f));
			m_rectTransform.anchoredPosition = new Vector2 ((left + right) / 2 + rect.width * offset.x,
				(top + bottom) / 2 + rect.height * offset.y);
		}
	}
}
