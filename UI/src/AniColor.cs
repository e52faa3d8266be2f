/*
 * Blends one color property of the attached Renderer's material through a list of keyed colors.
 * Each frame, Update moves from m_Colors[i] toward m_Colors[i+1] over the time between
 * m_TimeKeys[i] and m_TimeKeys[i+1], then steps i forward. Start and OnEnable reset the index and
 * timer, so re-enabling the object starts again from the first color. After the last pair, it
 * restarts if m_bLoop is set and otherwise stops writing.
 */
using UnityEngine;

public class AniColor : MonoBehaviour {
    public string ColorName;//Shader中对应的属性
    public Color[] m_Colors;
    public float[] m_TimeKeys;
    public bool m_bLoop;
    /// <summary>
    /// Seconds spent so far in the current segment.
    /// </summary>
    private float m_delta = 0f;
    private int m_CurIndex = 0;
	// Use this for initialization
	void Start () {
        reset();
    }

    void OnEnable()
    {
        reset();
    }

    void reset()
    {
        m_delta = 0f;
        m_CurIndex = 0;
    }


	// Update is called once per frame
	void Update () {
        Renderer render = GetComponent<Renderer>();
        if (render == null)
        {
            return;
        }

        // With fewer than two colors there is no pair to blend, so the material is never written.
        if (m_Colors.Length > 1)
        {
            // An index past Length-2 means the last segment has finished. For example, with 3
            // colors, index 2 ends the run.
            if (m_CurIndex > m_Colors.Length - 2)
            {
                if (m_bLoop)
                {
                    reset();
                }
                else
                {
                    return;
                }
            }
           

            m_delta += Time.deltaTime;
           
            // m_TimeKeys needs at least as many entries as m_Colors, because the index + 1 is read
            // from both arrays.
            Color srcColor = m_Colors[m_CurIndex];
            Color dstColor = m_Colors[m_CurIndex + 1];

            //duration
            float dur = m_TimeKeys[m_CurIndex + 1] - m_TimeKeys[m_CurIndex];
            // For a zero-length segment, the elapsed time becomes the duration, so the ratio is 1,
            // the target color is written, and the index advances this frame.
            if (dur < 0.0001) //这里防止0导致的错误.
            {
                dur = m_delta;
            }
            // Example: keys 0 and 2 with 0.5 s elapsed give 0.25. Color.Lerp clamps the ratio to
            // 0..1, so overshooting never goes past the target color.
            float cur_delta = m_delta / dur;

            Color colors = Color.Lerp(srcColor,dstColor,cur_delta);

            // Renderer.material gives this renderer its own material instance, so other objects
            // that share the material are unaffected.
            render.material.SetColor(ColorName, colors);
           
            // Any time past dur is dropped when the timer resets, rather than carried into the
            // next segment.
            if (m_delta >= dur)
            {
                m_CurIndex++;
                m_delta = 0f;
            }
        }
    }
}
