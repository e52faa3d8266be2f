/*
 * Maps a runtime Type to a new MessagePack formatter object for that exact Type, or to null when
 * the Type is not listed. A static dictionary is built once, in the static constructor, and turns
 * each supported Type into an int from 0 to 277. GetFormatter then switches on that int to
 * construct the matching formatter. Library formatters from MessagePack.Formatters cover the List,
 * array, two-dimensional array and SortedList shapes, and formatters from AppCore.Formatters cover
 * the single model and message types. The dictionary and the switch are two halves of one mapping:
 * every int in one must match a case in the other, so they must always be changed together.
 */
namespace AppCore.Resolvers
{
    using System;
    using MessagePack;

    /// <summary>
    /// Holds no instance state. The only data is the static lookup table, so all callers share one
    /// table, and GetFormatter calls differ only by the Type passed in. The class is internal, so
    /// only code in the same assembly can reach it. Because the result is typed as object, a caller
    /// has to cast it to the formatter interface for the Type it asked about before using it.
    /// </summary>
    internal static class GeneratedResolverGetFormatterHelper
    {
        /// <summary>
        /// Keys are exact closed types, including constructed generics such as
        /// List&lt;Models.Friend&gt; and array types such as Models.RoomMember[]. Values are the
        /// case labels of the switch in GetFormatter. Lookup uses Type equality, so a derived
        /// class, an interface, or a List of a different element type finds no entry. readonly only
        /// stops the field from being reassigned. Nothing in this class adds or removes entries
        /// after the static constructor, which is why concurrent readers can share the dictionary
        /// without locking.
        /// </summary>
        static readonly global::System.Collections.Generic.Dictionary<Type, int> lookup;

        /// <summary>
        /// Runs once, before the first use of lookup, so GetFormatter never sees a null or
        /// half-filled table; the runtime makes that one-time initialization safe across threads.
        /// If filling the dictionary throws, the class is left unusable. Every later call to
        /// GetFormatter then raises TypeInitializationException instead of trying to build the
        /// table again.
        /// </summary>
        static GeneratedResolverGetFormatterHelper()
        {
            // The collection initializer calls Add for each pair, so listing the same Type twice
            // throws ArgumentException inside the static constructor rather than overwriting the
            // first entry. The capacity of 278 equals the entry count, with values 0 through 277
            // in order, so the table is sized once and never has to grow. The first 21 entries are
            // collection shapes. Their element types, and the value type for the SortedList, also
            // have single-type entries further down.
            lookup = new global::System.Collections.Generic.Dictionary<System.Type, int>(278)
            {
                {typeof(global::System.Collections.Generic.List<global::Models.PropsSkillStatus>), 0},
                {typeof(global::System.Collections.Generic.List<global::Models.FightMatchMember>), 1},
                {typeof(global::System.Collections.Generic.List<global::Models.FightMatchGroup>), 2},
                {typeof(global::System.Collections.Generic.List<global::Models.FightMatchTeam>), 3},
                {typeof(global::System.Collections.Generic.List<global::Models.FightContext>), 4},
                {typeof(global::Models.LineCell[,]), 5},
                {typeof(global::System.Collections.Generic.SortedList<int, global::Models.LineGrid>), 6},
                {typeof(global::System.Collections.Generic.List<global::Models.LinePoint>), 7},
                {typeof(global::System.Collections.Generic.List<global::Models.ReplayRecord>), 8},
                {typeof(global::Models.RoomMember[]), 9},
                {typeof(global::Models.RoomTeam[]), 10},
                {typeof(global::System.Collections.Generic.List<global::Models.Msgs.FunModeSettleInfo>), 11},
                {typeof(global::System.Collections.Generic.List<global::Models.Msgs.CompetitionModeSettleInfo>), 12},
                {typeof(global::System.Collections.Generic.List<global::Models.Msgs.RoomModeSettleInfo>), 13},
                {typeof(global::System.Collections.Generic.List<global::Models.Msgs.FastSpeedModeSettleInfo>), 14},
                {typeof(global::System.Collections.Generic.List<global::Models.Friend>), 15},
                {typeof(global::System.Collections.Generic.List<global::Models.FriendSearchResult>), 16},
                {typeof(global::System.Collections.Generic.List<global::Models.Block>), 17},
                {typeof(global::System.Collections.Generic.List<global::Models.ScoreRank>), 18},
                {typeof(global::System.Collections.Generic.List<global::Models.DivisionRank>), 19},
                {typeof(global::System.Collections.Generic.List<global::Models.PlayerInfo>), 20},
                {typeof(global::Models.Sex), 21},
                {typeof(global::Models.ChatType), 22},
                {typeof(global::BaseTypes.ClientOperatingSystem), 23},
                {typeof(global::Models.DropType), 24},
                {typeof(global::Models.FriendState), 25},
                {typeof(global::Models.FriendRelation), 26},
                {typeof(global::Models.FriendRelationState), 27},
                {typeof(global::Models.MailState), 28},
                {typeof(global::Models.MissionState), 29},
                {typeof(global::Models.PlayerType), 30},
                {typeof(global::Models.ReplayRecordType), 31},
                {typeof(global::Models.GameMode), 32},
                {typeof(global::Models.RoomMemberState), 33},
                {typeof(global::Models.PropsModeOption), 34},
                {typeof(global::Models.WorldNotificationType), 35},
                {typeof(global::Models.ComplainReason), 36},
                {typeof(global::Models.ScoreRankType), 37},
                {typeof(global::Models.DivisionRankType), 38},
                {typeof(global::Common.Command), 39},
                {typeof(global::UnityEngine.Vec2), 40},
                {typeof(global::UnityEngine.Vec3), 41},
                {typeof(global::Models.ChatContact), 42},
                {typeof(global::Models.ChatMessage), 43},
                {typeof(global::Models.PlayerInfo), 44},
                {typeof(global::Models.Block), 45},
                {typeof(global::Models.DivisionRank), 46},
                {typeof(global::Models.DropResult), 47},
                {typeof(global::Models.PropsSkillStatus), 48},
                {typeof(global::Models.FightContext), 49},
                {typeof(global::Models.FightMatchMember), 50},
                {typeof(global::Models.FightMatchGroup), 51},
                {typeof(global::Models.FightMatchTeam), 52},
                {typeof(global::Models.FightMatchRound), 53},
                {typeof(global::Models.FightResult), 54},
                {typeof(global::Models.LineCell), 55},
                {typeof(global::Models.LineGrid), 56},
                {typeof(global::Models.FightSyncData), 57},
                {typeof(global::Models.Friend), 58},
                {typeof(global::Models.FriendSearchResult), 59},
                {typeof(global::Models.Hero), 60},
                {typeof(global::Models.LinePoint), 61},
                {typeof(global::Models.Mail), 62},
                {typeof(global::Models.Material), 63},
                {typeof(global::Models.Mission), 64},
                {typeof(global::Models.Player), 65},
                {typeof(global::Models.FireSkillRecord), 66},
                {typeof(global::Models.ConnectCellRecord), 67},
                {typeof(global::Models.ZhaDanSkillRecord), 68},
                {typeof(global::Models.ChongLieSkillRecord), 69},
                {typeof(global::Models.ReplayRecord), 70},
                {typeof(global::Models.FightRecord), 71},
                {typeof(global::Models.RoomMember), 72},
                {typeof(global::Models.RoomTeam), 73},
                {typeof(global::Models.RoomOption), 74},
                {typeof(global::Models.Room), 75},
                {typeof(global::Models.RoomInviteInfo), 76},
                {typeof(global::Models.RoomRejectInviteInfo), 77},
                {typeof(global::Models.ScoreRank), 78},
                {typeof(global::Models.IntKeySyncDictionaryTestMsg), 79},
                {typeof(global::Models.StrKeySyncDictionaryTestMsg), 80},
                {typeof(global::Models.SyncListTestMsg), 81},
                {typeof(global::Models.Msgs.PingReqMsg), 82},
                {typeof(global::Models.Msgs.PingRspMsg), 83},
                {typeof(global::Models.Msgs.RegistReqMsg), 84},
                {typeof(global::Models.Msgs.RegistRspMsg), 85},
                {typeof(global::Models.Msgs.LoginReqMsg), 86},
                {typeof(global::Models.Msgs.LoginRspMsg), 87},
                {typeof(global::Models.Msgs.BindMobileReqMsg), 88},
                {typeof(global::Models.Msgs.BindMobileRspMsg), 89},
                {typeof(global::Models.Msgs.RebindMobileReqMsg), 90},
                {typeof(global::Models.Msgs.RebindMobileRspMsg), 91},
                {typeof(global::Models.Msgs.ModifyPasswordReqMsg), 92},
                {typeof(global::Models.Msgs.ModifyPasswordRspMsg), 93},
                {typeof(global::Models.Msgs.AuthenticateRealNameReqMsg), 94},
                {typeof(global::Models.Msgs.AuthenticateRealNameRspMsg), 95},
                {typeof(global::Models.Msgs.QuitFightReqMsg), 96},
                {typeof(global::Models.Msgs.QuitFightRspMsg), 97},
                {typeof(global::Models.Msgs.NotifyQuitFightMsg), 98},
                {typeof(global::Models.Msgs.NotifyEnterFightMsg), 99},
                {typeof(global::Models.Msgs.NotifyLeaveFightMsg), 100},
                {typeof(global::Models.Msgs.ReportReadyMsg), 101},
                {typeof(global::Models.Msgs.RestoreSyncDataMsg), 102},
                {typeof(global::Models.Msgs.NotifyStateChangedMsg), 103},
                {typeof(global::Models.Msgs.ConnectLineCellReqMsg), 104},
                {typeof(global::Models.Msgs.ConnectLineCellRspMsg), 105},
                {typeof(global::Models.Msgs.NotifyConnectLineCellMsg), 106},
                {typeof(global::Models.Msgs.FireSkillReqMsg), 107},
                {typeof(global::Models.Msgs.FireSkillRspMsg), 108},
                {typeof(global::Models.Msgs.NotifyFireSkillMsg), 109},
                {typeof(global::Models.Msgs.PointLineCell), 110},
                {typeof(global::Models.Msgs.NotifyFireChongLieSkillMsg), 111},
                {typeof(global::Models.Msgs.ReportStalemateReqMsg), 112},
                {typeof(global::Models.Msgs.NotifyStalemateMsg), 113},
                {typeof(global::Models.Msgs.FunModeSettleInfo), 114},
                {typeof(global::Models.Msgs.NotifyFunModeSettleMsg), 115},
                {typeof(global::Models.Msgs.CompetitionModeSettleInfo), 116},
                {typeof(global::Models.Msgs.NotifyCompetitionModeSettleMsg), 117},
                {typeof(global::Models.Msgs.RoomModeSettleInfo), 118},
                {typeof(global::Models.Msgs.NotifyRoomModeSettleMsg), 119},
                {typeof(global::Models.Msgs.FastSpeedModeSettleInfo), 120},
                {typeof(global::Models.Msgs.NotifyFastSpeedModeSettleMsg), 121},
                {typeof(global::Models.Msgs.EnterGameReqMsg), 122},
                {typeof(global::Models.Msgs.EnterGameRspMsg), 123},
                {typeof(global::Models.Msgs.LeaveGameReqMsg), 124},
                {typeof(global::Models.Msgs.LeaveGameRspMsg), 125},
                {typeof(global::Models.Msgs.UpdateTokenReqMsg), 126},
                {typeof(global::Models.Msgs.UpdateTokenRspMsg), 127},
                {typeof(global::Models.Msgs.CreateRoleReqMsg), 128},
                {typeof(global::Models.Msgs.CreateRoleRspMsg), 129},
                {typeof(global::Models.Msgs.ModifyNickNameReqMsg), 130},
                {typeof(global::Models.Msgs.ModifyNickNameRspMsg), 131},
                {typeof(global::Models.Msgs.ModifySexReqMsg), 132},
                {typeof(global::Models.Msgs.ModifySexRspMsg), 133},
                {typeof(global::Models.Msgs.ModifyAgeReqMsg), 134},
                {typeof(global::Models.Msgs.ModifyAgeRspMsg), 135},
                {typeof(global::Models.Msgs.ModifySignatureReqMsg), 136},
                {typeof(global::Models.Msgs.ModifySignatureRspMsg), 137},
                {typeof(global::Models.Msgs.StartFightReqMsg), 138},
                {typeof(global::Models.Msgs.StartFightRspMsg), 139},
                {typeof(global::Models.Msgs.NotifyStartFightMsg), 140},
                {typeof(global::Models.Msgs.ReturnFightReqMsg), 141},
                {typeof(global::Models.Msgs.ReturnFightRspMsg), 142},
                {typeof(global::Models.Msgs.GMNotifyMsg), 143},
                {typeof(global::Models.Msgs.ModifyHeadIconReqMsg), 144},
                {typeof(global::Models.Msgs.ModifyHeadIconRspMsg), 145},
                {typeof(global::Models.Msgs.StartFightMatchReqMsg), 146},
                {typeof(global::Models.Msgs.StartFightMatchRspMsg), 147},
                {typeof(global::Models.Msgs.StartFightQuickMatchReqMsg), 148},
                {typeof(global::Models.Msgs.StartFightQuickMatchRspMsg), 149},
                {typeof(global::Models.Msgs.StopFightMatchReqMsg), 150},
                {typeof(global::Models.Msgs.StopFightMatchRspMsg), 151},
                {typeof(global::Models.Msgs.NotifyStartFightMatchMsg), 152},
                {typeof(global::Models.Msgs.NotifyStopFightMatchMsg), 153},
                {typeof(global::Models.Msgs.NotifyFightMatchRoundChangedMsg), 154},
                {typeof(global::Models.Msgs.NotifyFightMatchSuccessMsg), 155},
                {typeof(global::Models.Msgs.TakeMissionReqMsg), 156},
                {typeof(global::Models.Msgs.TakeMissionRspMsg), 157},
                {typeof(global::Models.Msgs.GetPlayerInfoReqMsg), 158},
                {typeof(global::Models.Msgs.GetPlayerInfoRspMsg), 159},
                {typeof(global::Models.Msgs.SendChatToPlayerMsg), 160},
                {typeof(global::Models.Msgs.SendChatToRoomMsg), 161},
                {typeof(global::Models.Msgs.SendChatToWorldMsg), 162},
                {typeof(global::Models.Msgs.ReceiveChatMessageMsg), 163},
                {typeof(global::Models.Msgs.SendChatFailMsg), 164},
                {typeof(global::Models.Msgs.RemoveMailReqMsg), 165},
                {typeof(global::Models.Msgs.RemoveMailRspMsg), 166},
                {typeof(global::Models.Msgs.ReadMailReqMsg), 167},
                {typeof(global::Models.Msgs.ReadMailRspMsg), 168},
                {typeof(global::Models.Msgs.TakeMailAttachmentsReqMsg), 169},
                {typeof(global::Models.Msgs.TakeMailAttachmentsRspMsg), 170},
                {typeof(global::Models.Msgs.NotifyRechargeCompletedMsg), 171},
                {typeof(global::Models.Msgs.AddRoomReqMsg), 172},
                {typeof(global::Models.Msgs.AddRoomRspMsg), 173},
                {typeof(global::Models.Msgs.RebuildRoomReqMsg), 174},
                {typeof(global::Models.Msgs.RebuildRoomRspMsg), 175},
                {typeof(global::Models.Msgs.NotifyRebuildRoomMsg), 176},
                {typeof(global::Models.Msgs.JoinRoomReqMsg), 177},
                {typeof(global::Models.Msgs.JoinRoomRspMsg), 178},
                {typeof(global::Models.Msgs.NotifyJoinRoomMsg), 179},
                {typeof(global::Models.Msgs.LeaveRoomReqMsg), 180},
                {typeof(global::Models.Msgs.LeaveRoomRspMsg), 181},
                {typeof(global::Models.Msgs.NotifyLeaveRoomMsg), 182},
                {typeof(global::Models.Msgs.KickoutRoomMemberReqMsg), 183},
                {typeof(global::Models.Msgs.KickoutRoomMemberRspMsg), 184},
                {typeof(global::Models.Msgs.MakeRoomMemberReadyReqMsg), 185},
                {typeof(global::Models.Msgs.MakeRoomMemberReadyRspMsg), 186},
                {typeof(global::Models.Msgs.NotifyMakeRoomMemberReadyMsg), 187},
                {typeof(global::Models.Msgs.MakeRoomMemberNotReadyReqMsg), 188},
                {typeof(global::Models.Msgs.MakeRoomMemberNotReadyRspMsg), 189},
                {typeof(global::Models.Msgs.NotifyMakeRoomMemberNotReadyMsg), 190},
                {typeof(global::Models.Msgs.InviteRoomReqMsg), 191},
                {typeof(global::Models.Msgs.InviteRoomRspMsg), 192},
                {typeof(global::Models.Msgs.NotifyInvitedByRoomMsg), 193},
                {typeof(global::Models.Msgs.MoveToRoomMemberReqMsg), 194},
                {typeof(global::Models.Msgs.MoveToRoomMemberRspMsg), 195},
                {typeof(global::Models.Msgs.NotifyMoveToRoomMemberMsg), 196},
                {typeof(global::Models.Msgs.NotifyRoomMemberInfoChangedMsg), 197},
                {typeof(global::Models.Msgs.RestoreRoomReqMsg), 198},
                {typeof(global::Models.Msgs.RestoreRoomRspMsg), 199},
                {typeof(global::Models.Msgs.StartRoomFightReqMsg), 200},
                {typeof(global::Models.Msgs.StartRoomFightRspMsg), 201},
                {typeof(global::Models.Msgs.RejectInviteRoomReqMsg), 202},
                {typeof(global::Models.Msgs.RejectInviteRoomRspMsg), 203},
                {typeof(global::Models.Msgs.NotifyRejectedInviteByRoomMsg), 204},
                {typeof(global::Models.Msgs.ModifySettingsReqMsg), 205},
                {typeof(global::Models.Msgs.ModifySettingsRspMsg), 206},
                {typeof(global::Models.Msgs.ModifyEnabledGeoLocationReqMsg), 207},
                {typeof(global::Models.Msgs.ModifyEnabledGeoLocationRspMsg), 208},
                {typeof(global::Models.Msgs.BuyGoodsByCoinReqMsg), 209},
                {typeof(global::Models.Msgs.BuyGoodsByCoinRspMsg), 210},
                {typeof(global::Models.Msgs.BuyGoodsByDiamondReqMsg), 211},
                {typeof(global::Models.Msgs.BuyGoodsByDiamondRspMsg), 212},
                {typeof(global::Models.Msgs.NotifyInitFriendsMsg), 213},
                {typeof(global::Models.Msgs.AddFriendReqMsg), 214},
                {typeof(global::Models.Msgs.AddFriendRspMsg), 215},
                {typeof(global::Models.Msgs.NotifyFriendAddedByMsg), 216},
                {typeof(global::Models.Msgs.RemoveFriendReqMsg), 217},
                {typeof(global::Models.Msgs.RemoveFriendRspMsg), 218},
                {typeof(global::Models.Msgs.NotifyFriendRemovedByMsg), 219},
                {typeof(global::Models.Msgs.AcceptAddFriendReqMsg), 220},
                {typeof(global::Models.Msgs.AcceptAddFriendRspMsg), 221},
                {typeof(global::Models.Msgs.NotifyAddFriendAcceptedByMsg), 222},
                {typeof(global::Models.Msgs.RejectAddFriendReqMsg), 223},
                {typeof(global::Models.Msgs.RejectAddFriendRspMsg), 224},
                {typeof(global::Models.Msgs.NotifyAddFriendRejectedByMsg), 225},
                {typeof(global::Models.Msgs.ModifyFriendRemarkReqMsg), 226},
                {typeof(global::Models.Msgs.ModifyFriendRemarkRspMsg), 227},
                {typeof(global::Models.Msgs.SearchFriendsReqMsg), 228},
                {typeof(global::Models.Msgs.SearchFriendsRspMsg), 229},
                {typeof(global::Models.Msgs.TrackFriendReqMsg), 230},
                {typeof(global::Models.Msgs.TrackFriendRspMsg), 231},
                {typeof(global::Models.Msgs.MakeFriendRelationReqMsg), 232},
                {typeof(global::Models.Msgs.MakeFriendRelationRspMsg), 233},
                {typeof(global::Models.Msgs.NotifyMakeFriendRelationByMsg), 234},
                {typeof(global::Models.Msgs.AcceptFriendRelationReqMsg), 235},
                {typeof(global::Models.Msgs.AcceptFriendRelationRspMsg), 236},
                {typeof(global::Models.Msgs.NotifyAcceptedFriendRelationByMsg), 237},
                {typeof(global::Models.Msgs.RejectFriendRelationReqMsg), 238},
                {typeof(global::Models.Msgs.RejectFriendRelationRspMsg), 239},
                {typeof(global::Models.Msgs.NotifyRejectedFriendRelationByMsg), 240},
                {typeof(global::Models.Msgs.RemoveFriendRelationReqMsg), 241},
                {typeof(global::Models.Msgs.RemoveFriendRelationRspMsg), 242},
                {typeof(global::Models.Msgs.NotifyRemovedFriendRelationByMsg), 243},
                {typeof(global::Models.Msgs.NotifyFriendInfoChangedMsg), 244},
                {typeof(global::Models.Msgs.NotifyFriendIntimacyChangedMsg), 245},
                {typeof(global::Models.Msgs.GetFightReplayDataReqMsg), 246},
                {typeof(global::Models.Msgs.GetFightReplayDataRspMsg), 247},
                {typeof(global::Models.Msgs.ReceiveWorldNotificationMsg), 248},
                {typeof(global::Models.Msgs.NotifyInitBlocksMsg), 249},
                {typeof(global::Models.Msgs.AddBlockReqMsg), 250},
                {typeof(global::Models.Msgs.AddBlockRspMsg), 251},
                {typeof(global::Models.Msgs.RemoveBlockReqMsg), 252},
                {typeof(global::Models.Msgs.RemoveBlockRspMsg), 253},
                {typeof(global::Models.Msgs.NotifyBlockInfoChangedMsg), 254},
                {typeof(global::Models.Msgs.ComplainReqMsg), 255},
                {typeof(global::Models.Msgs.ComplainRspMsg), 256},
                {typeof(global::Models.Msgs.GetScoreRanksReqMsg), 257},
                {typeof(global::Models.Msgs.GetScoreRanksRspMsg), 258},
                {typeof(global::Models.Msgs.GetDivisionRanksReqMsg), 259},
                {typeof(global::Models.Msgs.GetDivisionRanksRspMsg), 260},
                {typeof(global::Models.Msgs.GetRecommendPlayerInfosReqMsg), 261},
                {typeof(global::Models.Msgs.GetRecommendPlayerInfosRspMsg), 262},
                {typeof(global::Models.Msgs.SendSmsAuthCodeReqMsg), 263},
                {typeof(global::Models.Msgs.RelaySendSmsAuthCodeReqMsg), 264},
                {typeof(global::Models.Msgs.SendSmsAuthCodeRspMsg), 265},
                {typeof(global::Models.Msgs.RelaySendSmsAuthCodeRspMsg), 266},
                {typeof(global::Models.Msgs.PlatformExecuteCommandReqMsg), 267},
                {typeof(global::Models.Msgs.PlatformExecuteCommandRspMsg), 268},
                {typeof(global::Models.Msgs.ClientSyncUpdateMsg), 269},
                {typeof(global::Models.Msgs.ClientSyncIntKeyDictionaryAddMsg), 270},
                {typeof(global::Models.Msgs.ClientSyncIntKeyDictionaryRemoveMsg), 271},
                {typeof(global::Models.Msgs.ClientSyncLongKeyDictionaryAddMsg), 272},
                {typeof(global::Models.Msgs.ClientSyncLongKeyDictionaryRemoveMsg), 273},
                {typeof(global::Models.Msgs.ClientSyncStrKeyDictionaryAddMsg), 274},
                {typeof(global::Models.Msgs.ClientSyncStrKeyDictionaryRemoveMsg), 275},
                {typeof(global::Models.Msgs.ClientSyncListAddMsg), 276},
                {typeof(global::Models.Msgs.ClientSyncListRemoveMsg), 277},
            };
        }

        /// <summary>
        /// Returns a new formatter for exactly t, or null when t has no entry. It works in two
        /// steps: a dictionary lookup from Type to int, then a switch from that int to a
        /// constructor call. Nothing is cached here, so two calls with the same Type return two
        /// distinct instances; a caller that wants to reuse a formatter must keep the first one
        /// itself. Example: typeof(List&lt;Models.Friend&gt;) finds 15 and returns a new
        /// ListFormatter&lt;Models.Friend&gt;, while typeof(Models.Friend[]) is absent and yields
        /// null.
        /// </summary>
        internal static object GetFormatter(System.Type t)
        {
            // Receives the switch label for t. When t is missing, TryGetValue leaves it at 0, but
            // that value is never read because the method returns before the switch.
            int key;
            // Null here only means this table has no entry for t. It does not say that t cannot be
            // serialized some other way. A null t is a separate case: Dictionary.TryGetValue
            // throws ArgumentNullException for a null key, and that exception reaches the caller
            // unchanged.
            if (!lookup.TryGetValue(t, out key)) return null;

            // Each label builds one formatter with a parameterless constructor. The object return
            // type hides which formatter was built, so the int from lookup is the only link
            // between the Type and the right formatter. If two numbers were swapped on one side
            // but not the other, this method would return a formatter for the wrong type without
            // raising any error here.
            switch (key)
            {
                // Cases 0 to 4, 7, 8 and 11 to 20 use the library's ListFormatter<T> for List<T>
                // keys, and each handles the list container for its element type. The table also
                // has an entry for each of these element types. Here the
                // List<Models.PropsSkillStatus> at 0 has its single-value counterpart at case 48.
                case 0: return new MessagePack.Formatters.ListFormatter<global::Models.PropsSkillStatus>();
                case 1: return new MessagePack.Formatters.ListFormatter<global::Models.FightMatchMember>();
                case 2: return new MessagePack.Formatters.ListFormatter<global::Models.FightMatchGroup>();
                case 3: return new MessagePack.Formatters.ListFormatter<global::Models.FightMatchTeam>();
                case 4: return new MessagePack.Formatters.ListFormatter<global::Models.FightContext>();
                // Case 5 pairs Models.LineCell[,], a rectangular two-dimensional array, with
                // TwoDimensionalArrayFormatter, which keeps both dimensions. A jagged LineCell[][]
                // is a different Type and does not match this key, so it would get null.
                case 5: return new MessagePack.Formatters.TwoDimensionalArrayFormatter<global::Models.LineCell>();
                // Case 6 covers only SortedList<int, Models.LineGrid>. The int key type is part of
                // the closed generic, so a SortedList keyed by long or string finds no entry. The
                // single Models.LineGrid has its own entry at 56.
                case 6: return new MessagePack.Formatters.SortedListFormatter<int, global::Models.LineGrid>();
                case 7: return new MessagePack.Formatters.ListFormatter<global::Models.LinePoint>();
                case 8: return new MessagePack.Formatters.ListFormatter<global::Models.ReplayRecord>();
                // Cases 9 and 10 are single-dimensional arrays, not Lists, so they use
                // ArrayFormatter<T>. A List<Models.RoomMember> has no entry in the table and would
                // get null from this method.
                case 9: return new MessagePack.Formatters.ArrayFormatter<global::Models.RoomMember>();
                case 10: return new MessagePack.Formatters.ArrayFormatter<global::Models.RoomTeam>();
                // Cases 11 to 14 are lists of the four settle-info types. Their single-element
                // entries sit at 114, 116, 118 and 120, each placed just before the
                // Notify...SettleMsg entry of the same mode.
                case 11: return new MessagePack.Formatters.ListFormatter<global::Models.Msgs.FunModeSettleInfo>();
                case 12: return new MessagePack.Formatters.ListFormatter<global::Models.Msgs.CompetitionModeSettleInfo>();
                case 13: return new MessagePack.Formatters.ListFormatter<global::Models.Msgs.RoomModeSettleInfo>();
                case 14: return new MessagePack.Formatters.ListFormatter<global::Models.Msgs.FastSpeedModeSettleInfo>();
                case 15: return new MessagePack.Formatters.ListFormatter<global::Models.Friend>();
                case 16: return new MessagePack.Formatters.ListFormatter<global::Models.FriendSearchResult>();
                case 17: return new MessagePack.Formatters.ListFormatter<global::Models.Block>();
                case 18: return new MessagePack.Formatters.ListFormatter<global::Models.ScoreRank>();
                case 19: return new MessagePack.Formatters.ListFormatter<global::Models.DivisionRank>();
                case 20: return new MessagePack.Formatters.ListFormatter<global::Models.PlayerInfo>();
                // From case 21 to the end, every case builds a formatter from an
                // AppCore.Formatters namespace that mirrors the namespace of the key type, with
                // Formatter added to the type name. For example, Models.Sex maps to
                // AppCore.Formatters.Models.SexFormatter, and Models.Msgs.PingReqMsg maps to
                // AppCore.Formatters.Models.Msgs.PingReqMsgFormatter.
                case 21: return new AppCore.Formatters.Models.SexFormatter();
                case 22: return new AppCore.Formatters.Models.ChatTypeFormatter();
                // Case 23 is the only key from BaseTypes. Its formatter is in
                // AppCore.Formatters.BaseTypes, following the same namespace-mirroring rule as the
                // rest.
                case 23: return new AppCore.Formatters.BaseTypes.ClientOperatingSystemFormatter();
                case 24: return new AppCore.Formatters.Models.DropTypeFormatter();
                case 25: return new AppCore.Formatters.Models.FriendStateFormatter();
                case 26: return new AppCore.Formatters.Models.FriendRelationFormatter();
                case 27: return new AppCore.Formatters.Models.FriendRelationStateFormatter();
                case 28: return new AppCore.Formatters.Models.MailStateFormatter();
                case 29: return new AppCore.Formatters.Models.MissionStateFormatter();
                case 30: return new AppCore.Formatters.Models.PlayerTypeFormatter();
                case 31: return new AppCore.Formatters.Models.ReplayRecordTypeFormatter();
                case 32: return new AppCore.Formatters.Models.GameModeFormatter();
                case 33: return new AppCore.Formatters.Models.RoomMemberStateFormatter();
                case 34: return new AppCore.Formatters.Models.PropsModeOptionFormatter();
                case 35: return new AppCore.Formatters.Models.WorldNotificationTypeFormatter();
                case 36: return new AppCore.Formatters.Models.ComplainReasonFormatter();
                case 37: return new AppCore.Formatters.Models.ScoreRankTypeFormatter();
                case 38: return new AppCore.Formatters.Models.DivisionRankTypeFormatter();
                // Case 39 maps Common.Command, the only key from the Common namespace, to a
                // formatter under AppCore.Formatters.Common.
                case 39: return new AppCore.Formatters.Common.CommandFormatter();
                // Cases 40 and 41 map the types named Vec2 and Vec3 in a UnityEngine namespace to
                // formatters in AppCore.Formatters.UnityEngine. Like every other key, they match
                // only their exact Type.
                case 40: return new AppCore.Formatters.UnityEngine.Vec2Formatter();
                case 41: return new AppCore.Formatters.UnityEngine.Vec3Formatter();
                // Cases 42 and 43 are the two chat model types. The chat message types start much
                // later, at case 160, and each has its own entry.
                case 42: return new AppCore.Formatters.Models.ChatContactFormatter();
                case 43: return new AppCore.Formatters.Models.ChatMessageFormatter();
                // Case 44 handles a single Models.PlayerInfo. List<Models.PlayerInfo> is a
                // separate key at case 20, so both entries must stay in the table for both shapes
                // to be resolved here.
                case 44: return new AppCore.Formatters.Models.PlayerInfoFormatter();
                case 45: return new AppCore.Formatters.Models.BlockFormatter();
                case 46: return new AppCore.Formatters.Models.DivisionRankFormatter();
                case 47: return new AppCore.Formatters.Models.DropResultFormatter();
                // Cases 48 to 52 are the single-value counterparts of list cases 0 to 4, though
                // not in the same order: FightContext is 49 here but 4 among the lists. The
                // numbers only have to agree between the dictionary and the switch, not follow any
                // order between groups.
                case 48: return new AppCore.Formatters.Models.PropsSkillStatusFormatter();
                case 49: return new AppCore.Formatters.Models.FightContextFormatter();
                case 50: return new AppCore.Formatters.Models.FightMatchMemberFormatter();
                case 51: return new AppCore.Formatters.Models.FightMatchGroupFormatter();
                case 52: return new AppCore.Formatters.Models.FightMatchTeamFormatter();
                // Case 53 has no list counterpart in this table, so a List<Models.FightMatchRound>
                // would get null from this method.
                case 53: return new AppCore.Formatters.Models.FightMatchRoundFormatter();
                case 54: return new AppCore.Formatters.Models.FightResultFormatter();
                // Case 55 handles one Models.LineCell. The two-dimensional LineCell[,] shape is
                // the separate key at case 5.
                case 55: return new AppCore.Formatters.Models.LineCellFormatter();
                // Case 56 handles one Models.LineGrid, which is the value type of the SortedList
                // key at case 6.
                case 56: return new AppCore.Formatters.Models.LineGridFormatter();
                case 57: return new AppCore.Formatters.Models.FightSyncDataFormatter();
                case 58: return new AppCore.Formatters.Models.FriendFormatter();
                case 59: return new AppCore.Formatters.Models.FriendSearchResultFormatter();
                case 60: return new AppCore.Formatters.Models.HeroFormatter();
                // Case 61 is the single-value counterpart of the List<Models.LinePoint> entry at
                // case 7.
                case 61: return new AppCore.Formatters.Models.LinePointFormatter();
                case 62: return new AppCore.Formatters.Models.MailFormatter();
                case 63: return new AppCore.Formatters.Models.MaterialFormatter();
                case 64: return new AppCore.Formatters.Models.MissionFormatter();
                case 65: return new AppCore.Formatters.Models.PlayerFormatter();
                // Cases 66 to 69 are four record types, each with its own entry, listed just
                // before Models.ReplayRecord at 70. Because matching is by exact Type, a lookup
                // for typeof(Models.ReplayRecord) finds 70 and never one of these four.
                case 66: return new AppCore.Formatters.Models.FireSkillRecordFormatter();
                case 67: return new AppCore.Formatters.Models.ConnectCellRecordFormatter();
                case 68: return new AppCore.Formatters.Models.ZhaDanSkillRecordFormatter();
                case 69: return new AppCore.Formatters.Models.ChongLieSkillRecordFormatter();
                // Case 70 handles one Models.ReplayRecord. List case 8 covers
                // List<Models.ReplayRecord>.
                case 70: return new AppCore.Formatters.Models.ReplayRecordFormatter();
                case 71: return new AppCore.Formatters.Models.FightRecordFormatter();
                // Cases 72 and 73 are the single-element entries for the array keys at 9 and 10.
                case 72: return new AppCore.Formatters.Models.RoomMemberFormatter();
                case 73: return new AppCore.Formatters.Models.RoomTeamFormatter();
                // Cases 74 to 77 are room model types. Models.Room at 75 is a separate key from
                // the member and team arrays at 9 and 10, and each is resolved on its own.
                case 74: return new AppCore.Formatters.Models.RoomOptionFormatter();
                case 75: return new AppCore.Formatters.Models.RoomFormatter();
                case 76: return new AppCore.Formatters.Models.RoomInviteInfoFormatter();
                case 77: return new AppCore.Formatters.Models.RoomRejectInviteInfoFormatter();
                case 78: return new AppCore.Formatters.Models.ScoreRankFormatter();
                // Cases 79 to 81 map types in Models, not Models.Msgs, so their formatters are
                // under AppCore.Formatters.Models even though their names end in Msg. The
                // formatter namespace follows the key's namespace, not its name.
                case 79: return new AppCore.Formatters.Models.IntKeySyncDictionaryTestMsgFormatter();
                case 80: return new AppCore.Formatters.Models.StrKeySyncDictionaryTestMsgFormatter();
                case 81: return new AppCore.Formatters.Models.SyncListTestMsgFormatter();
                // From case 82 to the end, every key is in Models.Msgs. Most request and response
                // types are adjacent with the request first, such as PingReqMsg at 82 and
                // PingRspMsg at 83. Nothing in the lookup depends on that pairing, and each Type
                // is found by its own number alone.
                case 82: return new AppCore.Formatters.Models.Msgs.PingReqMsgFormatter();
                case 83: return new AppCore.Formatters.Models.Msgs.PingRspMsgFormatter();
                case 84: return new AppCore.Formatters.Models.Msgs.RegistReqMsgFormatter();
                case 85: return new AppCore.Formatters.Models.Msgs.RegistRspMsgFormatter();
                case 86: return new AppCore.Formatters.Models.Msgs.LoginReqMsgFormatter();
                case 87: return new AppCore.Formatters.Models.Msgs.LoginRspMsgFormatter();
                case 88: return new AppCore.Formatters.Models.Msgs.BindMobileReqMsgFormatter();
                case 89: return new AppCore.Formatters.Models.Msgs.BindMobileRspMsgFormatter();
                case 90: return new AppCore.Formatters.Models.Msgs.RebindMobileReqMsgFormatter();
                case 91: return new AppCore.Formatters.Models.Msgs.RebindMobileRspMsgFormatter();
                case 92: return new AppCore.Formatters.Models.Msgs.ModifyPasswordReqMsgFormatter();
                case 93: return new AppCore.Formatters.Models.Msgs.ModifyPasswordRspMsgFormatter();
                case 94: return new AppCore.Formatters.Models.Msgs.AuthenticateRealNameReqMsgFormatter();
                case 95: return new AppCore.Formatters.Models.Msgs.AuthenticateRealNameRspMsgFormatter();
                case 96: return new AppCore.Formatters.Models.Msgs.QuitFightReqMsgFormatter();
                case 97: return new AppCore.Formatters.Models.Msgs.QuitFightRspMsgFormatter();
                // Cases 98 to 103 are single messages with no Req or Rsp partner in this table, so
                // each has exactly one entry.
                case 98: return new AppCore.Formatters.Models.Msgs.NotifyQuitFightMsgFormatter();
                case 99: return new AppCore.Formatters.Models.Msgs.NotifyEnterFightMsgFormatter();
                case 100: return new AppCore.Formatters.Models.Msgs.NotifyLeaveFightMsgFormatter();
                case 101: return new AppCore.Formatters.Models.Msgs.ReportReadyMsgFormatter();
                case 102: return new AppCore.Formatters.Models.Msgs.RestoreSyncDataMsgFormatter();
                case 103: return new AppCore.Formatters.Models.Msgs.NotifyStateChangedMsgFormatter();
                case 104: return new AppCore.Formatters.Models.Msgs.ConnectLineCellReqMsgFormatter();
                case 105: return new AppCore.Formatters.Models.Msgs.ConnectLineCellRspMsgFormatter();
                case 106: return new AppCore.Formatters.Models.Msgs.NotifyConnectLineCellMsgFormatter();
                case 107: return new AppCore.Formatters.Models.Msgs.FireSkillReqMsgFormatter();
                case 108: return new AppCore.Formatters.Models.Msgs.FireSkillRspMsgFormatter();
                case 109: return new AppCore.Formatters.Models.Msgs.NotifyFireSkillMsgFormatter();
                // Case 110, PointLineCell, is a Models.Msgs type without the Msg suffix. Its
                // formatter still follows the same namespace and naming rule.
                case 110: return new AppCore.Formatters.Models.Msgs.PointLineCellFormatter();
                case 111: return new AppCore.Formatters.Models.Msgs.NotifyFireChongLieSkillMsgFormatter();
                case 112: return new AppCore.Formatters.Models.Msgs.ReportStalemateReqMsgFormatter();
                case 113: return new AppCore.Formatters.Models.Msgs.NotifyStalemateMsgFormatter();
                // Cases 114, 116, 118 and 120 are the single-element entries for list cases 11 to
                // 14. Each is followed by the Notify...SettleMsg entry of the same mode.
                case 114: return new AppCore.Formatters.Models.Msgs.FunModeSettleInfoFormatter();
                case 115: return new AppCore.Formatters.Models.Msgs.NotifyFunModeSettleMsgFormatter();
                case 116: return new AppCore.Formatters.Models.Msgs.CompetitionModeSettleInfoFormatter();
                case 117: return new AppCore.Formatters.Models.Msgs.NotifyCompetitionModeSettleMsgFormatter();
                case 118: return new AppCore.Formatters.Models.Msgs.RoomModeSettleInfoFormatter();
                case 119: return new AppCore.Formatters.Models.Msgs.NotifyRoomModeSettleMsgFormatter();
                case 120: return new AppCore.Formatters.Models.Msgs.FastSpeedModeSettleInfoFormatter();
                case 121: return new AppCore.Formatters.Models.Msgs.NotifyFastSpeedModeSettleMsgFormatter();
                case 122: return new AppCore.Formatters.Models.Msgs.EnterGameReqMsgFormatter();
                case 123: return new AppCore.Formatters.Models.Msgs.EnterGameRspMsgFormatter();
                case 124: return new AppCore.Formatters.Models.Msgs.LeaveGameReqMsgFormatter();
                case 125: return new AppCore.Formatters.Models.Msgs.LeaveGameRspMsgFormatter();
                case 126: return new AppCore.Formatters.Models.Msgs.UpdateTokenReqMsgFormatter();
                case 127: return new AppCore.Formatters.Models.Msgs.UpdateTokenRspMsgFormatter();
                case 128: return new AppCore.Formatters.Models.Msgs.CreateRoleReqMsgFormatter();
                case 129: return new AppCore.Formatters.Models.Msgs.CreateRoleRspMsgFormatter();
                case 130: return new AppCore.Formatters.Models.Msgs.ModifyNickNameReqMsgFormatter();
                case 131: return new AppCore.Formatters.Models.Msgs.ModifyNickNameRspMsgFormatter();
                case 132: return new AppCore.Formatters.Models.Msgs.ModifySexReqMsgFormatter();
                case 133: return new AppCore.Formatters.Models.Msgs.ModifySexRspMsgFormatter();
                case 134: return new AppCore.Formatters.Models.Msgs.ModifyAgeReqMsgFormatter();
                case 135: return new AppCore.Formatters.Models.Msgs.ModifyAgeRspMsgFormatter();
                case 136: return new AppCore.Formatters.Models.Msgs.ModifySignatureReqMsgFormatter();
                case 137: return new AppCore.Formatters.Models.Msgs.ModifySignatureRspMsgFormatter();
                case 138: return new AppCore.Formatters.Models.Msgs.StartFightReqMsgFormatter();
                case 139: return new AppCore.Formatters.Models.Msgs.StartFightRspMsgFormatter();
                case 140: return new AppCore.Formatters.Models.Msgs.NotifyStartFightMsgFormatter();
                case 141: return new AppCore.Formatters.Models.Msgs.ReturnFightReqMsgFormatter();
                case 142: return new AppCore.Formatters.Models.Msgs.ReturnFightRspMsgFormatter();
                case 143: return new AppCore.Formatters.Models.Msgs.GMNotifyMsgFormatter();
                case 144: return new AppCore.Formatters.Models.Msgs.ModifyHeadIconReqMsgFormatter();
                case 145: return new AppCore.Formatters.Models.Msgs.ModifyHeadIconRspMsgFormatter();
                // Cases 146 to 155 cover fight matching. StartFightQuickMatch has its own Req and
                // Rsp pair at 148 and 149, and these are distinct Types from the plain
                // StartFightMatch pair at 146 and 147.
                case 146: return new AppCore.Formatters.Models.Msgs.StartFightMatchReqMsgFormatter();
                case 147: return new AppCore.Formatters.Models.Msgs.StartFightMatchRspMsgFormatter();
                case 148: return new AppCore.Formatters.Models.Msgs.StartFightQuickMatchReqMsgFormatter();
                case 149: return new AppCore.Formatters.Models.Msgs.StartFightQuickMatchRspMsgFormatter();
                case 150: return new AppCore.Formatters.Models.Msgs.StopFightMatchReqMsgFormatter();
                case 151: return new AppCore.Formatters.Models.Msgs.StopFightMatchRspMsgFormatter();
                case 152: return new AppCore.Formatters.Models.Msgs.NotifyStartFightMatchMsgFormatter();
                case 153: return new AppCore.Formatters.Models.Msgs.NotifyStopFightMatchMsgFormatter();
                case 154: return new AppCore.Formatters.Models.Msgs.NotifyFightMatchRoundChangedMsgFormatter();
                case 155: return new AppCore.Formatters.Models.Msgs.NotifyFightMatchSuccessMsgFormatter();
                case 156: return new AppCore.Formatters.Models.Msgs.TakeMissionReqMsgFormatter();
                case 157: return new AppCore.Formatters.Models.Msgs.TakeMissionRspMsgFormatter();
                case 158: return new AppCore.Formatters.Models.Msgs.GetPlayerInfoReqMsgFormatter();
                case 159: return new AppCore.Formatters.Models.Msgs.GetPlayerInfoRspMsgFormatter();
                // Cases 160 to 164 are chat messages with no Req/Rsp split. Each is still a single
                // exact-Type entry.
                case 160: return new AppCore.Formatters.Models.Msgs.SendChatToPlayerMsgFormatter();
                case 161: return new AppCore.Formatters.Models.Msgs.SendChatToRoomMsgFormatter();
                case 162: return new AppCore.Formatters.Models.Msgs.SendChatToWorldMsgFormatter();
                case 163: return new AppCore.Formatters.Models.Msgs.ReceiveChatMessageMsgFormatter();
                case 164: return new AppCore.Formatters.Models.Msgs.SendChatFailMsgFormatter();
                case 165: return new AppCore.Formatters.Models.Msgs.RemoveMailReqMsgFormatter();
                // Cases 165 to 170 are the mail messages, three Req/Rsp pairs. The single
                // Models.Mail they relate to by name is case 62.
                case 166: return new AppCore.Formatters.Models.Msgs.RemoveMailRspMsgFormatter();
                case 167: return new AppCore.Formatters.Models.Msgs.ReadMailReqMsgFormatter();
                case 168: return new AppCore.Formatters.Models.Msgs.ReadMailRspMsgFormatter();
                case 169: return new AppCore.Formatters.Models.Msgs.TakeMailAttachmentsReqMsgFormatter();
                case 170: return new AppCore.Formatters.Models.Msgs.TakeMailAttachmentsRspMsgFormatter();
                case 171: return new AppCore.Formatters.Models.Msgs.NotifyRechargeCompletedMsgFormatter();
                // Cases 172 to 204 cover room messages. Several come in threes (Req, Rsp, Notify),
                // such as 177 to 179 for joining, and each of the three is a separate Type with
                // its own number.
                case 172: return new AppCore.Formatters.Models.Msgs.AddRoomReqMsgFormatter();
                case 173: return new AppCore.Formatters.Models.Msgs.AddRoomRspMsgFormatter();
                case 174: return new AppCore.Formatters.Models.Msgs.RebuildRoomReqMsgFormatter();
                case 175: return new AppCore.Formatters.Models.Msgs.RebuildRoomRspMsgFormatter();
                case 176: return new AppCore.Formatters.Models.Msgs.NotifyRebuildRoomMsgFormatter();
                case 177: return new AppCore.Formatters.Models.Msgs.JoinRoomReqMsgFormatter();
                case 178: return new AppCore.Formatters.Models.Msgs.JoinRoomRspMsgFormatter();
                case 179: return new AppCore.Formatters.Models.Msgs.NotifyJoinRoomMsgFormatter();
                case 180: return new AppCore.Formatters.Models.Msgs.LeaveRoomReqMsgFormatter();
                case 181: return new AppCore.Formatters.Models.Msgs.LeaveRoomRspMsgFormatter();
                case 182: return new AppCore.Formatters.Models.Msgs.NotifyLeaveRoomMsgFormatter();
                case 183: return new AppCore.Formatters.Models.Msgs.KickoutRoomMemberReqMsgFormatter();
                case 184: return new AppCore.Formatters.Models.Msgs.KickoutRoomMemberRspMsgFormatter();
                case 185: return new AppCore.Formatters.Models.Msgs.MakeRoomMemberReadyReqMsgFormatter();
                case 186: return new AppCore.Formatters.Models.Msgs.MakeRoomMemberReadyRspMsgFormatter();
                case 187: return new AppCore.Formatters.Models.Msgs.NotifyMakeRoomMemberReadyMsgFormatter();
                case 188: return new AppCore.Formatters.Models.Msgs.MakeRoomMemberNotReadyReqMsgFormatter();
                case 189: return new AppCore.Formatters.Models.Msgs.MakeRoomMemberNotReadyRspMsgFormatter();
                case 190: return new AppCore.Formatters.Models.Msgs.NotifyMakeRoomMemberNotReadyMsgFormatter();
                case 191: return new AppCore.Formatters.Models.Msgs.InviteRoomReqMsgFormatter();
                case 192: return new AppCore.Formatters.Models.Msgs.InviteRoomRspMsgFormatter();
                case 193: return new AppCore.Formatters.Models.Msgs.NotifyInvitedByRoomMsgFormatter();
                case 194: return new AppCore.Formatters.Models.Msgs.MoveToRoomMemberReqMsgFormatter();
                case 195: return new AppCore.Formatters.Models.Msgs.MoveToRoomMemberRspMsgFormatter();
                case 196: return new AppCore.Formatters.Models.Msgs.NotifyMoveToRoomMemberMsgFormatter();
                case 197: return new AppCore.Formatters.Models.Msgs.NotifyRoomMemberInfoChangedMsgFormatter();
                case 198: return new AppCore.Formatters.Models.Msgs.RestoreRoomReqMsgFormatter();
                case 199: return new AppCore.Formatters.Models.Msgs.RestoreRoomRspMsgFormatter();
                case 200: return new AppCore.Formatters.Models.Msgs.StartRoomFightReqMsgFormatter();
                case 201: return new AppCore.Formatters.Models.Msgs.StartRoomFightRspMsgFormatter();
                case 202: return new AppCore.Formatters.Models.Msgs.RejectInviteRoomReqMsgFormatter();
                case 203: return new AppCore.Formatters.Models.Msgs.RejectInviteRoomRspMsgFormatter();
                case 204: return new AppCore.Formatters.Models.Msgs.NotifyRejectedInviteByRoomMsgFormatter();
                case 205: return new AppCore.Formatters.Models.Msgs.ModifySettingsReqMsgFormatter();
                case 206: return new AppCore.Formatters.Models.Msgs.ModifySettingsRspMsgFormatter();
                case 207: return new AppCore.Formatters.Models.Msgs.ModifyEnabledGeoLocationReqMsgFormatter();
                case 208: return new AppCore.Formatters.Models.Msgs.ModifyEnabledGeoLocationRspMsgFormatter();
                // Cases 209 to 212 are two purchase Req/Rsp pairs, one for the Coin variant and
                // one for the Diamond variant. Each of the four Types resolves independently.
                case 209: return new AppCore.Formatters.Models.Msgs.BuyGoodsByCoinReqMsgFormatter();
                case 210: return new AppCore.Formatters.Models.Msgs.BuyGoodsByCoinRspMsgFormatter();
                case 211: return new AppCore.Formatters.Models.Msgs.BuyGoodsByDiamondReqMsgFormatter();
                case 212: return new AppCore.Formatters.Models.Msgs.BuyGoodsByDiamondRspMsgFormatter();
                // Cases 213 to 245 cover friends and friend relations. A new message must take the
                // next free number at the end, in both the dictionary and here. Taking a slot in
                // the middle would mean renumbering every later entry on both sides.
                case 213: return new AppCore.Formatters.Models.Msgs.NotifyInitFriendsMsgFormatter();
                case 214: return new AppCore.Formatters.Models.Msgs.AddFriendReqMsgFormatter();
                case 215: return new AppCore.Formatters.Models.Msgs.AddFriendRspMsgFormatter();
                case 216: return new AppCore.Formatters.Models.Msgs.NotifyFriendAddedByMsgFormatter();
                case 217: return new AppCore.Formatters.Models.Msgs.RemoveFriendReqMsgFormatter();
                case 218: return new AppCore.Formatters.Models.Msgs.RemoveFriendRspMsgFormatter();
                case 219: return new AppCore.Formatters.Models.Msgs.NotifyFriendRemovedByMsgFormatter();
                case 220: return new AppCore.Formatters.Models.Msgs.AcceptAddFriendReqMsgFormatter();
                case 221: return new AppCore.Formatters.Models.Msgs.AcceptAddFriendRspMsgFormatter();
                case 222: return new AppCore.Formatters.Models.Msgs.NotifyAddFriendAcceptedByMsgFormatter();
                case 223: return new AppCore.Formatters.Models.Msgs.RejectAddFriendReqMsgFormatter();
                case 224: return new AppCore.Formatters.Models.Msgs.RejectAddFriendRspMsgFormatter();
                case 225: return new AppCore.Formatters.Models.Msgs.NotifyAddFriendRejectedByMsgFormatter();
                case 226: return new AppCore.Formatters.Models.Msgs.ModifyFriendRemarkReqMsgFormatter();
                case 227: return new AppCore.Formatters.Models.Msgs.ModifyFriendRemarkRspMsgFormatter();
                case 228: return new AppCore.Formatters.Models.Msgs.SearchFriendsReqMsgFormatter();
                case 229: return new AppCore.Formatters.Models.Msgs.SearchFriendsRspMsgFormatter();
                case 230: return new AppCore.Formatters.Models.Msgs.TrackFriendReqMsgFormatter();
                case 231: return new AppCore.Formatters.Models.Msgs.TrackFriendRspMsgFormatter();
                case 232: return new AppCore.Formatters.Models.Msgs.MakeFriendRelationReqMsgFormatter();
                case 233: return new AppCore.Formatters.Models.Msgs.MakeFriendRelationRspMsgFormatter();
                case 234: return new AppCore.Formatters.Models.Msgs.NotifyMakeFriendRelationByMsgFormatter();
                case 235: return new AppCore.Formatters.Models.Msgs.AcceptFriendRelationReqMsgFormatter();
                case 236: return new AppCore.Formatters.Models.Msgs.AcceptFriendRelationRspMsgFormatter();
                case 237: return new AppCore.Formatters.Models.Msgs.NotifyAcceptedFriendRelationByMsgFormatter();
                case 238: return new AppCore.Formatters.Models.Msgs.RejectFriendRelationReqMsgFormatter();
                case 239: return new AppCore.Formatters.Models.Msgs.RejectFriendRelationRspMsgFormatter();
                case 240: return new AppCore.Formatters.Models.Msgs.NotifyRejectedFriendRelationByMsgFormatter();
                case 241: return new AppCore.Formatters.Models.Msgs.RemoveFriendRelationReqMsgFormatter();
                case 242: return new AppCore.Formatters.Models.Msgs.RemoveFriendRelationRspMsgFormatter();
                case 243: return new AppCore.Formatters.Models.Msgs.NotifyRemovedFriendRelationByMsgFormatter();
                case 244: return new AppCore.Formatters.Models.Msgs.NotifyFriendInfoChangedMsgFormatter();
                case 245: return new AppCore.Formatters.Models.Msgs.NotifyFriendIntimacyChangedMsgFormatter();
                case 246: return new AppCore.Formatters.Models.Msgs.GetFightReplayDataReqMsgFormatter();
                case 247: return new AppCore.Formatters.Models.Msgs.GetFightReplayDataRspMsgFormatter();
                case 248: return new AppCore.Formatters.Models.Msgs.ReceiveWorldNotificationMsgFormatter();
                // Cases 249 to 254 are the block-list messages. The single Models.Block is case
                // 45, and List<Models.Block> is case 17.
                case 249: return new AppCore.Formatters.Models.Msgs.NotifyInitBlocksMsgFormatter();
                case 250: return new AppCore.Formatters.Models.Msgs.AddBlockReqMsgFormatter();
                case 251: return new AppCore.Formatters.Models.Msgs.AddBlockRspMsgFormatter();
                case 252: return new AppCore.Formatters.Models.Msgs.RemoveBlockReqMsgFormatter();
                case 253: return new AppCore.Formatters.Models.Msgs.RemoveBlockRspMsgFormatter();
                case 254: return new AppCore.Formatters.Models.Msgs.NotifyBlockInfoChangedMsgFormatter();
                // Cases 255 and 256 are the complaint Req/Rsp pair. The Models.ComplainReason type
                // is a separate entry at 36.
                case 255: return new AppCore.Formatters.Models.Msgs.ComplainReqMsgFormatter();
                case 256: return new AppCore.Formatters.Models.Msgs.ComplainRspMsgFormatter();
                // Cases 257 to 260 are the score and division ranking Req/Rsp pairs. They match
                // the list entries 18 and 19 only by name, since lookup ties nothing together by
                // number.
                case 257: return new AppCore.Formatters.Models.Msgs.GetScoreRanksReqMsgFormatter();
                case 258: return new AppCore.Formatters.Models.Msgs.GetScoreRanksRspMsgFormatter();
                case 259: return new AppCore.Formatters.Models.Msgs.GetDivisionRanksReqMsgFormatter();
                case 260: return new AppCore.Formatters.Models.Msgs.GetDivisionRanksRspMsgFormatter();
                case 261: return new AppCore.Formatters.Models.Msgs.GetRecommendPlayerInfosReqMsgFormatter();
                case 262: return new AppCore.Formatters.Models.Msgs.GetRecommendPlayerInfosRspMsgFormatter();
                case 263: return new AppCore.Formatters.Models.Msgs.SendSmsAuthCodeReqMsgFormatter();
                // Entries 263 to 266 interleave: both Req types come before both Rsp types. As a
                // result, the Req at 263 pairs by name with the Rsp at 265, not with its neighbour
                // at 264. This order has no effect on lookup; only agreement with the dictionary
                // matters.
                case 264: return new AppCore.Formatters.Models.Msgs.RelaySendSmsAuthCodeReqMsgFormatter();
                case 265: return new AppCore.Formatters.Models.Msgs.SendSmsAuthCodeRspMsgFormatter();
                case 266: return new AppCore.Formatters.Models.Msgs.RelaySendSmsAuthCodeRspMsgFormatter();
                case 267: return new AppCore.Formatters.Models.Msgs.PlatformExecuteCommandReqMsgFormatter();
                case 268: return new AppCore.Formatters.Models.Msgs.PlatformExecuteCommandRspMsgFormatter();
                // Cases 269 to 277 are the ClientSync messages: one update message, then
                // Add/Remove pairs named for IntKey, LongKey and StrKey dictionaries, and one pair
                // for lists.
                case 269: return new AppCore.Formatters.Models.Msgs.ClientSyncUpdateMsgFormatter();
                case 270: return new AppCore.Formatters.Models.Msgs.ClientSyncIntKeyDictionaryAddMsgFormatter();
                case 271: return new AppCore.Formatters.Models.Msgs.ClientSyncIntKeyDictionaryRemoveMsgFormatter();
                case 272: return new AppCore.Formatters.Models.Msgs.ClientSyncLongKeyDictionaryAddMsgFormatter();
                case 273: return new AppCore.Formatters.Models.Msgs.ClientSyncLongKeyDictionaryRemoveMsgFormatter();
                case 274: return new AppCore.Formatters.Models.Msgs.ClientSyncStrKeyDictionaryAddMsgFormatter();
                case 275: return new AppCore.Formatters.Models.Msgs.ClientSyncStrKeyDictionaryRemoveMsgFormatter();
                case 276: return new AppCore.Formatters.Models.Msgs.ClientSyncListAddMsgFormatter();
                // Case 277 is the highest value in lookup, one below the capacity of 278 passed to
                // the dictionary. A new entry would take 278 both here and in the table, and the
                // capacity would rise to 279.
                case 277: return new AppCore.Formatters.Models.Msgs.ClientSyncListRemoveMsgFormatter();
                // Reached only if lookup holds an int with no case label here. With the table as
                // it stands, every value from 0 to 277 has a case. A mismatch would therefore show
                // up only as a null result, the same as an unknown Type, and not as an exception.
                default: return null;
            }
        }
    }
}
