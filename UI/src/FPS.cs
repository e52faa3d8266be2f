/*
 * Counts frames and, every m_UpdateShowDeltaTime seconds of real time, divides that count by the
 * time elapsed and writes the whole-number rate to the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    public float m_UpdateShowDeltaTime = 0.6f;//更新帧率的时间间隔
    public Text fps;

    private float m_LastUpdateShowTime; //上一次更新帧率的时间
    private int m_FrameUpdate;
    private int m_FPS;

    private void Update()
    {
        m_FrameUpdate++;

        if (Time.realtimeSinceStartup - m_LastUpdateShowTime >= m_UpdateShowDeltaTime)
        {
            // For example, 36 frames over 0.6 s gives 60.
            m_FPS = (int)(m_FrameUpdate / (Time.realtimeSinceStartup - m_LastUpdateShowTime));
            m_FrameUpdate = 0;
            m_LastUpdateShowTime = Time.realtimeSinceStartup;
            fps.text = m_FPS.ToString();
        }
    }
}
