/*
 * Keeps one scene instance, registered in Awake. Show moves it to a position, restarts it by
 * toggling it off and on, replays its animation and particles, and arms a countdown of m_LiveTime
 * seconds. Update hides the object once that countdown is zero or below.
 */
using UnityEngine;

public class TargetPoint : MonoBehaviour
{
    public ParticleSystem m_PS;
    public GameObject m_Point;
    public static TargetPoint Instance;
    public float m_LiveTime=0;
    float m_Delta;
    
    private void Awake()
    {
        Instance = this;
    }

    public static void Show(Vector3 Pos)
    {
        Misc.SetActive(Instance.gameObject, false);
        Misc.SetActive(Instance.gameObject, true);
        Instance.m_Delta = Instance.m_LiveTime;
        Instance.transform.position = Pos;
        Misc.CrossFadeAnimation(Instance.m_Point,"Take 001");
        Instance.m_PS.Play();
    }

    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (m_Delta > 0)
        {
            m_Delta -= Time.deltaTime;

            return;
        }

        Misc.SetActive(Instance.gameObject, false);
    }
}
