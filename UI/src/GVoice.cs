/*
 * Wraps one shared voice engine as a scene singleton that joins, leaves and re-joins a named team
 * room, and drives the speaker and microphone. Init creates the engine once, sets the user and
 * attaches the four notification handlers. Update then polls the engine every frame so those
 * handlers run. m_CurRoomName is the room callers want, m_LastEnterRoom the room last confirmed
 * joined, and m_memberID this client's id in it. A failed join, a quit that leaves the wanted room
 * unjoined, or a status update for this member calls StartTry. Update then re-joins m_CurRoomName
 * after m_RetryInterval seconds. The speaker state is mirrored in a flag, and only real changes
 * are raised through m_OnSpeakOpen.
 */
using System;
using UnityEngine;
using gcloud_voice;
using UnityEngine.UI;

public class GVoice : MonoBehaviour
{
    /// <summary>
    /// Timeout value passed unchanged to every JoinTeamRoom and QuitRoom call made by this class.
    /// </summary>
    public int m_TimeOut = 3000;
    /// <summary>
    /// Static, so the engine outlives any one GVoice instance; Init creates it only when it is
    /// still null, and all other methods return early until then.
    /// </summary>
    private static IGCloudVoice m_voiceengine = null;
    private static GVoice m_Instance = null;
    /// <summary>
    /// Seconds between retries: StartTry copies this into m_delta, and Update lowers m_delta by
    /// Time.deltaTime, so with 1 a re-join is sent about one second later.
    /// </summary>
    public int m_RetryInterval = 1;
    /// <summary>
    /// Name from the last successful join; cleared when a quit succeeds or this member's status
    /// update arrives, and it is the room QuitRoom and EnterRoomForFix leave.
    /// </summary>
    public string m_LastEnterRoom = "";

    /// <summary>
    /// While true and a room is wanted, Update counts m_delta down toward a re-join.
    /// </summary>
    private bool m_bStartRetry = false;
    /// <summary>
    /// -1 until a join of the wanted room completes; StatusUpdateHandler compares against it to
    /// spot updates about this client.
    /// </summary>
    private int m_memberID = -1;
    /// <summary>
    /// Only OpenSpeaker and CloseSpeaker change this, so m_OnSpeakOpen fires on real transitions
    /// only.
    /// </summary>
    private bool m_bSpeakerOpened = false; 
    /// <summary>
    /// Seconds left before the next re-join attempt.
    /// </summary>
    private double m_delta;
    /// <summary>
    /// Room the caller wants to be in; empty means none, and then Update never retries.
    /// </summary>
    public string m_CurRoomName = "";

    /// <summary>
    /// Raised with the room name and member id once a join of the wanted room succeeds.
    /// </summary>
    public event Action<string, int> OnJoinRoom;

    //退出房间
    public event Action<string> m_OnQuitRoom;
    //语音是否开启
    public event System.Action<int, int> m_OnMemberStateChange;
    public event System.Action<bool> m_OnSpeakOpen;
    /// <summary>
    /// Returns null until some GVoice has run Awake.
    /// </summary>
    public static GVoice GetInstance()
    {
        return m_Instance;
    }

    void Awake()
    {
        // The last instance to wake replaces any earlier one.
        m_Instance = this;
    }

    void Update()
    {
        if (null != m_voiceengine)
        {
            // Called every frame so the engine can deliver its pending notifications to the
            // handlers attached in Init.
            m_voiceengine.Poll();
            if (m_bStartRetry)
            {
                if (!string.IsNullOrEmpty(m_CurRoomName))
                {
                    // Example: with m_RetryInterval 1 and 60 frames per second, m_delta falls
                    // below zero after about 60 frames.
                    m_delta -= Time.deltaTime;
                    if (m_delta < 0)
                    {
                        // The old member id no longer applies; JoinRoomCompleteHandler sets a new
                        // one if the join succeeds.
                        m_memberID = -1;
                        Debug.Log("Retry Join Room-- CurRoomName:" + m_CurRoomName);
                        int nRet = m_voiceengine.JoinTeamRoom(m_CurRoomName, m_TimeOut);
                        // A join refused at once retries after another interval; one that fails later
                        // calls StartTry again from JoinRoomCompleteHandler.
                        if (0 != nRet)
                        {
                            StartTry();
                        }
                        else
                        {
                            // The request was accepted; its outcome arrives later through
                            // JoinRoomCompleteHandler.
                            m_bStartRetry = false;
                        }
                    }
                }
            }
        }
    }

    void OnDestroy()
    {
        if (m_voiceengine != null)
        {
            // Removing a new delegate works because delegates compare equal by target and method,
            // so this detaches the handlers Init attached for this instance.
            m_voiceengine.OnQuitRoomComplete -= new IGCloudVoiceNotify.QuitRoomCompleteHandler(this.QuitRoomCompleteHandler);
            m_voiceengine.OnJoinRoomComplete -= new IGCloudVoiceNotify.JoinRoomCompleteHandler(this.JoinRoomCompleteHandler);
            m_voiceengine.OnStatusUpdate -= new IGCloudVoiceNotify.StatusUpdateHandler(this.StatusUpdateHandler);
            m_voiceengine.OnMemberVoice -= new IGCloudVoiceNotify.MemberVoiceHandler(this.MemberVoiceHandler);
        }
    }


    /// <summary>
    /// Picks one entry of a fixed list at random; Random.Range with ints excludes its upper bound,
    /// so with two entries the index is 0 or 1.
    /// </summary>
    string GetRightServer()
    {
        string[] ipArray = new string[] { "192.168.0.205:19000", "192.168.0.205:19000" };
        if (ipArray != null && ipArray.Length > 0)
        {
            int nIndex = UnityEngine.Random.Range(0, ipArray.Length);
            return ipArray[nIndex];
        }
        return string.Empty;
    }

    bool IsTestArea()
    {
        return true;
    }
    /// <summary>
    /// Calling this again while a retry is pending restarts the countdown from the full interval.
    /// </summary>
    void StartTry()
    {
        m_bStartRetry = true;
        m_delta = m_RetryInterval;
    }

    /// <summary>
    /// members holds pairs laid out as id, status, id, status; count is the number of pairs, so
    /// count 2 reads indices 0 to 3.
    /// </summary>
    private void MemberVoiceHandler(int[] members, int count)
    {
        int length = members.Length;
        if (m_memberID < 0)
        {
            Debug.Log("m_memeberId:" + m_memberID);
        }

        for (int i = 0; i < count; i++)
        {
            int memberID = members[i * 2];
            int voiceStatus = members[i * 2 + 1];

            //关闭/开启麦克风
            if (m_OnMemberStateChange != null)
            {
                m_OnMemberStateChange(memberID, voiceStatus);
            }
        }
    }
    private void StatusUpdateHandler(GCloudVoiceCompleteCode code, string roomName, int memberID)
    {
        Debug.Log("StatusUpdateHandler:" + memberID + " m_ID:" + m_memberID);
        string Info = "UID:" + AppCore.PlayerManager.MyUserId + "- Room:" + roomName + " --Code:" + code + "--CurName:" + m_CurRoomName + " -- L:" + m_LastEnterRoom + " --MyMemberId:" + m_memberID + "--DropMemberId:" + memberID;
        // Only a status update for the wanted room about this client's own member id triggers a
        // re-join; updates about other members are only logged.
        if (roomName == m_CurRoomName && memberID == m_memberID)
        {
            StartTry();
            m_LastEnterRoom = "";
        }
    }

    private void QuitRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID)
    {
        Debug.Log("QuitRoomCompleteHandler:" + code + "roomName:" + roomName + " CurRoomName:" + m_CurRoomName + " L:" + m_LastEnterRoom);

        // A failed quit is only logged, and all room state is left as it was.
        if (GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC == code)
        {
            m_LastEnterRoom = "";
            // Example: EnterRoom moved from "A" to "B", so the quit of "A" completes while
            // m_CurRoomName is "B", and StartTry joins "B" after the interval.
            if (m_CurRoomName != roomName)
            {
                if (string.IsNullOrEmpty(m_CurRoomName))
                {
                    m_bStartRetry = false;
                    return;
                }
                Debug.Log("ReTry QuitRoomCompleteHandler:" + code + "roomName:" + roomName + " CurRoomName:" + m_CurRoomName);
                StartTry();
            }
            else
            {
                // The room just left is still wanted, as when EnterRoomForFix quits and re-enters
                // the same room, so it is joined again.
                if (!string.IsNullOrEmpty(m_CurRoomName))
                {
                    StartTry();
                    return;

                }
                else
                {
                    // Nothing is wanted any more, as after QuitRoom, so the member id is reset and
                    // retrying stops.
                    m_memberID = -1;
                    m_bStartRetry = false;
                }
            }
        }
        else
        {
            string Info = "UID:" + AppCore.PlayerManager.MyUserId + "- Room:" + roomName + " --Code:" + code + "--CurName:" + m_CurRoomName + " -- L:" + m_LastEnterRoom;
            Debug.Log(Info);
        }
    }

    void JoinRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID)
    {
        Debug.Log("JoinRoomCompleteHandler:" + code + "MemeberId:" + memberID + " CurRoomName:" + m_CurRoomName + " --roomName: "+roomName);

        if (GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC == code)
        {
            // Recorded even for a room no longer wanted, so the next quit targets the room
            // actually joined.
            m_LastEnterRoom = roomName;
            if (roomName == m_CurRoomName)
            {
                m_bStartRetry = false;
                // Setting the member id here is what lets StatusUpdateHandler match later updates
                // about this client.
                m_memberID = memberID;

                if (OnJoinRoom != null)
                {
                    OnJoinRoom(roomName, memberID);
                }
                //断线重连后，警察声音自动打开
                OpenSpeaker();
            }
            else
            {
                // A join finished for a room that is no longer wanted; its quit completion then
                // joins the wanted room through QuitRoomCompleteHandler.
                m_voiceengine.QuitRoom(roomName, m_TimeOut);
            }
        }
        else
        {
            if (code == GCloudVoiceCompleteCode.GV_ON_JOINROOM_TIMEOUT)
            {
                // On a timeout, a server is picked at random again before the retry is armed.
                string strNewServer = GetRightServer();

                if (!string.IsNullOrEmpty(strNewServer))
                {
                    Debug.Log("GVoice SetServerInfo: " + strNewServer);
                    m_voiceengine.SetServerInfo(strNewServer);
                }
            }
            string Info = "UID:" + AppCore.PlayerManager.MyUserId + "- Room:" + roomName + " --Code:" + code + "--CurName:" + m_CurRoomName + " -- L:" + m_LastEnterRoom;
            Debug.Log(Info);
            // Every failed join arms a retry, whatever the failure code.
            StartTry();
        }
    }

    /// <summary>
    /// Creates the engine on first use, then sets the app and user info and re-initializes it. Each
    /// call leaves exactly one set of handlers on this instance.
    /// </summary>
    public void Init(int UserId)
    {
        // 引擎只建一次（静态）；每次进入大厅以当前玩家重新设置。回调先取下（同 OnDestroy）再挂到当前实例上，不会重复。
        if (null == m_voiceengine)
        {
            m_voiceengine = GCloudVoice.GetEngine();
            if (IsTestArea())
            {
                m_voiceengine.SetServerInfo(GetRightServer());
            }
        }
        m_voiceengine.SetAppInfo(Application.identifier, string.Empty, UserId.ToString());
        m_voiceengine.Init();
        OnDestroy();
        m_voiceengine.OnQuitRoomComplete += new IGCloudVoiceNotify.QuitRoomCompleteHandler(this.QuitRoomCompleteHandler);
        m_voiceengine.OnJoinRoomComplete += new IGCloudVoiceNotify.JoinRoomCompleteHandler(this.JoinRoomCompleteHandler);
        m_voiceengine.OnStatusUpdate += new IGCloudVoiceNotify.StatusUpdateHandler(this.StatusUpdateHandler);
        m_voiceengine.OnMemberVoice += new IGCloudVoiceNotify.MemberVoiceHandler(this.MemberVoiceHandler);
    }

    /// <summary>
    /// With no wanted room it joins directly. For a different room it quits the current one, and
    /// QuitRoomCompleteHandler later joins the new name. For the same room it only logs.
    /// </summary>
    public void EnterRoom(string RoomName)
    {
        if (null == m_voiceengine)
        {
            return;
        }
        if (string.IsNullOrEmpty(m_CurRoomName))
        {
            Debug.Log("JoinRoom:Cur:" + m_CurRoomName + "--RoomName:" + RoomName);
            // On a refused join, m_bStartRetry is set without StartTry, so m_delta keeps what is
            // left of any earlier countdown and the retry may fire on the next Update.
            int nRet = m_voiceengine.JoinTeamRoom(RoomName, m_TimeOut);
            if (0 == nRet)
            {
                m_CurRoomName = RoomName;
                m_memberID = -1;
            }
            else
            {
                string Info = "UID:" + AppCore.PlayerManager.MyUserId + "- Room:" + RoomName + " --Code:" + nRet + "--CurName:" + m_CurRoomName + " -- L:" + m_LastEnterRoom;
                Debug.Log(Info);
                m_bStartRetry = true;
                m_CurRoomName = RoomName;
            }
        }
        else if (m_CurRoomName != RoomName)
        {
            Debug.Log("JoinRoomQuit:Cur:" + m_CurRoomName + "--RoomName:" + RoomName);
            // Quits m_CurRoomName, the wanted name, which is the joined room whenever its join has
            // completed.
            int nRet = m_voiceengine.QuitRoom(m_CurRoomName, m_TimeOut);

            if (0 != nRet)
            {
                string Info = "UID:" + AppCore.PlayerManager.MyUserId + "- Room:" + RoomName + " --Code:" + nRet + "--CurName:" + m_CurRoomName + " -- L:" + m_LastEnterRoom;
                Debug.Log(Info);
                // If the quit is refused, the retry loop joins the new name directly, because
                // m_CurRoomName is switched below either way.
                StartTry();
            }
            else
            {
                _isOpenMic = false;
            }
            // Set on both paths, so the quit completion and the retry loop both aim at the new
            // room.
            m_CurRoomName = RoomName;
        }
        else
        {
            Debug.Log("In Voice Room----"+ RoomName);
        }

    }


    /// <summary>
    /// Leaves the confirmed room and clears the wanted one. When the quit completes,
    /// QuitRoomCompleteHandler then sees no wanted room and stops retrying. m_OnQuitRoom is raised
    /// even when no room was set.
    /// </summary>
    public void QuitRoom()
    {
        
        if (null == m_voiceengine)
        {
            return;
        }

        {
            Debug.Log("QuitRoom:" + m_CurRoomName + " ---L:" + m_LastEnterRoom);
            // Captured before m_CurRoomName is cleared so listeners learn which room was left.
            string Oldname = m_CurRoomName;

            if (!string.IsNullOrEmpty(m_CurRoomName) || !string.IsNullOrEmpty(m_LastEnterRoom))
            {
                int nRet = m_voiceengine.QuitRoom(m_LastEnterRoom, m_TimeOut);

                if (0 != nRet)
                {
                    string Info = "UID:" + AppCore.PlayerManager.MyUserId + " --Code:" + nRet + "--CurName:" + m_CurRoomName + " -- L:" + m_LastEnterRoom;
                    Debug.Log(Info);
                }
                else
                {
                    _isOpenMic = false;
                }
                // Cleared whatever the quit returned, so the retry loop cannot join this room
                // again.
                m_CurRoomName = "";
                m_bStartRetry = false;
                m_memberID = -1;
            }
            
            if (null != m_OnQuitRoom)
            {
                m_OnQuitRoom(Oldname);
            }
        }

    }

    public bool IsSpeakerOpened()
    {
        return m_bSpeakerOpened;
    }    

    public void OpenSpeaker()
    {
        if (null == m_voiceengine)
        {
            return;
        }
        // The engine is asked every time, but the event fires only on a change: two OpenSpeaker
        // calls in a row raise m_OnSpeakOpen(true) once.
        m_voiceengine.OpenSpeaker();
        if (!m_bSpeakerOpened)
        {
            m_bSpeakerOpened = true;
            if (m_OnSpeakOpen != null)
            {
                m_OnSpeakOpen(true);
            }
        }
    }

    public void CloseSpeaker()
    {
        if (null == m_voiceengine)
        {
            return;
        }
        m_voiceengine.CloseSpeaker();
        if (m_bSpeakerOpened)
        {
            m_bSpeakerOpened = false;
            if (m_OnSpeakOpen != null)
            {
                m_OnSpeakOpen(false);
            }
        }
    }

    public int GetSpeakerLevel()
    {
        if (null == m_voiceengine)
        {
            return 0;
        }
        return m_voiceengine.GetSpeakerLevel();
    }
    
    /// <summary>
    /// True only after the engine accepted OpenMic; cleared when CloseMic or a room quit is
    /// accepted.
    /// </summary>
    private bool _isOpenMic;

    public void OpenMic()
    {
        if (null == m_voiceengine)
        {
            return;
        }

        // A nonzero return is logged, and _isOpenMic stays as it was.
        int nRet = m_voiceengine.OpenMic();
        if (0 != nRet)
        {
            string Info = "UID:" + AppCore.PlayerManager.MyUserId + " --Code:" + nRet + "- L:" + m_LastEnterRoom + "--CurName:" + m_CurRoomName;
            Debug.Log(Info);
            return;
        }

        _isOpenMic = true;
    }

    public void CloseMic()
    {
        if (null == m_voiceengine)
        {
            return;
        }

        int nRet = m_voiceengine.CloseMic();

        if (0 != nRet)
        {
        }
        else
        {
            _isOpenMic = false;
        }
    }

    public int GetMicLevel()
    {
        if (null == m_voiceengine)
        {
            return 0;
        }
        return m_voiceengine.GetMicLevel();
    }

    //重连界面修改语音界面
    public void EnterRoomForFix(string RoomName)
    {
        if (null == m_voiceengine)
        {
            return;
        }

        Debug.Log("JoinRoom:L:" + m_LastEnterRoom + "--RoomName:" + RoomName + "--Cur:" + m_CurRoomName);
        if (string.IsNullOrEmpty(m_LastEnterRoom))
        {
            int nRet = m_voiceengine.JoinTeamRoom(RoomName, m_TimeOut);
            if (0 == nRet)
            {
                m_CurRoomName = RoomName;
                m_memberID = -1;
            }
            else
            {
                string Info = "UID:" + AppCore.PlayerManager.MyUserId + "- Room:" + RoomName + " --Code:" + nRet + "--CurName:" + m_CurRoomName + " -- L:" + m_LastEnterRoom;
                Debug.Log(Info);
                m_bStartRetry = true;
                m_memberID = -1;
                m_CurRoomName = RoomName;
                HintUtility.ShowHintAtErrorCode(nRet);
            }
        }
        else
        {
            // Even when RoomName equals the confirmed room, it is quit first; the completion then
            // finds the names equal and re-joins the same room. A refused quit is only logged, and
            // m_CurRoomName keeps its value.
            int nRet = m_voiceengine.QuitRoom(m_LastEnterRoom, m_TimeOut);
            if (0 != nRet)
            {
                string Info = "UID:" + AppCore.PlayerManager.MyUserId + "- Room:" + RoomName + " --Code:" + nRet + "--CurName:" + m_CurRoomName + " -- L:" + m_LastEnterRoom;
                Debug.Log(Info);

            }
            else
            {

                m_CurRoomName = RoomName;
                _isOpenMic = false;
            }

        }
    }
}
