/*
 * Lobby and profile flows. Each test starts from _app.Lobby(), calls view handlers through
 * PlayerApp "call" commands, and checks both the views dump and the server World's record of the
 * player. OtherRole lazily adds one offline Player that all tests share through a static field,
 * and ServerPlayer reads the server's copy of the signed-in user. Close, Do and Show wrap the
 * usual pattern of sending a command and then waiting on its effect. Because the app and the world
 * live on across tests, each test undoes what it changed, such as diamonds, the location setting
 * and hooked events, before it ends.
 */
using System;
using System.Linq;
using AppCore;
using AppCore.Controllers;
using Models;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Lobby and profile jobs, from the lobby's buttons through the player's own code to the server stand-in and back.
    public partial class PlayerFlowTests
    {
        /// <summary>
        /// Static, so it is created once and then reused by every later test; the role stays in
        /// World.Players.
        /// </summary>
        static Player _otherRole;

        // A second, offline role in the server's world, to be looked at and complained about.
        Player OtherRole()
        {
            var world = _app.Server.World;
            // The null check keeps a second call from adding another role.
            if (_otherRole == null)
            {
                // Never given a session, so views show it as offline; the nickname and age are
                // checked by the profile test.
                _otherRole = new Player { SyncId = world.NewSyncId(), UserId = world.NewUserId(), NickName = "路人甲", HeadIcon = "head_01", Sex = Sex.Male, Age = 30, Settings = "{}" };
                world.Players.Add(_otherRole.UserId, _otherRole);
            }
            return _otherRole;
        }

        /// <summary>
        /// Looked up in the world on every use, keyed by the signed-in user's id.
        /// </summary>
        Player ServerPlayer => _app.Server.World.Players[PlayerManager.MyUserId];

        static void Close(string view)
        {
            PlayerApp.Run($"call {view} Close", "->");
            // The views dump lists each open view as [Name]; this steps until the view's entry is
            // gone, and a failure reports the view's name.
            Assert.True(PlayerApp.Step(() => !PlayerApp.Run("views", "[").Contains($"[{view}]")), view);
        }

        // Runs a command once, then steps frames until the condition holds.
        static void Do(string command, Func<bool> until)
        {
            PlayerApp.Run(command, "->");
            // The command is the assertion message, so a failing wait names the call that did not
            // take effect.
            Assert.True(PlayerApp.Step(until), command);
        }

        /// <summary>
        /// Returns once the dump contains the view's name.
        /// </summary>
        static string Show(string view) => PlayerApp.Run($"call UIViewManager ShowView {view}", view);

        [Fact]
        public void Profile_OwnAnswersLocally_AnotherAsksTheServer_UnknownShowsItsError()
        {
            _app.Lobby();
            // The player's own profile is filled from local data, so the ID label must show the
            // player's own user id.
            PlayerApp.Run("call HeadIcon OnClick", "->");
            PlayerApp.Run("views", "m_labID: " + PlayerManager.MyUserId);
            Close("UIPlayerSpaceView");

            var other = OtherRole();
            Show("UIPlayerInfoView");
            // Refresh with another user id asks the server, and the labels follow its reply.
            PlayerApp.Run("call UIPlayerInfoView Refresh " + other.UserId, "->");
            var info = PlayerApp.Run("views", "m_labNickName: 路人甲");
            Assert.Contains("m_labAge: 30", info);
            // OtherRole has no session, so the server reports it as offline (离线).
            Assert.Contains("m_labOnline: 离线", info);
            Close("UIPlayerInfoView");

            Show("UIPlayerSpaceView");
            // 999 is taken as an id the server does not know; its error text is shown and the view
            // then closes itself.
            PlayerApp.Run("call UIPlayerSpaceView RefreshInfo 999", "->");
            PlayerApp.Run("views", "角色不存在");
            Assert.True(PlayerApp.Step(() => !PlayerApp.Run("views", "[").Contains("[UIPlayerSpaceView]")));
        }

        [Fact]
        public void EditProfile_NickNameSexAgeSignatureHeadIcon_FollowInMyPlayerAndTheLabels()
        {
            _app.Lobby();
            var me = PlayerManager.Instance.MyPlayer;
            PlayerApp.Run("call HeadIcon OnClick", "->");
            PlayerApp.Run("call UIPlayerInfoHome OnClickModify", "->");
            PlayerApp.Run("views", "[UIModifyPlayerInfoView]");
            // An empty nickname is sent on purpose; the server refuses it and 参数错误 is shown.
            PlayerApp.Run("set UIModifyPlayerInfoView m_edtNickname", "ok");
            PlayerApp.Run("call UIModifyPlayerInfoView OnClickModifyNickname", "->");
            PlayerApp.Run("call ConfirmDialogView OnClickComfirm", "->");
            PlayerApp.Run("views", "参数错误");
            PlayerApp.Run("set UIModifyPlayerInfoView m_edtNickname 改过的名字", "ok");
            PlayerApp.Run("call UIModifyPlayerInfoView OnClickModifyNickname", "->");
            PlayerApp.Run("call ConfirmDialogView OnClickComfirm", "->");
            PlayerApp.Run("views", "_nicknameLabel: 改过的名字");
            // Flips the sex to whichever value it does not have now, so the change is always
            // visible.
            var sex = me.Sex == Sex.Male ? Sex.Female : Sex.Male;
            Do($"call UIModifyPlayerInfoView OnSex{sex}Change true", () => me.Sex == sex);
            // The handler is given 24 and the test expects Age 25, on both MyPlayer and the label
            // below.
            Do("call UIModifyPlayerInfoView OnAgeChange 24", () => me.Age == 25);
            Close("UIModifyPlayerInfoView");
            PlayerApp.Run("views", "m_labAge: 25");

            Do("call UIPlayerInfoHome OnEndEditMemo 天天连连看", () => me.Signature == "天天连连看");
            PlayerApp.Run("call UIPlayerInfoHome OnClickHeadIcon", "->");
            // Item #2 is the second head icon, which the next line matches against HeadIcons[1].
            Do("call HeadIconItem#2 OnClick", () => !PlayerApp.Run("views", "[").Contains("[UISetHeadIconView]"));
            Assert.Equal(_app.Server.World.HeadIcons[1], me.HeadIcon);
            // The server's record must hold the same icon as the client's.
            Assert.Equal(ServerPlayer.HeadIcon, me.HeadIcon);
            Close("UIPlayerSpaceView");
        }

        [Fact]
        public void NickNameRules_EmptyLongBlankOrIllegal_ThenFreeOnce_ThenDiamonds()
        {
            _app.Lobby();
            var codes = new System.Collections.Generic.List<int>();
            Action<PlayerController, int> add = (c, code) => codes.Add(code);
            PlayerController.Instance.OnModifyNickName += add;
            try
            {
                // The names line up with the codes checked below: blank, seventeen characters, an
                // illegal keyword, a space inside, then two valid names.
                var names = new[] { " ", new string('名', 17), "我是" + _app.Server.World.IllegalKeywords[0], "a b", "名字一", "名字二" };
                // Only one free change is allowed, so the first valid name is free and the second
                // costs diamonds.
                ServerPlayer.FreeModifyTimesOfNickName = 1;
                int diamond = PlayerManager.Instance.MyPlayer.Diamond;
                foreach (var name in names)
                {
                    PlayerController.Instance.ModifyNickName(name);
                    // Each name waits for its own reply, found by its position in names, so the
                    // codes stay in send order.
                    Assert.True(PlayerApp.Step(() => codes.Count == Array.IndexOf(names, name) + 1));
                }
                Assert.Equal(new[] { EC.InvalidArg, EC.NickNameTooLong, EC.NickNameContainsInvalidChar, EC.NickNameContainsInvalidChar, EC.Success, EC.Success }, codes);
                // Only one charge was taken, for the second valid name.
                Assert.Equal(diamond - _app.Server.World.Misc.DiamondOfModifyNickName, PlayerManager.Instance.MyPlayer.Diamond);
                // With no diamonds left the third rename must be refused, and the nickname stays
                // 名字二.
                ServerPlayer.Diamond = 0;
                PlayerController.Instance.ModifyNickName("名字三");
                Assert.True(PlayerApp.Step(() => codes.Count == names.Length + 1));
                Assert.Equal(EC.DiamondNotEnough, codes.Last());
                Assert.Equal("名字二", PlayerManager.Instance.MyPlayer.NickName);
            }
            finally
            {
                PlayerController.Instance.OnModifyNickName -= add;
                // Puts the server balance back to the client's value, since the test emptied the
                // server's diamonds.
                ServerPlayer.Diamond = PlayerManager.Instance.MyPlayer.Diamond;
            }
        }

        [Fact]
        public void CopyUserId_PutsItOnTheClipboard()
        {
            _app.Lobby();
            PlayerApp.Run("call HeadIcon OnClick", "->");
            PlayerApp.Run("call UIPlayerInfoHome OnClickID", "->");
            // The clipboard must hold exactly the user id as text.
            Assert.Equal(PlayerManager.MyUserId.ToString(), GUIUtility.systemCopyBuffer);
            Close("UIPlayerSpaceView");
        }

        [Fact]
        public void LoginAward_GivesCoinAndDiamondOnce()
        {
            _app.Lobby();
            var me = PlayerManager.Instance.MyPlayer;
            // Finished (again), as the next day's enter game makes it, whatever ran before.
            var mission = ServerPlayer.Missions["DailyLogin"];
            mission.State = MissionState.Finished;
            // Pushes the changed State field to the player's session so the client's mission copy
            // becomes Finished as well.
            GameServer.ClientSync.Update(_app.Server.World.SessionOf(PlayerManager.MyUserId), mission, "State", mission.State);
            Assert.True(PlayerApp.Step(() => me.Missions["DailyLogin"].State == MissionState.Finished));
            int coin = me.Coin, diamond = me.Diamond;
            var award = _app.Server.World.Missions["DailyLogin"];
            PlayerApp.Run("call UILobbyView OnClickBoard", "->");
            // The award button must read 领取 before it is taken.
            PlayerApp.Run("views", "m_label: 领取");
            PlayerApp.Run("call UILoginAwardView OnClickTakeAward", "->");
            PlayerApp.Run("views", "_coinLabel: " + (coin + award.Coin));
            Assert.Equal(diamond + award.Diamond, me.Diamond);
            Assert.Equal(MissionState.Taked, me.Missions["DailyLogin"].State);
            // A second take is refused with 奖励已经领取, and the server's coin shows that only one
            // payment was made.
            PlayerApp.Run("call UILoginAwardView OnClickTakeAward", "->");
            PlayerApp.Run("views", "奖励已经领取");
            Assert.Equal(coin + award.Coin, ServerPlayer.Coin);
            Close("UILoginAwardView");
        }

        [Fact]
        public void Growth_ListsScoreAndDivisionTables_AndItsHelp()
        {
            _app.Lobby();
            PlayerApp.Run("call UILobbyView OnClickGrow", "->");
            // The growth view opens with title 学徒, and its score table shows 100.
            var grow = PlayerApp.Run("views", "m_labTitle: 学徒");
            Assert.Contains("m_labScore: 100", grow);
            PlayerApp.Run("call UIGrowView OnClickDivHelp", "->");
            PlayerApp.Run("views", "[UIDivisionHelpView]");
            Close("UIDivisionHelpView");
            Close("UIGrowView");
        }

        [Fact]
        public void WorldNotice_ReachesEveryOnlinePlayer_AsTheMarquee()
        {
            _app.Lobby();
            // Notice returns 1, the number of online players it reached, which here is only this
            // client.
            Assert.Equal(1, _app.Server.World.Notice(WorldNotificationType.System, "今晚维护"));
            Assert.Equal(1, _app.Server.World.Notice(WorldNotificationType.System, "明早开服"));
            PlayerApp.Run("views", "_textUI: 今晚维护");
            // the second notice waits for the first and is shown after it
            PlayerApp.Run("views", "_textUI: 明早开服");
        }

        [Fact]
        public void Settings_SoundQualityAndLocation_AndQuitAsksFirst()
        {
            _app.Lobby();
            var me = PlayerManager.Instance.MyPlayer;
            PlayerApp.Run("call UILobbyView OnClickSetting", "->");
            PlayerApp.Run("call UISettingView OnMusicValueChange false", "->");
            // Turning music off sets the music source volume to 0; it is turned back on straight
            // after.
            Assert.Equal(0f, GameMusic.GetInstance().m_AudioSource.volume);
            PlayerApp.Run("call UISettingView OnMusicValueChange true", "->");
            PlayerApp.Run("call UISettingView OnQualityChange false", "->");
            // Turning quality off sets quality level 0; it is restored straight after.
            Assert.Equal(0, QualitySettings.GetQualityLevel());
            PlayerApp.Run("call UISettingView OnQualityChange true", "->");
            bool geo = me.EnabledGeoLocation;
            // Toggles location sharing, checks that the server record follows, then switches it
            // back to its first value.
            Do("call UISettingView OnGeoChange " + !geo, () => me.EnabledGeoLocation != geo);
            Assert.Equal(!geo, ServerPlayer.EnabledGeoLocation);
            Do("call UISettingView OnGeoChange " + geo, () => me.EnabledGeoLocation == geo);

            PlayerApp.Run("call UISettingView OnClickQuit", "->");
            PlayerApp.Run("views", "确定要退出游戏吗");
            // Cancelling the quit prompt keeps the game running so that the lobby can be checked.
            PlayerApp.Run("call ConfirmDialogView OnClickCancel", "->");
            Close("UISettingView");
            PlayerApp.Run("views", "[UILobbyView]");
        }

        [Fact]
        public void Share_ShowsAndCopiesTheShareUrl()
        {
            _app.Lobby();
            PlayerApp.Run("call UILobbyView OnClickBtnShare", "->");
            // The share view and the clipboard both carry a sharer= parameter with the player's
            // user id.
            PlayerApp.Run("views", "sharer=" + PlayerManager.MyUserId);
            Assert.Contains("sharer=" + PlayerManager.MyUserId, GUIUtility.systemCopyBuffer);
            Close("UIShareView");
        }

        [Fact]
        public void ComplainAdviceBugReport_EmptyRefused_RecordedOnce_ThenCooldown()
        {
            _app.Lobby();
            var complaints = _app.Server.World.Complaints;
            // Clears the complaint cooldown so the first submission goes through.
            ServerPlayer.ComplainCdExpiredTime = DateTime.MinValue;
            int count = complaints.Count;
            PlayerApp.Run("call UILobbyView OnClickSetting", "->");
            PlayerApp.Run("call UISettingView OnClickAdvice", "->");
            // Committing with an empty input is refused, which the count check below confirms by
            // rising only once.
            PlayerApp.Run("call UIAdviceView OnClickCommit", "->");
            PlayerApp.Run("set UIAdviceView inputField 多加地图", "ok");
            PlayerApp.Run("call UIAdviceView OnClickCommit", "->");
            PlayerApp.Run("views", "感谢您的反馈");
            Assert.Equal(count + 1, complaints.Count);
            Assert.Equal(ComplainReason.Advice, complaints.Last().Reason);

            PlayerApp.Run("call UISettingView OnClickReprotBug", "->");
            PlayerApp.Run("set UIBugReportView inputField 卡住了", "ok");
            // The bug report comes straight after the advice, so the cooldown refuses it with
            // 举报太频繁 and nothing is recorded.
            PlayerApp.Run("call UIBugReportView OnClickCommit", "->");
            PlayerApp.Run("views", "举报太频繁");
            Assert.Equal(count + 1, complaints.Count);
            PlayerApp.Run("call UIBugReportView OnClickCancel", "->");
            Close("UISettingView");

            // Cleared again so that the complaint about the other role is accepted.
            ServerPlayer.ComplainCdExpiredTime = DateTime.MinValue;
            var other = OtherRole();
            Show("UIPlayerInfoView");
            PlayerApp.Run("call UIPlayerInfoView Refresh " + other.UserId, "->");
            PlayerApp.Run("call UIPlayerInfoView OnClickComplain", "->");
            // The Ad toggle is what makes the recorded reason AdMessageHarass.
            PlayerApp.Run("set UIComplainView Ad true", "ok");
            Do("call UIComplainView OnClickSumit", () => complaints.Count == count + 2);
            Assert.Equal(other.UserId, complaints.Last().TargetId);
            Assert.Equal(ComplainReason.AdMessageHarass, complaints.Last().Reason);
            Assert.True(PlayerApp.Step(() => !PlayerApp.Run("views", "[").Contains("[UIComplainView]")));
            Close("UIPlayerInfoView");
        }

        [Fact]
        public void CallsWithNoScreen_RecommendPlayers_LeaveGame()
        {
            _app.Lobby();
            var other = OtherRole();
            Do("call PlayerController GetRecommendPlayers", () => PlayerController.Instance.RecommendPlayerInfos.Any(i => i.UserId == other.UserId));
            // The recommendations never include the player's own role.
            Assert.DoesNotContain(PlayerController.Instance.RecommendPlayerInfos, i => i.UserId == PlayerManager.MyUserId);

            // Leaving clears MyPlayer, and the server name goes back to empty.
            Do("call PlayerController LeaveGame", () => PlayerManager.Instance.MyPlayer == null);
            Assert.Equal("", PlayerController.Instance.ServerName);
            // Back in, as the lobby enters (the lobby's labels bind to the new MyPlayer when it opens again).
            Do("call PlayerController EnterGame Game1", () => PlayerManager.Instance.MyPlayer != null);
            // Entering the game opens the notice board, which is closed before the lobby is
            // reopened.
            PlayerApp.Run("views", "[UINoticeBoardView]");
            Close("UINoticeBoardView");
            Close("UILobbyView");
            Show("UILobbyView");
            PlayerApp.Run("views", "_nicknameLabel: " + PlayerManager.Instance.MyPlayer.NickName);
        }

        [Fact]
        public void FastEnterFight_OpensTheCompetitionSettle()
        {
            _app.Lobby();
            PlayerApp.Run("call UILobbyView OnClickFastEnterFight", "->");
            // The settle view must show 段位经验-300, and two clicks on next move through it until it
            // closes.
            PlayerApp.Run("views", "段位经验-300");
            PlayerApp.Run("call CompetitionModeSettleView OnClickNextToDivision", "->");
            PlayerApp.Run("call CompetitionModeSettleView OnClickNextToDivision", "->");
            Assert.True(PlayerApp.Step(() => !PlayerApp.Run("views", "[").Contains("[CompetitionModeSettleView]")));
        }
    }
}
