/*
 * Returns this GameObject to GameObjectPool under ResName a set number of seconds after each
 * enable. OnEnable schedules OnTimerEvent with Invoke when auto free is on. After freeing, the
 * serialized onFreeEvent is raised so Inspector-wired listeners can react.
 */
using UnityEngine;

public class AutoFreeResouce : MonoBehaviour {

    private bool m_bEnableAutoFree = true;
	public float WaitSeconds =3.0f;
    public string ResName;
    [SerializeField]
    private OnResFree onFreeEvent;
    [System.Serializable]
    private class OnResFree : UnityEngine.Events.UnityEvent { }
    /// <summary>
    /// Counter shared by all instances. The constructor increments it, and the empty-name error
    /// prints it.
    /// </summary>
    private static int id;
    private AutoFreeResouce()
    {
        id++;
    }
	public void OnTimerEvent()
	{
		// An empty ResName is logged with the object's hierarchy path, and both the pool free and
		// the event are skipped.
		if (string.IsNullOrEmpty(ResName) || ResName.Length == 0) {
            Debug.LogError("AutoFreeResouce.OnTimerEvent ResName is empty: " + StringUtils.GetFullPathParent(this.gameObject) + "|||GameObjectName:" + gameObject.name + " :" + id);
			return;
		}
		GameObjectPool.Free(ResName,this.gameObject);
        onFreeEvent.Invoke();
    }

    public bool EnableAutoFree
    {
        get{
            return m_bEnableAutoFree;
         }
        
        set {
            if (m_bEnableAutoFree == value)
            {
                return;
            }
            m_bEnableAutoFree = value;
            // Turning this back on does not reschedule anything; only the next OnEnable starts a
            // new timer.
            if (!m_bEnableAutoFree)
            {
                this.CancelInvoke("OnTimerEvent");
            }
        }
    }

    void OnEnable()
    {
        if (m_bEnableAutoFree)
        {
           Invoke("OnTimerEvent",WaitSeconds);
        }
    }
}
