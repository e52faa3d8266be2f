// Stand-in for the GCloud voice SDK (namespace gcloud_voice): one engine that joins and quits team rooms of a reachable voice service with no other members; nothing is recorded, sent or played.
using System;
using System.Collections.Generic;

namespace gcloud_voice
{
    public enum GCloudVoiceCompleteCode
    {
        GV_ON_JOINROOM_SUCC,
        GV_ON_JOINROOM_TIMEOUT,
        GV_ON_QUITROOM_SUCC
    }

    public interface IGCloudVoiceNotify
    {
        public delegate void JoinRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);
        public delegate void QuitRoomCompleteHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);
        public delegate void StatusUpdateHandler(GCloudVoiceCompleteCode code, string roomName, int memberID);
        public delegate void MemberVoiceHandler(int[] members, int count);
    }

    public interface IGCloudVoice
    {
        event IGCloudVoiceNotify.JoinRoomCompleteHandler OnJoinRoomComplete;
        event IGCloudVoiceNotify.QuitRoomCompleteHandler OnQuitRoomComplete;
        event IGCloudVoiceNotify.StatusUpdateHandler OnStatusUpdate;
        event IGCloudVoiceNotify.MemberVoiceHandler OnMemberVoice;

        int SetAppInfo(string appID, string appKey, string openID);
        int Init();
        int SetServerInfo(string URL);
        int Poll();
        int JoinTeamRoom(string roomName, int msTimeout);
        int QuitRoom(string roomName, int msTimeout);
        int OpenMic();
        int CloseMic();
        int OpenSpeaker();
        int CloseSpeaker();
        int GetMicLevel();
        int GetSpeakerLevel();
    }

    public static class GCloudVoice
    {
        private static IGCloudVoice _engine;

        /// <summary>The one engine of the process.</summary>
        public static IGCloudVoice GetEngine()
        {
            return _engine ?? (_engine = new VoiceEngine());
        }
    }

    /// <summary>
    /// Calls answer at once with 0 or an error code; joins and quits complete on the second Poll after the call, as a
    /// service's answer takes a round trip (the app polls once a frame: never in the frame of the call). The caller is the
    /// room's only member (member id 0), so no member voice arrives, and with no device the levels of an open mic or
    /// speaker are those of silence.
    /// </summary>
    public class VoiceEngine : IGCloudVoice
    {
        public const int Succ = 0;
        public const int ParamInvalid = 0x1001;
        public const int NeedSetAppInfo = 0x1002;
        public const int NeedInit = 0x1003;
        public const int ModeStateError = 0x1004;
        public const int NotInRoom = 0x2001;

        public event IGCloudVoiceNotify.JoinRoomCompleteHandler OnJoinRoomComplete;
        public event IGCloudVoiceNotify.QuitRoomCompleteHandler OnQuitRoomComplete;
        public event IGCloudVoiceNotify.StatusUpdateHandler OnStatusUpdate;
        public event IGCloudVoiceNotify.MemberVoiceHandler OnMemberVoice;

        private string _openID;
        private bool _inited;
        private string _joining;
        private string _room;
        private bool _micOpened;
        private bool _speakerOpened;

        /// <summary>The service's address last set; the stand-in connects nowhere.</summary>
        public string Server { get; private set; }
        /// <summary>The room joined, or null.</summary>
        public string RoomName => _room;
        public bool MicOpened => _micOpened;
        public bool SpeakerOpened => _speakerOpened;
        private readonly Queue<Action> _completions = new Queue<Action>();
        // The completions queued before the last Poll, due at this one.
        private int _due;

        public int SetAppInfo(string appID, string appKey, string openID)
        {
            if (string.IsNullOrEmpty(openID))
            {
                return ParamInvalid;
            }
            _openID = openID;
            return Succ;
        }

        public int Init()
        {
            if (_openID == null)
            {
                return NeedSetAppInfo;
            }
            _inited = true;
            return Succ;
        }

        public int SetServerInfo(string URL)
        {
            if (string.IsNullOrEmpty(URL))
            {
                return ParamInvalid;
            }
            Server = URL;
            return Succ;
        }

        public int Poll()
        {
            int count = _due;
            while (count-- > 0)
            {
                _completions.Dequeue()();
            }
            _due = _completions.Count;
            return Succ;
        }

        /// <summary>One room at a time: a join while in or joining a room fails until that room is quit.</summary>
        public int JoinTeamRoom(string roomName, int msTimeout)
        {
            if (!_inited)
            {
                return NeedInit;
            }
            if (string.IsNullOrEmpty(roomName) || msTimeout <= 0)
            {
                return ParamInvalid;
            }
            if (_room != null || _joining != null)
            {
                return ModeStateError;
            }
            _joining = roomName;
            _completions.Enqueue(() =>
            {
                if (_joining != roomName)
                {
                    return;
                }
                _joining = null;
                _room = roomName;
                Console.WriteLine("[voice] {0} joined {1}", _openID, roomName);
                OnJoinRoomComplete?.Invoke(GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC, roomName, 0);
            });
            return Succ;
        }

        /// <summary>Quits the room joined or being joined; mic and speaker close with it.</summary>
        public int QuitRoom(string roomName, int msTimeout)
        {
            if (!_inited)
            {
                return NeedInit;
            }
            if (string.IsNullOrEmpty(roomName) || (roomName != _room && roomName != _joining))
            {
                return NotInRoom;
            }
            _joining = null;
            _room = null;
            _micOpened = false;
            _speakerOpened = false;
            _completions.Enqueue(() =>
            {
                Console.WriteLine("[voice] {0} quit {1}", _openID, roomName);
                OnQuitRoomComplete?.Invoke(GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC, roomName, 0);
            });
            return Succ;
        }

        public int OpenMic()
        {
            return SetDevice(ref _micOpened, true, "mic");
        }

        public int CloseMic()
        {
            return SetDevice(ref _micOpened, false, "mic");
        }

        public int OpenSpeaker()
        {
            return SetDevice(ref _speakerOpened, true, "speaker");
        }

        public int CloseSpeaker()
        {
            return SetDevice(ref _speakerOpened, false, "speaker");
        }

        /// <summary>0 while the mic is closed; an open mic hears silence.</summary>
        public int GetMicLevel()
        {
            return 0;
        }

        /// <summary>0 while the speaker is closed; an open speaker plays no member's voice.</summary>
        public int GetSpeakerLevel()
        {
            return 0;
        }

        private int SetDevice(ref bool opened, bool open, string device)
        {
            if (!_inited)
            {
                return NeedInit;
            }
            if (_room == null)
            {
                return NotInRoom;
            }
            if (opened != open)
            {
                Console.WriteLine("[voice] {0} {1} {2} in {3}", _openID, device, open ? "opened" : "closed", _room);
            }
            opened = open;
            return Succ;
        }
    }
}
