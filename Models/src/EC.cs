/*
 * Defines the numeric result codes shared across the program, grouped into numbered ranges by
 * area, and turns a code into display text through templates loaded from ErrorCode.json. The text
 * table is read once, on the first ToString call, and kept for every later call. Codes with no
 * entry in that table fall back to their number, so a new code still displays something before its
 * text is added.
 */
using System.Collections.Generic;
using Common;

namespace Models
{
	public static class EC
    {
        /// <summary>
        /// These are const values, so code that references them gets the number compiled in;
        /// changing one needs a rebuild of every referencing project, and each code needs a
        /// matching ErrorCode.json entry to show readable text.
        /// </summary>
        public const int Success = 0;
        public const int Undefined = 1;
        public const int Internal = 2;
        public const int InvalidArg = 3;
        public const int InvalidOperation = 4;
        /// <summary>
        /// 金币不足
        /// </summary>
        public const int CoinNotEnough = 5;
        /// <summary>
        /// 钻石不足
        /// </summary>
        public const int DiamondNotEnough = 6;
        /// <summary>
        /// Values in this general group are consecutive from 0 to 16 with no gaps.
        /// </summary>
        public const int SystemBusy = 7;
        public const int NotFighting = 8;
        public const int SendMsgFail = 9;
        public const int SendSmsAuthCodeFail = 10;
        public const int OutOfMaxSmsAuthCodeSendCountDaily = 11;
        public const int RejectQuitWhenBattlling = 12;
        /// <summary>
        /// 进入段位匹配的条件不满足
        /// </summary>
        public const int ScoreAndDivisionExpNotEnough = 13;
        /// <summary>
        /// 进入积分匹配的条件不满足
        /// </summary>
        public const int ScoreNotEnough = 14;
        /// <summary>
        /// 进入段位匹配的条件不满足
        /// </summary>
        public const int DivisionExpNotEnough = 15;

        public const int ComplainCding = 16;
        
#region 账户
        /// <summary>
        /// Account codes start at 100 and run through 122.
        /// </summary>
        public const int AccountTooShort = 100;
        public const int AccountTooLong = 101;
        public const int AccountContainsInvalidChar = 102;
        public const int AccountExists = 103;
        public const int PasswordTooShort = 104;
        public const int PasswordTooLong = 105;
        public const int AccountOrPasswordError = 106;
        public const int LoginBlock = 107;
        /// <summary>
        /// 验证码错误
        /// </summary>
        public const int SmsAuthCodeError = 108;
        public const int HasBoundMobile = 109;
        public const int OtherHasBoundThisMobile = 110;
        public const int NeverBindMobile = 111;
        public const int ThisMobileHasBoundByYourSelf = 112;
        public const int PasswordError = 113;
        public const int OldPasswordError = 114;
        public const int AccountValidateFail = 115;
        public const int CannotRepeatAuthenticateRealName = 116;
        public const int AuthenticateRealNameFail = 117;
        public const int InUnderageCannotLoginTimeRanges = 118;
        public const int IdCardExists = 119;
        public const int AntiAddictionExpired = 120;
        public const int CannotEnableGuestRegist = 121;
        public const int TelephoneError = 122;
#endregion

#region 角色        
        /// <summary>
        /// Role codes use 200 to 203.
        /// </summary>
        public const int RoleExists = 200;
        public const int NickNameContainsInvalidChar = 201;
        public const int RoleNotExists = 202;
        public const int NickNameTooLong = 203;
#endregion

#region 聊天
        /// <summary>
        /// Chat codes share the 200 band at 211 and 212 rather than opening a band of their own.
        /// </summary>
        public const int ChatReceiverOffline = 211;
        public const int ChatSendTooFrequently = 212;
#endregion

#region 房间
        /// <summary>
        /// Room codes occupy 300 to 311, skipping 301.
        /// </summary>
        public const int RoomIdExists = 300;
        public const int NotFoundRoom = 302;
        public const int RoomFull = 303;
        public const int NoEmptyRoomMember = 304;
        public const int MemberExists = 305;
        public const int NotFoundTeam = 306;
        public const int IsNotRoomOwner = 307;
        public const int MustBeNotReady = 308;
        public const int MustBeReady = 309;
        public const int RoomIsFighting = 310;
        public const int AllMustBeReady = 311;
#endregion

#region 好友
        /// <summary>
        /// From here each area starts near a multiple of 1000: friends at 13001, missions 14000,
        /// prop skills 15000, fight 16000, blocks 17000 and mail 18000.
        /// </summary>
        public const int FriendExists = 13001;
        public const int FriendNotExists = 13002;
        public const int FriendStateError = 13003;
        public const int CannotAddSelfAsFriend = 13004;
        public const int TooManyFriend = 13005;
        public const int CannotMakeRelationWithSelf = 13006;
        public const int FriendRelationHasMade = 13007;
        public const int NoFriendEvolution = 13008;
        public const int NeedFriendRelation = 13009;
        /// <summary>
        /// 亲密度不够
        /// </summary>
        public const int FriendIntimacyNotEnough = 13010;
        /// <summary>
        /// 同样的亲密度已经存在
        /// </summary>
        public const int MustBeUniqueFriendRelation = 13011;
        /// <summary>
        /// 不能移除存在情侣等关系的好友
        /// </summary>
        public const int CannotRemoveFriendWithRelation = 13012;
        public const int RejectBeFriend = 13013;
        public const int RejectTrack = 13014;
        /// <summary>
        /// 好友不在线
        /// </summary>
        public const int FriendOffline = 13015;
#endregion
        
#region 任务
        public const int MissionUnfinished = 14000;
        public const int MissionTaked = 14001;
#endregion

#region 道具技能
        /// <summary>
        /// 道具技能使用次数用完
        /// </summary>
        public const int PropsSkillCanFireCountIsZero = 15000;
        /// <summary>
        /// 道具技能还未冷却完毕
        /// </summary>
        public const int PropsSkillInCdTime = 15001;
        /// <summary>
        /// 作用到非法目标
        /// </summary>
        public const int InvalidSkillTarget = 15002; 
        public const int InvalidCellTarget = 15003;
        public const int InvalidSkill = 15004;
        public const int NotFoundCanLinkedCell = 15005;
        public const int NotFoundCellsCanResetPos = 15006;
        public const int CurStateRejectConnectCell = 15007;
#endregion
        
#region 战斗
        /// <summary>
        /// 未找到战斗回放数据
        /// </summary>
        public const int FightReplayDataNotFound = 16000;
#endregion

#region 屏蔽
        /// <summary>
        /// 屏蔽列表已满
        /// </summary>
        public const int TooManyBlock = 17000;
        /// <summary>
        /// 玩家已经被屏蔽
        /// </summary>
        public const int BlockExists = 17001;
        /// <summary>
        /// 玩家不在屏蔽列表中
        /// </summary>
        public const int BlockNotExists = 17002;
        /// <summary>
        /// 不能拉自己入黑名单
        /// </summary>
        public const int CannotAddSelfAsBlock = 17003;
#endregion

#region 邮件
        /// <summary>
        /// 邮件不存在
        /// </summary>
        public const int MailNotExists = 18000;
        /// <summary>
        /// 邮件附件已经领取
        /// </summary>
        public const int MailAttachmentsTaken = 18001;
#endregion

        /// <summary>
        /// Null until the first ToString call fills it; afterwards the same table is reused.
        /// </summary>
        static Dictionary<int, string> _errorCodes;
        /// <summary>
        /// Looks up the template for the code and formats it with args; e.g. an entry "{0} left"
        /// with the single arg "x" gives "x left", while a code absent from the table returns its
        /// digits, such as "5".
        /// </summary>
        public static string ToString(int errorCode, params object[] args)
        {
            if (_errorCodes == null)
            {
                _errorCodes = Singleton<ConfigManager>.Instance.Get<Dictionary<int, string>>("ErrorCode.json");
            }

            // TryGetValue avoids an exception for codes the file does not list.
            if (_errorCodes.TryGetValue(errorCode, out string error))
            {
                // string.Format throws FormatException when the template refers to an index beyond
                // the supplied args.
                return string.Format(error, args);
            }

            // Unknown codes fall back to their number as text, so callers still get a non-null
            // string.
            return errorCode.ToString();
        }
    }
}
