#pragma warning disable 114, 108
using MessagePack;
using System.Collections.Generic;

namespace AppCore.Resolvers
{
    /// <summary>
    /// Static holder with no fields; Execute is its only member, so there is nothing to construct
    /// or reset between calls.
    /// </summary>
    public static class RegisterFormatters
    {
        /// <summary>
        /// Walks the list top to bottom, one GetFormatter&lt;T&gt; call per line, and returns
        /// nothing. The method touches only the types written here, so a serializable type or
        /// container shape that is added elsewhere gets no lookup from Execute until a matching
        /// line is added.
        /// </summary>
        public static void Execute()
        {
            // Resolve inner types.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.PropsSkillStatus>>();
            // A List<T> is a different closed type from T, so its formatter is a separate
            // GetFormatter instantiation. For example, List<FightMatchMember> is requested here
            // and FightMatchMember itself further down; requesting one does not request the other.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.FightMatchMember>>();
            // Group and team lists follow the member list; their element types, FightMatchGroup
            // and FightMatchTeam, are requested among the object types below.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.FightMatchGroup>>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.FightMatchTeam>>();
            // List<FightContext> is its own closed type, distinct from the single FightContext
            // requested later and from the Dictionary<int, FightContext> that
            // IFightController.Contexts exposes.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.FightContext>>();
            // LineCell[,] is a rank-2 array type, which C# treats as distinct from both LineCell
            // and LineCell[], so it gets its own formatter request alongside the single LineCell
            // requested later.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.LineCell[,]>();
            // This is the same closed type as IFightController.LineGrids, keyed by int. Changing
            // the key or value type of that property would make it a different instantiation from
            // the one written here.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.SortedList<int, global::Models.LineGrid>>();
            // LinePoint is the point type taken by IFightController.ConnectLineCell; the list form
            // is requested here and the single LinePoint among the object types.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.LinePoint>>();
            // ReplayRecord appears here as a list and again by itself below, next to the record
            // types ConnectCellRecord, FireSkillRecord, ZhaDanSkillRecord and ChongLieSkillRecord.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.ReplayRecord>>();
            // A one-dimensional array and a List<T> of the same element are different closed
            // types, so RoomMember[] here is not covered by any list formatter. A field changed
            // between array and list would need the other shape listed.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.RoomMember[]>();
            // RoomTeam[] follows the same rule as RoomMember[]: the array shape is requested here,
            // and the single RoomTeam is requested further down.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.RoomTeam[]>();
            // The four settle-info lists, for the Fun, Competition, Room and FastSpeed modes, are
            // requested together; each element type is requested later, directly before its
            // matching Notify...SettleMsg.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.Msgs.FunModeSettleInfo>>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.Msgs.CompetitionModeSettleInfo>>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.Msgs.RoomModeSettleInfo>>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.Msgs.FastSpeedModeSettleInfo>>();
            // Friend and FriendSearchResult are each requested twice: once as a List<T> here and
            // once as the element type among the object types.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.Friend>>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.FriendSearchResult>>();
            // Block follows the same list-then-element pattern; its element entry is further down
            // among the object types.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.Block>>();
            // ScoreRank and DivisionRank lists go together; their element entries come later at
            // separate places in the object group.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.ScoreRank>>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.DivisionRank>>();
            // List<PlayerInfo> closes the collection group; the PlayerInfo element itself is
            // requested near the top of the object group.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::System.Collections.Generic.List<global::Models.PlayerInfo>>();

            // Resolve enums.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Sex>();
            // Each enum is a distinct type argument, so each one gets its own formatter request;
            // nothing in this group depends on any other line here.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.ChatType>();
            // Unlike the other enums in this group, ClientOperatingSystem lives under BaseTypes
            // rather than Models. The global:: prefix resolves every name from the root namespace
            // regardless of where this file sits.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::BaseTypes.ClientOperatingSystem>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.DropType>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.FriendState>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.FriendRelation>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.FriendRelationState>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.MailState>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.MissionState>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.PlayerType>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.ReplayRecordType>();
            // GameMode and PropsModeOption sit in the same enum group as the room and friend state
            // enums; their position in the list has no bearing on the result.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.GameMode>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.RoomMemberState>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.PropsModeOption>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.WorldNotificationType>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.ComplainReason>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.ScoreRankType>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.DivisionRankType>();
            // global:: is required for this name in particular: inside namespace
            // AppCore.Resolvers, a bare Common.Command would bind to the existing AppCore.Common
            // namespace, which holds IResourceLoader, rather than to the root Common namespace.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Common.Command>();

            // Vec2 and Vec3 are requested through the global::UnityEngine namespace path, just
            // like any other object type; they begin the object-type group.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::UnityEngine.Vec2>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::UnityEngine.Vec3>();
            // The chat model types ChatContact and ChatMessage are requested as single types; the
            // ChatType enum they relate to by name is requested in the enum group above.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.ChatContact>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.ChatMessage>();
            // This is the PlayerInfo element type, which is separate from the List<PlayerInfo>
            // formatter requested at the end of the collection group.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.PlayerInfo>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Block>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.DivisionRank>();
            // DropResult is the element type of IFightController.Awards, which is a
            // List<DropResult>.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.DropResult>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.PropsSkillStatus>();
            // FightContext is also the value type of IFightController.Contexts and the type of
            // MyContext; its list form was requested in the collection group.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.FightContext>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.FightMatchMember>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.FightMatchGroup>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.FightMatchTeam>();
            // FightMatchRound is requested as a single type only, after the match member, group
            // and team element types.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.FightMatchRound>();
            // FightResult is the type returned by IFightController.Result.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.FightResult>();
            // LineCell and LineGrid are requested here as single types, which complements the
            // LineCell[,] and SortedList<int, LineGrid> shapes requested in the collection group.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.LineCell>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.LineGrid>();
            // FightSyncData sits among the fight model types and is requested by itself, with no
            // list or array shape listed.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.FightSyncData>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Friend>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.FriendSearchResult>();
            // Hero, LinePoint, Mail, Material, Mission and Player are each requested once as a
            // single type; LinePoint also has a list form requested above.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Hero>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.LinePoint>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Mail>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Material>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Mission>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Player>();
            // FireSkillRecord and ConnectCellRecord begin the record group; the next two lines
            // request the skill-specific record types by the names they stand under.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.FireSkillRecord>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.ConnectCellRecord>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.ZhaDanSkillRecord>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.ChongLieSkillRecord>();
            // ReplayRecord and FightRecord close the record group; ReplayRecord also has a list
            // form requested in the collection group.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.ReplayRecord>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.FightRecord>();
            // RoomMember and RoomTeam are the single element types; their array forms were
            // requested in the collection group, and Room, RoomOption and the invite-info types
            // follow.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.RoomMember>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.RoomTeam>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.RoomOption>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Room>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.RoomInviteInfo>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.RoomRejectInviteInfo>();
            // ScoreRank is requested here as a single type; DivisionRank appears earlier in this
            // group at its own line.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.ScoreRank>();
            // The three sync test message types sit in Models, not Models.Msgs, and are requested
            // just like the other object types.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.IntKeySyncDictionaryTestMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.StrKeySyncDictionaryTestMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.SyncListTestMsg>();
            // The Models.Msgs section starts here. Most operations come as a Req and Rsp pair of
            // types, and some add a Notify type, each of which needs its own call.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.PingReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.PingRspMsg>();
            // Registration and login are listed as two Req/Rsp pairs, in the order Regist then
            // Login.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RegistReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RegistRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.LoginReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.LoginRspMsg>();
            // Mobile binding, rebinding, password change and real-name authentication are four
            // consecutive Req/Rsp pairs.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.BindMobileReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.BindMobileRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RebindMobileReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RebindMobileRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifyPasswordReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifyPasswordRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.AuthenticateRealNameReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.AuthenticateRealNameRspMsg>();
            // Quitting a fight has a Req/Rsp pair plus NotifyQuitFightMsg. The enter, leave,
            // ready, restore and state-change messages that follow are single types with no Rsp
            // partner listed.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.QuitFightReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.QuitFightRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyQuitFightMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyEnterFightMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyLeaveFightMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ReportReadyMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RestoreSyncDataMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyStateChangedMsg>();
            // ConnectLineCell is a Req, Rsp and Notify triple; the next group, FireSkill, uses the
            // same three-part shape.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ConnectLineCellReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ConnectLineCellRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyConnectLineCellMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.FireSkillReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.FireSkillRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyFireSkillMsg>();
            // PointLineCell is declared in Models.Msgs rather than Models, so it is listed in the
            // message section even though its name does not end in Msg.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.PointLineCell>();
            // NotifyFireChongLieSkillMsg is a notify with no Req or Rsp of its own; the stalemate
            // messages that follow pair a Req with a Notify and list no Rsp.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyFireChongLieSkillMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ReportStalemateReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyStalemateMsg>();
            // From here the four settle modes each list their SettleInfo element and then the
            // Notify...SettleMsg, in the same Fun, Competition, Room, FastSpeed order as their
            // lists in the collection group.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.FunModeSettleInfo>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyFunModeSettleMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.CompetitionModeSettleInfo>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyCompetitionModeSettleMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RoomModeSettleInfo>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyRoomModeSettleMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.FastSpeedModeSettleInfo>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyFastSpeedModeSettleMsg>();
            // Entering the game, leaving it and updating the token are three Req/Rsp pairs.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.EnterGameReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.EnterGameRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.LeaveGameReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.LeaveGameRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.UpdateTokenReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.UpdateTokenRspMsg>();
            // Role creation and the nickname, sex, age and signature changes are five Req/Rsp
            // pairs, which makes ten lines. ModifySex relates by name to the Sex enum in the enum
            // group.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.CreateRoleReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.CreateRoleRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifyNickNameReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifyNickNameRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifySexReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifySexRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifyAgeReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifyAgeRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifySignatureReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifySignatureRspMsg>();
            // Starting a fight is a Req, Rsp and Notify triple, while returning to a fight is only
            // a Req/Rsp pair.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.StartFightReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.StartFightRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyStartFightMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ReturnFightReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ReturnFightRspMsg>();
            // GMNotifyMsg is a single notify type with no paired request.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.GMNotifyMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifyHeadIconReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifyHeadIconRspMsg>();
            // Matchmaking covers three Req/Rsp pairs (start, quick start and stop), followed by
            // four Notify types for start, stop, round change and success.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.StartFightMatchReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.StartFightMatchRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.StartFightQuickMatchReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.StartFightQuickMatchRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.StopFightMatchReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.StopFightMatchRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyStartFightMatchMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyStopFightMatchMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyFightMatchRoundChangedMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyFightMatchSuccessMsg>();
            // The mission-taking and player-info lookups are each listed as a Req/Rsp pair.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.TakeMissionReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.TakeMissionRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.GetPlayerInfoReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.GetPlayerInfoRspMsg>();
            // The chat send types are listed by target (player, room and world), then
            // ReceiveChatMessageMsg and SendChatFailMsg; none of these is written as a Req/Rsp
            // pair.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.SendChatToPlayerMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.SendChatToRoomMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.SendChatToWorldMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ReceiveChatMessageMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.SendChatFailMsg>();
            // Mail removal, reading and attachment taking are three Req/Rsp pairs;
            // NotifyRechargeCompletedMsg follows on its own.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RemoveMailReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RemoveMailRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ReadMailReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ReadMailRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.TakeMailAttachmentsReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.TakeMailAttachmentsRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyRechargeCompletedMsg>();
            // AddRoom is a Req/Rsp pair; RebuildRoom, which follows it, also adds a Notify.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.AddRoomReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.AddRoomRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RebuildRoomReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RebuildRoomRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyRebuildRoomMsg>();
            // Join, leave, ready, not-ready and move-to-member are listed as Req, Rsp and Notify
            // triples. Kickout, between leave and ready, lists only a Req/Rsp pair.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.JoinRoomReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.JoinRoomRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyJoinRoomMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.LeaveRoomReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.LeaveRoomRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyLeaveRoomMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.KickoutRoomMemberReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.KickoutRoomMemberRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.MakeRoomMemberReadyReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.MakeRoomMemberReadyRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyMakeRoomMemberReadyMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.MakeRoomMemberNotReadyReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.MakeRoomMemberNotReadyRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyMakeRoomMemberNotReadyMsg>();
            // Invite and reject-invite each list a Req/Rsp pair followed by a Notify whose name
            // ends in ByRoom. RestoreRoom and StartRoomFight, which come between them, list only
            // Req/Rsp pairs.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.InviteRoomReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.InviteRoomRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyInvitedByRoomMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.MoveToRoomMemberReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.MoveToRoomMemberRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyMoveToRoomMemberMsg>();
            // NotifyRoomMemberInfoChangedMsg is a standalone notify placed between the
            // move-to-member triple and the restore pair.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyRoomMemberInfoChangedMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RestoreRoomReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RestoreRoomRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.StartRoomFightReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.StartRoomFightRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RejectInviteRoomReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RejectInviteRoomRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyRejectedInviteByRoomMsg>();
            // Settings and geo-location changes are two Req/Rsp pairs; buying goods by coin and by
            // diamond, which follow, are two more.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifySettingsReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifySettingsRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifyEnabledGeoLocationReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifyEnabledGeoLocationRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.BuyGoodsByCoinReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.BuyGoodsByCoinRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.BuyGoodsByDiamondReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.BuyGoodsByDiamondRspMsg>();
            // NotifyInitFriendsMsg starts the friend group. After it, adding, removing, accepting
            // and rejecting a friend each list Req, Rsp and a Notify whose name ends in By.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyInitFriendsMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.AddFriendReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.AddFriendRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyFriendAddedByMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RemoveFriendReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RemoveFriendRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyFriendRemovedByMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.AcceptAddFriendReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.AcceptAddFriendRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyAddFriendAcceptedByMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RejectAddFriendReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RejectAddFriendRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyAddFriendRejectedByMsg>();
            // Remark change, search and track are plain Req/Rsp pairs with no Notify.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifyFriendRemarkReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ModifyFriendRemarkRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.SearchFriendsReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.SearchFriendsRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.TrackFriendReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.TrackFriendRspMsg>();
            // The four friend-relation operations (make, accept, reject and remove) repeat the
            // Req, Rsp and Notify...By triple shape, so twelve lines run through
            // NotifyRemovedFriendRelationByMsg.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.MakeFriendRelationReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.MakeFriendRelationRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyMakeFriendRelationByMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.AcceptFriendRelationReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.AcceptFriendRelationRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyAcceptedFriendRelationByMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RejectFriendRelationReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RejectFriendRelationRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyRejectedFriendRelationByMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RemoveFriendRelationReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RemoveFriendRelationRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyRemovedFriendRelationByMsg>();
            // Two standalone notifies close the friend group, one for info changes and one for
            // intimacy changes.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyFriendInfoChangedMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyFriendIntimacyChangedMsg>();
            // Replay data is a Req/Rsp pair, and ReceiveWorldNotificationMsg is a single type; the
            // WorldNotificationType enum is requested in the enum group.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.GetFightReplayDataReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.GetFightReplayDataRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ReceiveWorldNotificationMsg>();
            // The block group starts with NotifyInitBlocksMsg, then lists add and remove Req/Rsp
            // pairs, and ends with NotifyBlockInfoChangedMsg.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyInitBlocksMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.AddBlockReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.AddBlockRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RemoveBlockReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RemoveBlockRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.NotifyBlockInfoChangedMsg>();
            // Complaints, score ranks, division ranks and recommended player infos are four
            // Req/Rsp pairs. ComplainReason, ScoreRankType and DivisionRankType are requested in
            // the enum group.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ComplainReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ComplainRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.GetScoreRanksReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.GetScoreRanksRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.GetDivisionRanksReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.GetDivisionRanksRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.GetRecommendPlayerInfosReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.GetRecommendPlayerInfosRspMsg>();
            // The SMS lines interleave direct and relay variants: SendSmsAuthCode Req, the relay
            // Req, SendSmsAuthCode Rsp and then the relay Rsp, four types in all.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.SendSmsAuthCodeReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RelaySendSmsAuthCodeReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.SendSmsAuthCodeRspMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.RelaySendSmsAuthCodeRspMsg>();
            // The platform command pair comes directly before the client-sync group.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.PlatformExecuteCommandReqMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.PlatformExecuteCommandRspMsg>();
            // ClientSyncUpdateMsg is followed by Add/Remove pairs for int-keyed, long-keyed and
            // string-keyed dictionaries and for lists, nine types in all.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ClientSyncUpdateMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ClientSyncIntKeyDictionaryAddMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ClientSyncIntKeyDictionaryRemoveMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ClientSyncLongKeyDictionaryAddMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ClientSyncLongKeyDictionaryRemoveMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ClientSyncStrKeyDictionaryAddMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ClientSyncStrKeyDictionaryRemoveMsg>();
            // The list Add/Remove pair is the last request, so Execute returns once
            // ClientSyncListRemoveMsg has been looked up.
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ClientSyncListAddMsg>();
            global::AppCore.Resolvers.GeneratedResolver.Instance.GetFormatter<global::Models.Msgs.ClientSyncListRemoveMsg>();
        }
    }
}
