// Stand-in for the GCloud voice SDK (namespace gcloud_voice): its interfaces only; nothing here creates an engine.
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
}
