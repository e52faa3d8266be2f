/*
 * Sends player requests to the server and turns the replies into callbacks. Each public request
 * method builds a request message, sends it through the NetClientServiceManager singleton, and
 * returns NetworkError if the send fails or OK if it went out, so OK never means the server
 * agreed. Replies reach the handlers that Start registers, and each handler raises the matching
 * callback with the reply's error code. Start must run before any request so that replies have a
 * handler, and Stop removes all of them again. State shared between requests and handlers is
 * ServerName, RecommendPlayerInfos and the player list held by PlayerManager.
 */
using System.Collections.Generic;
using Common;
using Models;
using Models.Msgs;
using Network;
using UnityEngine;

namespace AppCore.Controllers
{
    /// <summary>
    /// 玩家的控制器
    /// </summary>
    public class PlayerController : Singleton<PlayerController>
    {
        // 上一次登录的服务器
        public string ServerName { get; private set; }

        /// <summary>
        /// Filled by GetRecommendPlayers replies; empty until the first successful one.
        /// </summary>
        public List<PlayerInfo> RecommendPlayerInfos { get; private set; } = new List<PlayerInfo>();

        /// <summary>
        /// These callbacks are plain delegate properties, not events, so assigning with = replaces
        /// every listener already attached; use += to add one. Each receives this controller and
        /// the reply's error code.
        /// </summary>
        public System.Action<PlayerController, int> OnEnterGame { get; set; }
        public System.Action<PlayerController, int> OnLeaveGame { get; set; }
        public System.Action<PlayerController, int> OnCreateRole { get; set; }
        public System.Action<PlayerController, int> OnModifyHeadIcon { get; set; }
        public System.Action<PlayerController, int> OnModifyNickName { get; set; }
        /// <summary>
        /// Also passes the mission name from the reply so listeners can tell which award it was.
        /// </summary>
        public System.Action<PlayerController, int, string> OnTakeMissionAward { get; set; }
        public System.Action<PlayerController, int> OnModifySex { get; set; }
        public System.Action<PlayerController, int> OnModifyAge { get; set; }
        public System.Action<PlayerController, int> OnModifySignature { get; set; }
        /// <summary>
        /// Fired from two paths: a server reply, or the local copy that GetPlayerInfo posts when
        /// the requested id is our own.
        /// </summary>
        public System.Action<PlayerController, int, PlayerInfo> OnGetPlayerInfo { get; set; }
        /// <summary>
        /// Not tied to any request in this class; it is raised for every
        /// ReceiveWorldNotificationMsg that arrives, and it carries the notification type, content
        /// and time but no error code.
        /// </summary>
        public System.Action<PlayerController, WorldNotificationType, string, System.DateTime> OnReceiveWorldNotification { get; set; }
        /// <summary>
        /// Passes the error code, the reason and the target id echoed by the reply.
        /// </summary>
        public System.Action<PlayerController, int, ComplainReason, int> OnComplain { get; set; }
        public System.Action<PlayerController, int> OnGetRecommendPlayerInfos { get; set; }
        public System.Action<PlayerController, int> OnModifySettings { get; set; }
        public System.Action<PlayerController, int> OnModifyEnabledGeoLocation { get; set; }

        /// <summary>
        /// Loads the saved server name before any handler can overwrite it.
        /// </summary>
        public void Start()
        {
            // ServerName is filled from PlayerPrefs here, so until Start runs it stays null.
            LoadServerName();
            var clientManager = Singleton<NetClientServiceManager>.Instance;
            // Start registers fifteen message types and Stop unregisters the same fifteen; a new
            // reply type has to be added to both lists.
            clientManager.RegisterHandler<EnterGameRspMsg>(HandleEnterGameRspMsg);
            clientManager.RegisterHandler<LeaveGameRspMsg>(HandleLeaveGameRspMsg);
            clientManager.RegisterHandler<CreateRoleRspMsg>(HandleCreateRoleRspMsg);
            clientManager.RegisterHandler<ModifyHeadIconRspMsg>(HandleModifyHeadIconRspMsg);
            clientManager.RegisterHandler<ModifyNickNameRspMsg>(HandleModifyNickNameRspMsg);
            // The mission reply type is TakeMissionRspMsg, and its handler raises
            // OnTakeMissionAward.
            clientManager.RegisterHandler<TakeMissionRspMsg>(HandleTakeMissionRspMsg);
            clientManager.RegisterHandler<ModifySexRspMsg>(HandleModifySexRspMsg);
            clientManager.RegisterHandler<ModifyAgeRspMsg>(HandleModifyAgeRspMsg);
            clientManager.RegisterHandler<ModifySignatureRspMsg>(HandleModifySignatureRspMsg);
            clientManager.RegisterHandler<GetPlayerInfoRspMsg>(HandleGetPlayerInfoRspMsg);
            clientManager.RegisterHandler<ReceiveWorldNotificationMsg>(HandleReceiveWorldNotificationMsg);
            clientManager.RegisterHandler<ComplainRspMsg>(HandleComplainRspMsg);
            clientManager.RegisterHandler<GetRecommendPlayerInfosRspMsg>(HandleGetRecommendPlayerInfosRspMsg);
            clientManager.RegisterHandler<ModifySettingsRspMsg>(HandleModifySettingsRspMsg);
            clientManager.RegisterHandler<ModifyEnabledGeoLocationRspMsg>(HandleModifyEnabledGeoLocationRspMsg);
        }

        /// <summary>
        /// Must unregister every message type registered in Start, or replies keep calling into
        /// this controller.
        /// </summary>
        public void Stop()
        {
            var clientManager = Singleton<NetClientServiceManager>.Instance;
            clientManager.UnregisterHandler<EnterGameRspMsg>();
            clientManager.UnregisterHandler<LeaveGameRspMsg>();
            clientManager.UnregisterHandler<CreateRoleRspMsg>();
            clientManager.UnregisterHandler<ModifyHeadIconRspMsg>();
            clientManager.UnregisterHandler<ModifyNickNameRspMsg>();
            clientManager.UnregisterHandler<TakeMissionRspMsg>();
            clientManager.UnregisterHandler<ModifySexRspMsg>();
            clientManager.UnregisterHandler<ModifyAgeRspMsg>();
            clientManager.UnregisterHandler<ModifySignatureRspMsg>();
            clientManager.UnregisterHandler<GetPlayerInfoRspMsg>();
            clientManager.UnregisterHandler<ReceiveWorldNotificationMsg>();
            clientManager.UnregisterHandler<ComplainRspMsg>();
            clientManager.UnregisterHandler<GetRecommendPlayerInfosRspMsg>();
            clientManager.UnregisterHandler<ModifySettingsRspMsg>();
            clientManager.UnregisterHandler<ModifyEnabledGeoLocationRspMsg>();
        }

        /// <summary>
        /// ServerName is set only after the send succeeds; it is saved to PlayerPrefs only when the
        /// reply is OK.
        /// </summary>
        public int EnterGame(string serverName)
        {
            EnterGameReqMsg message = new EnterGameReqMsg
            {
                ServerName = serverName
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }

            // Worked case: the saved name is "A" and EnterGame("B") sends successfully, so
            // ServerName becomes "B" at once. If the reply then fails, ServerName stays "B" in
            // memory while PlayerPrefs still holds "A", and the next launch loads "A".
            ServerName = serverName;
            return ErrorCodes.OK;
        }

        /// <summary>
        /// On an OK reply the handler clears ServerName in memory and drops all players from
        /// PlayerManager.
        /// </summary>
        public int LeaveGame()
        {
            LeaveGameReqMsg message = new LeaveGameReqMsg();
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        /// <summary>
        /// On an OK reply the handler adds the returned player to PlayerManager.
        /// </summary>
        public int CreateRole(string nickName)
        {
            CreateRoleReqMsg message = new CreateRoleReqMsg
            {
                NickName = nickName
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        public int ModifyHeadIcon(string headIcon)
        {
            ModifyHeadIconReqMsg message = new ModifyHeadIconReqMsg
            {
                HeadIcon = headIcon
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        public int ModifyNickName(string nickName)
        {
            ModifyNickNameReqMsg message = new ModifyNickNameReqMsg
            {
                NickName = nickName
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        public int ModifySex(Sex sex)
        {
            ModifySexReqMsg message = new ModifySexReqMsg
            {
                Sex = sex
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        /// <summary>
        /// The age is not checked here; any int, zero or negative included, is sent as given.
        /// </summary>
        public int ModifyAge(int age)
        {
            ModifyAgeReqMsg message = new ModifyAgeReqMsg
            {
                Age = age
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        public int ModifySignature(string signature)
        {
            ModifySignatureReqMsg message = new ModifySignatureReqMsg
            {
                Signature = signature
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        /// <summary>
        /// The mission name goes out in the request's Name field, and the reply's Name is what
        /// reaches OnTakeMissionAward.
        /// </summary>
        public int TakeMissionAward(string missionName)
        {
            TakeMissionReqMsg message = new TakeMissionReqMsg
            {
                Name = missionName,
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        /// <summary>
        /// Asking for our own id is answered locally from a copy of MyPlayer, without a server
        /// round trip.
        /// </summary>
        public int GetPlayerInfo(int userId)
        {
            // Ids of zero or less always go to the server, even if MyUserId is also zero or less.
            if(userId > 0 && userId == PlayerManager.MyUserId)
            {
                // 来消息的这层会自动释放所有take掉的消息，故所有消息不能直接拿来用
                Singleton<MessageLooper>.Instance.Post(() =>
                {
                    // A fresh copy is handed out so listeners cannot change or hold on to MyPlayer
                    // itself.
                    PlayerInfo playerInfo = new PlayerInfo();
                    // Copies whatever MyPlayer holds at the moment the posted action runs, not at
                    // the moment GetPlayerInfo was called.
                    playerInfo.CopyFrom(PlayerManager.Instance.MyPlayer);
                    // Because the action was posted, this runs after GetPlayerInfo has already
                    // returned OK, so a listener attached right after the call still receives the
                    // result, as it would for a server reply.
                    OnGetPlayerInfo?.Invoke(this, ErrorCodes.OK, playerInfo);
                });
            }
            else
            {
                // Taken for any other id, and also for our own id whenever that id is zero or
                // less.
                GetPlayerInfoReqMsg message = new GetPlayerInfoReqMsg
                {
                    UserId = userId
                };
                if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
                {
                    return ErrorCodes.NetworkError;
                }
            }

            // OK is returned both when the answer was posted locally and when the request was
            // sent.
            return ErrorCodes.OK;
        }

        /// <summary>
        /// The remark is sent as given; the reply echoes the reason and target id but not the
        /// remark.
        /// </summary>
        public int Complain(int targetId, ComplainReason reason, string remark)
        {
            ComplainReqMsg message = new ComplainReqMsg()
            {
                TargetId = targetId,
                Reason = reason,
                Remark = remark,
            };
            if(!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        public int GetRecommendPlayers()
        {
            GetRecommendPlayerInfosReqMsg message = new GetRecommendPlayerInfosReqMsg();
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        /// <summary>
        /// The settings string is sent as it is; this class neither parses it nor stores it.
        /// </summary>
        public int ModifySettings(string settings)
        {
            ModifySettingsReqMsg message = new ModifySettingsReqMsg()
            {
                Settings = settings,
            };
            if (!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }
            return ErrorCodes.OK;
        }

        public int ModifyEnabledGeoLocation(bool enabledGeoLocation)
        {
            ModifyEnabledGeoLocationReqMsg message = new ModifyEnabledGeoLocationReqMsg()
            {
                EnabledGeoLocation = enabledGeoLocation,
            };
            if(!Singleton<NetClientServiceManager>.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }

            return ErrorCodes.OK;
        }

        /// <summary>
        /// PlayerPrefs key; changing it loses the server name saved by earlier runs.
        /// </summary>
        private const string KeyServerName = "ServerName";

        /// <summary>
        /// Writes the current in-memory ServerName. It is private and only HandleEnterGameRspMsg
        /// calls it, so only an OK enter-game reply changes the saved name.
        /// </summary>
        private void SaveServerName()
        {
            PlayerPrefs.SetString(KeyServerName, ServerName);
        }

        private void LoadServerName()
        {
            // Falls back to an empty string when nothing has been saved yet.
            ServerName = PlayerPrefs.GetString(KeyServerName, string.Empty);
        }

        #region NetMessage Handlers

        /// <summary>
        /// On success the player, if the reply carries one, is added as our own, and the server
        /// name is saved for next launch.
        /// </summary>
        private void HandleEnterGameRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<EnterGameRspMsg>();
            if (message.ErrorCode == ErrorCodes.OK)
            {
                // A successful reply may carry no player, so the add is skipped rather than
                // passing null.
                if (message.Player != null)
                {
                    PlayerManager.Instance.AddPlayer(message.Player, true);
                }
                SaveServerName();
            }
            // Raised for success and failure alike, after PlayerManager and the saved server name
            // have been updated in the OK case.
            OnEnterGame?.Invoke(this, message.ErrorCode);
        }

        /// <summary>
        /// On success the remembered server is cleared in memory and all players are dropped; the
        /// saved pref is left as it was.
        /// </summary>
        private void HandleLeaveGameRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<LeaveGameRspMsg>();
            if (message.ErrorCode == ErrorCodes.OK)
            {
                // Worked case: after leaving, ServerName is "" for the rest of the run, but
                // LoadServerName at the next Start still returns the last name saved by a
                // successful enter.
                ServerName = string.Empty;
                PlayerManager.Instance.ClearPlayers();
            }
            OnLeaveGame?.Invoke(this, message.ErrorCode);
        }

        /// <summary>
        /// Unlike enter-game, no null check here: a successful create is expected to carry the
        /// player.
        /// </summary>
        private void HandleCreateRoleRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<CreateRoleRspMsg>();
            if (message.ErrorCode == ErrorCodes.OK)
            {
                // The player is passed on exactly as the reply carries it, with no null check.
                PlayerManager.Instance.AddPlayer(message.Player, true);
            }
            OnCreateRole?.Invoke(this, message.ErrorCode);
        }

        private void HandleModifyHeadIconRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<ModifyHeadIconRspMsg>();
            // The modify handlers below only forward the error code; none of them changes MyPlayer
            // or any other local state, so listeners must update or refetch the data themselves.
            OnModifyHeadIcon?.Invoke(this, message.ErrorCode);
        }

        private void HandleModifyNickNameRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<ModifyNickNameRspMsg>();
            OnModifyNickName?.Invoke(this, message.ErrorCode);
        }

        private void HandleTakeMissionRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<TakeMissionRspMsg>();
            OnTakeMissionAward?.Invoke(this, message.ErrorCode, message.Name);
        }

        private void HandleModifySexRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<ModifySexRspMsg>();
            OnModifySex?.Invoke(this, message.ErrorCode);
        }
        private void HandleModifyAgeRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<ModifyAgeRspMsg>();
            OnModifyAge?.Invoke(this, message.ErrorCode);
        }

        private void HandleModifySignatureRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<ModifySignatureRspMsg>();
            OnModifySignature?.Invoke(this, message.ErrorCode);
        }

        private void HandleGetPlayerInfoRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<GetPlayerInfoRspMsg>();
            // Unlike the local path in GetPlayerInfo, the reply's PlayerInfo is handed over
            // directly, not copied.
            OnGetPlayerInfo?.Invoke(this, message.ErrorCode, message.PlayerInfo);
        }

        private void HandleReceiveWorldNotificationMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<ReceiveWorldNotificationMsg>();
            // AddTime is the time carried by the message, passed on unchanged.
            OnReceiveWorldNotification?.Invoke(this, message.Type, message.Content, message.AddTime);
        }

        private void HandleComplainRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<ComplainRspMsg>();
            // Reason and TargetId come from the reply, so a listener can tell which complaint was
            // answered even when several are in flight.
            OnComplain?.Invoke(this, message.ErrorCode, message.Reason, message.TargetId);
        }

        /// <summary>
        /// The list is replaced only on success, so a failed reply keeps the last recommendation.
        /// </summary>
        private void HandleGetRecommendPlayerInfosRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<GetRecommendPlayerInfosRspMsg>();
            if (message.ErrorCode == ErrorCodes.OK)
            {
                RecommendPlayerInfos.Clear();
                // Clear then AddRange keeps the same list instance, so callers holding
                // RecommendPlayerInfos see the new content.
                RecommendPlayerInfos.AddRange(message.PlayerInfos);
            }
            // Raised even on failure, so listeners should read RecommendPlayerInfos only when the
            // code is OK; otherwise it still holds the previous result, or stays empty if no
            // request has yet succeeded.
            OnGetRecommendPlayerInfos?.Invoke(this, message.ErrorCode);
        }

        private void HandleModifySettingsRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<ModifySettingsRspMsg>();
            // Only the error code is forwarded; the settings that were sent are not stored here,
            // so the caller has to keep its own copy.
            OnModifySettings?.Invoke(this, message.ErrorCode);
        }

        private void HandleModifyEnabledGeoLocationRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<ModifyEnabledGeoLocationRspMsg>();
            // As with settings, the enabled flag is not stored here; listeners get only the error
            // code.
            OnModifyEnabledGeoLocation?.Invoke(this, message.ErrorCode);
        }

        #endregion
    }
}
