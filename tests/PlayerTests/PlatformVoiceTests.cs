/*
 * Tests in the shared PlayerFlowTests fixture cover voice rooms, anti-addiction limits, real-name
 * refusal, resolution tables and audio volume, all driven through the booted player. Each test
 * first reaches the lobby through _app.Lobby(), which registers the account only once. It then
 * changes shared server, account, config or platform state and puts it back in a finally block, so
 * later tests on the same app see the defaults even after a failed assertion. PlayerApp.Step and
 * PlayerApp.Run pump engine frames until a condition or a view's text appears, giving up after 20
 * s.
 */
using System.Linq;
using AppCore;
using AppCore.Controllers;
using gcloud_voice;
using Models;
using UnityEngine;
using Xunit;

namespace Tests
{
    public partial class PlayerFlowTests
    {
        [Fact]
        public void Voice_JoinsARoom_MicAndSpeakerTogglesOpenAndCloseOnTheEngine_QuitCloses()
        {
            _app.Lobby();
            // The cast exposes RoomName, MicOpened and SpeakerOpened, which are read back to check
            // that each toggle reached the engine.
            var engine = (VoiceEngine)GCloudVoice.GetEngine();
            var voice = GVoice.GetInstance();
            // The toggles as a view holds them, their change events wired to OnValueChange.
            var holder = new GameObject("VoiceToggles");
            var mic = holder.AddComponent<GVoiceMicVol>();
            var speaker = holder.AddComponent<GVoiceSpeaker>();
            try
            {
                // The condition is always true, so this runs exactly one frame, since Step's
                // do-while runs at least once before checking.
                PlayerApp.Step(() => true);
                voice.EnterRoom("voice-test");
                // Entering a room opens the speaker and turns its toggle on; frames are stepped
                // until both show.
                Assert.True(PlayerApp.Step(() => engine.RoomName == "voice-test" && engine.SpeakerOpened && speaker.m_togSpeaker.isOn));

                mic.m_togVol.isOn = true;
                // OnValueChange is called directly after setting isOn, and the mic state is
                // checked with no frame stepped in between.
                mic.OnValueChange();
                Assert.True(engine.MicOpened);
                speaker.m_togSpeaker.isOn = false;
                speaker.OnValueChange();
                Assert.False(engine.SpeakerOpened || voice.IsSpeakerOpened() || speaker.m_togSpeaker.isOn);
                mic.m_togVol.isOn = false;
                mic.OnValueChange();
                Assert.False(engine.MicOpened);

                // The mic is reopened before quitting so the last assertion shows that QuitRoom
                // also closes an open mic.
                mic.m_togVol.isOn = true;
                mic.OnValueChange();
                voice.QuitRoom();
                Assert.True(PlayerApp.Step(() => engine.RoomName == null && voice.m_LastEnterRoom == ""));
                Assert.False(engine.MicOpened);
            }
            finally
            {
                // The toggles are destroyed here so they do not linger into later tests that share
                // this app.
                Object.DestroyImmediate(holder);
            }
        }

        [Fact]
        public void UnderageAccount_SeesTheHintAheadOfTheEnd_AndIsDisconnectedWhenTheTimeIsUp()
        {
            _app.Lobby();
            var server = _app.Server;
            var account = server.World.Accounts[AuthController.Instance.Account];
            var config = LiveController.Instance.ClientConfig;
            // Remembering whether the notice board was already showing lets the end hide only the
            // one this test's relogin brought up.
            bool notice = UIViewManager.ViewIsShow("UINoticeBoardView");
            // The curfew array is kept so the finally block can put it back; it is emptied below
            // so only the daily limit applies.
            var curfew = server.World.Misc.UnderageCannotLoginTimeRanges;
            // What the server's --anti-addiction and a minor's real name give, with a day of 6 s and no curfew.
            server.Settings.EnabledAntiAddiction = config.EnabledAntiAddiction = true;
            server.Settings.MinorDailyMinutes = 0.1;
            server.World.Misc.UnderageCannotLoginTimeRanges = new RangeTimeSpan[0];
            account.IsRealName = true;
            account.Age = 12;
            try
            {
                Login.LoginWithLastAccount();
                // Run waits for the ahead-of-time hint first, then for the expiry text, so both
                // have to appear in that order within each 20 s wait.
                PlayerApp.Run("views", Language.AntiAddictionAheadTime);
                PlayerApp.Run("views", Language.AntiAddictionExpired);
                Assert.True(AuthController.Instance.AntiAddictionRemainingTime == 0);
                // Confirming the expiry hint is what leads to the disconnected view checked next.
                PlayerApp.Run("call UIAntiAddictionHintView OnClickComfirm", "->");
                PlayerApp.Run("views", Language.NetworkDisconnected);
            }
            finally
            {
                // The settings go back in finally, with the daily limit set to 90 minutes, even
                // when an assertion above fails.
                server.Settings.EnabledAntiAddiction = config.EnabledAntiAddiction = false;
                server.Settings.MinorDailyMinutes = 90;
                server.World.Misc.UnderageCannotLoginTimeRanges = curfew;
                account.IsRealName = false;
                account.Age = 0;
            }
            // This runs only after the settings are restored, so confirming the dialog brings back
            // a lobby that has no anti-addiction hint.
            PlayerApp.Run("call ConfirmDialogView OnClickComfirm", "->");
            Assert.DoesNotContain("[UIAntiAddictionHintView]", PlayerApp.Run("views", "[UILobbyView]"));
            if (!notice)
            {
                UIViewManager.HidView("UINoticeBoardView");
            }
        }

        [Fact]
        public void UnderageAccount_LoggingInInsideTheCurfewOfMisc_IsRefusedWithItsHint()
        {
            _app.Lobby();
            var server = _app.Server;
            var account = server.World.Accounts[AuthController.Instance.Account];
            var config = LiveController.Instance.ClientConfig;
            var curfew = server.World.Misc.UnderageCannotLoginTimeRanges;
            // The curfew spans now minus one minute to now plus one minute, so the login below
            // falls inside it unless it takes over a minute.
            var now = System.DateTime.Now.TimeOfDay;
            // --anti-addiction, a real-named minor, and Misc's curfew around now.
            server.Settings.EnabledAntiAddiction = config.EnabledAntiAddiction = true;
            server.World.Misc.UnderageCannotLoginTimeRanges = new[] { new RangeTimeSpan { MinValue = now.Add(System.TimeSpan.FromMinutes(-1)), MaxValue = now.Add(System.TimeSpan.FromMinutes(1)) } };
            account.IsRealName = true;
            account.Age = 12;
            try
            {
                Login.LoginWithLastAccount();
                // The refusal keeps the login view up alongside the curfew text.
                Assert.Contains("[UILoginView]", PlayerApp.Run("views", Language.InUnderageCannotLoginTimeRanges));
                // The account never reaches the server's online table.
                Assert.False(server.World.Online.ContainsKey(account.Name));
            }
            finally
            {
                server.Settings.EnabledAntiAddiction = config.EnabledAntiAddiction = false;
                server.World.Misc.UnderageCannotLoginTimeRanges = curfew;
                account.IsRealName = false;
                account.Age = 0;
            }
            // With the settings restored, the hint is dismissed and a second login is expected to
            // reach the lobby, waiting until the login view has closed.
            PlayerApp.Run("call UIAntiAddictionHintView OnClickComfirm", "->");
            Login.LoginWithLastAccount();
            PlayerApp.Run("views", "[UILobbyView]", () => !UIViewManager.ViewIsShow("UILoginView"));
        }

        [Fact]
        public void PressPlatform_EmptyRealNameForm_IsRefusedSayingWhatWasWrong()
        {
            _app.Lobby();
            var platforms = PlatformManager.Instance;
            var platform = platforms.CurrentPlatform;
            var config = LiveController.Instance.ClientConfig;
            // Switching to PressPlatform with real-name authentication enabled makes login show
            // the real-name form.
            platforms.CurrentPlatform = new PressPlatform();
            config.EnabledAuthenticateRealName = true;
            try
            {
                Login.LoginWithLastAccount();
                PlayerApp.Run("views", "[UIAuthenticateRealNameView]");
                // The form is confirmed with its fields left empty.
                PlayerApp.Run("call UIAuthenticateRealNameView OnClickComfirm", "->");
                PlayerApp.Run("views", "实名认证失败: 姓名和身份证号不能为空");
                // Neither the client's flag nor the server's account may become real-named.
                Assert.False(AuthController.Instance.IsRealName || _app.Server.World.Accounts[AuthController.Instance.Account].IsRealName);
            }
            finally
            {
                platforms.CurrentPlatform = platform;
                config.EnabledAuthenticateRealName = false;
            }
            Close("UIAuthenticateRealNameView");
        }

        [Fact]
        public void Resolution_LevelsAndWindowChecks_FollowTheScreen()
        {
            _app.Lobby();
            Assert.Equal(new[] { "1280x720", "1600x900", "1920x1080" }, ResolutionManager.GetResolutionKeys());
            Assert.Equal("1600x900", ResolutionManager.GetResolutionByLevel(1));
            // Level 1 gives the middle key and level 7 gives the smallest, as the keys are listed
            // above.
            Assert.Equal("1280x720", ResolutionManager.GetResolutionByLevel(7));
            Assert.True(ResolutionManager.CheckValidResolution(ResolutionManager.GetResolutionValue("1600x900"), false));
            // The same maximum value fails with false and passes with true, and a zero width fails
            // even with true.
            Assert.False(ResolutionManager.CheckValidResolution(ResolutionManager.MaxResolutionValue, false));
            Assert.True(ResolutionManager.CheckValidResolution(ResolutionManager.MaxResolutionValue, true));
            Assert.False(ResolutionManager.CheckValidResolution(new ResolutionValue(0, 720), true));
            var window = ResolutionManager.GetSuitableWindowResolution();
            // The suitable window is one pixel smaller each way than the 1600x900 entry.
            Assert.Equal((1599, 899), (window.Width, window.Height));
            var design = ScreenResolution.GetHorizontalScreenSize();
            Assert.Equal((1152, 648), (design.Width, design.Height));
        }

        [Fact]
        public void Audio_MusicPlaysAndMutes_LoopedEffectsStopWithTheLastCaller_SourcesFollowTheVolume()
        {
            _app.Lobby();
            var music = GameMusic.GetInstance().m_AudioSource;
            // The lobby has already started background music with a clip.
            Assert.True(music.isPlaying && music.clip != null);
            var holder = new GameObject("Sounds");
            var template = new GameObject("LoopPlayer");
            template.AddComponent<AudioSource>();
            var effects = holder.AddComponent<EffectSound>();
            effects.m_LoopAudioPlayer = template;
            effects.Init();
            var source = new GameObject("Source");
            source.AddComponent<AudioSource>();
            source.AddComponent<AudioCtrler>();
            try
            {
                effects.LoopPlayer("Art/Music/bg");
                // The same clip is requested by two callers.
                effects.LoopPlayer("Art/Music/bg");
                // Single requires exactly one looping source, so the second request reused the
                // first player.
                var loop = holder.GetComponentsInChildren<AudioSource>().Single(s => s.loop);
                effects.StopLoopPlayer("Art/Music/bg");
                // After one stop the loop keeps playing for the remaining caller, and only the
                // second stop ends it.
                Assert.True(loop.isPlaying);
                effects.StopLoopPlayer("Art/Music/bg");
                Assert.False(loop.isPlaying);

                // Zero volumes have to reach the music, the AudioCtrler source and the loop player
                // with no frame stepped.
                CustomConfig.MusicVolume = 0;
                CustomConfig.SoundVolume = 0;
                Assert.Equal(0f, music.volume);
                Assert.Equal(0f, source.GetComponent<AudioSource>().volume);
                Assert.Equal(0f, loop.volume);
            }
            finally
            {
                CustomConfig.MusicVolume = 1;
                CustomConfig.SoundVolume = 1;
                Object.DestroyImmediate(holder);
                Object.DestroyImmediate(template);
                Object.DestroyImmediate(source);
            }
            // Setting MusicVolume back to 1 in finally restores the music source's volume.
            Assert.Equal(1f, music.volume);
        }
    }
}
