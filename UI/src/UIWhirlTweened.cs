/*
 * Moves the RectTransform around a circle of radius m_Distance centred on the anchor origin, at
 * m_Speed degrees per second.
 */
using UnityEngine;

/// <summary>
/// 旋转控制
/// </summary>
public class UIWhirlTweened : UIBase
{
	#region 字段

	[SerializeField]
	private float m_Distance = 0;

	[SerializeField]
	private float m_Speed = 0;

	#endregion

	#region 内部接口

	private float m_Angle;

	public void Update()
	{
		m_Angle += m_Speed * Time.deltaTime;
		if (m_Angle >= 360f)
		{
			m_Angle -= 360f;
		}

		// For example, with a distance of 100 and a speed of 90, after one second the angle is 90
		// and the position is (0,100).
		var x = m_Distance * Mathf.Cos( Mathf.PI / 180 * m_Angle );
		var y = m_Distance * Mathf.Sin( Mathf.PI / 180 * m_Angle );

		rectTransform.anchoredPosition = new Vector2( x, y );
	}

	#endregion
}
