/*
 * Holds the interface texts as public static fields, which Init fills by reflection. Each field
 * takes the value whose key in Language.json equals the field's name.
 */
using System.Collections.Generic;
using System.Reflection;
using Common;

/// <summary>
/// 界面文字，Init 从 Config/Language.json 读入；带 {0} 的是 string.Format 格式串
/// </summary>
public static class Language
{
    /// <summary>
    /// Adding a text needs only a field here and a key with the same name in the JSON file.
    /// </summary>
    public static string Accept, AcceptFriend, AddFriend, AddFriendReqSent, AgoDay, AntiAddictionAheadTime,
        AntiAddictionExpired, AntiAddictionTime, AwardBeTaked, BattleReplayCompelete, Buy, Cancel,
        CantMathDifferentSystem, ChatTypePrivate, ChatTypeRoom, ChatTypeWorld, Combo, Confirm, Day, DeleteFriend,
        DeleteFriendHint, Division, ExitAppHint, FireSkillOnOthers, FireSkillOnSelf, Gaming, HasInvitedJoinRoom, Hour,
        InRoom, InTheDeveloping, InUnderageCannotLoginTimeRanges, InputFormatError, InputPasswordIsDifferent,
        MailExpireTimeFormat, MailRecvTimeFormat, Me, MemoTooLong, Minute, MissionNotExist, ModifyNicknameHint,
        ModifyNicknameSuccess, ModifyPasswordSuccess, NetworkDisconnected, NoChatMsg, NoFriend, NoFriendReq, NoRankData,
        Offline, Online, PasswordCanNotBeNull, PhoneNumberCanNotBeNull, RankDivisionHint, RankLevelHint, RankScoreHint,
        Read, RecvRoomInviteRequest, Reject, RejectJoinRoom, SMSAuthCode, SMSAuthCodeSent, Score, Second,
        SendFrequentlyMsg, ShareUrlCopySuccesss, Star, StarLevelExp, Success, TakeAward, TakeAwardSuccess,
        ThankYouForReport, Today, Unread, UserIdCopySuccesss;

    public static void Init()
    {
        var texts = Singleton<ConfigManager>.Instance.Get<Dictionary<string, string>>("Language.json");
        // Matching is by exact field name. A field without a key keeps its current value, which is
        // null unless it was set earlier. Keys without a matching field are ignored.
        foreach (var field in typeof(Language).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            string text;
            if (texts.TryGetValue(field.Name, out text))
            {
                field.SetValue(null, text);
            }
        }
    }
}
