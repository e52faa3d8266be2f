/*
 * Drives the app's views through PlayerApp text commands, the way a user's clicks, toggles,
 * dropdowns and typing would, and checks the effect on the server's player, the chat controller,
 * the voice engine or another raw client. Run sends a command and checks its reply; Step waits for
 * a condition to hold. Each test closes the views or room it opened.
 */
using System;
using AppCore;
using gcloud_voice;
using Models;
using Models.Msgs;
using Xunit;

namespace Tests
{
    // The views' toggles, checkboxes, dropdowns and inputs, used as the user does, reach the view methods their prefabs wire.
    public partial class PlayerFlowTests
    {
        [Fact]
        public void ChatOpenedFromTheLobby_SendsAtOnce_AndItsTabsSwitchTheChannel()
        {
            using var other = new RawPlayer(_app.Server, "tabsA");
            CreateRoom();
            _app.Server.World.LastWorldChat.Clear();
            PlayerApp.Run("call UILobbyView OnClickChat", "->");
            PlayerApp.Run("set UIChatView _input 开门见山", "ok");
            // Sending from the chat opened in the lobby goes out on the World channel, and the
            // other client receives it.
            PlayerApp.Run("call ChatTextInput OnClickSendButton", "->");
            var message = other.Wait<ReceiveChatMessageMsg>().Message;
            Assert.Equal((ChatType.World, "开门见山"), (message.ChatType, message.Content));
            // The tab names differ from the channel types: Friend selects the Player channel.
            foreach (var (tab, type) in new[] { ("Room", ChatType.Room), ("Friend", ChatType.Player), ("World", ChatType.World) })
            {
                PlayerApp.Run($"set UIChatView {tab} true", "ok");
                Assert.Equal(type, ChatController.Instance.ActivedChannel.ReceiverType);
            }
            PlayerApp.Run("call UIChatView Close", "->");
            LeaveRoom();
        }

        [Fact]
        public void SettingsCheckboxes_AndTheProfilesSexAgeAndMemo_ActWhenUsed()
        {
            _app.Lobby();
            PlayerApp.Run("call UILobbyView OnClickSetting", "->");
            var settings = new Func<object>[] { () => CustomConfig.SoundVolume, () => CustomConfig.MusicVolume, () => CustomConfig.QualityLevel, () => CustomConfig.Geo };
            // Each checkbox is clicked twice: the first click must change its setting and the
            // second must restore the value read before.
            for (int i = 0; i < settings.Length; i++)
            {
                var was = settings[i]();
                PlayerApp.Run($"click SlideCheckbox#{i + 1}", "ok");
                Assert.True(PlayerApp.Step(() => !Equals(was, settings[i]())), "checkbox " + (i + 1));
                PlayerApp.Run($"click SlideCheckbox#{i + 1}", "ok");
                Assert.True(PlayerApp.Step(() => Equals(was, settings[i]())), "checkbox " + (i + 1));
            }
            Close("UISettingView");

            PlayerApp.Run("call HeadIcon OnClick", "->");
            PlayerApp.Run("call UIPlayerInfoHome OnClickModify", "->");
            PlayerApp.Run("views", "[UIModifyPlayerInfoView]");
            // Sex and age are picked to differ from the server's current values, so the change can
            // be seen.
            var sex = ServerPlayer.Sex == Sex.Male ? Sex.Female : Sex.Male;
            PlayerApp.Run($"set UIModifyPlayerInfoView {sex} true", "ok");
            Assert.True(PlayerApp.Step(() => ServerPlayer.Sex == sex));
            int age = ServerPlayer.Age == 30 ? 31 : 30;
            // The age dropdown is zero-based from age 1, so age 30 is index 29.
            PlayerApp.Run($"set UIModifyPlayerInfoView m_comboxAge {age - 1}", "ok");
            Assert.True(PlayerApp.Step(() => ServerPlayer.Age == age));
            Close("UIModifyPlayerInfoView");
            PlayerApp.Run("set UIPlayerSpaceView m_edtMem 控件都接好了", "ok");
            Assert.True(PlayerApp.Step(() => ServerPlayer.Signature == "控件都接好了"));
            Close("UIPlayerSpaceView");
        }

        [Fact]
        public void RoomVoice_TheSpeakerToggleShowsTheEnginesState_AndTheMicAndSpeakerToggle()
        {
            var engine = (VoiceEngine)GCloudVoice.GetEngine();
            // As on a fresh start: GVoice's speaker is off until a room's voice is joined.
            GVoice.GetInstance().CloseSpeaker();
            CreateRoom();
            Assert.True(PlayerApp.Step(() => engine.RoomName == MyRoom.VoiceName && GVoice.GetInstance().IsSpeakerOpened()));
            Assert.Contains("m_togSpeaker (toggle): True\n  _textUI: 关闭声音", PlayerApp.Run("views", "[UIRoomView]").Replace("\r", ""));
            // m_togVol drives the engine's microphone and m_togSpeaker its speaker; setting them
            // to opposite values shows each acts alone.
            PlayerApp.Run("set UIRoomView m_togVol true", "ok");
            PlayerApp.Run("set UIRoomView m_togSpeaker false", "ok");
            Assert.True(engine.MicOpened && !engine.SpeakerOpened && !GVoice.GetInstance().IsSpeakerOpened());
            PlayerApp.Run("set UIRoomView m_togVol false", "ok");
            PlayerApp.Run("set UIRoomView m_togSpeaker true", "ok");
            Assert.True(!engine.MicOpened && engine.SpeakerOpened);
            LeaveRoom();
        }

        [Fact]
        public void RemovingAFriend_WhoseMessagesAreUnread_TurnsTheLobbysRedDotOff()
        {
            _app.Lobby();
            // What earlier tests' senders left unread is read first: focusing a session reads it.
            var channel = (PrivateChatChannel)ChatController.Instance.GetChatChannel(ChatType.Player);
            // Focusing every private session and then clearing focus marks earlier messages read,
            // so the red dot starts off.
            foreach (var session in channel.Sessions.Values) session.IsFocus = true;
            channel.CancelFocusAnySession();
            PlayerApp.Run("views", "privateChatHint (red dot): off");
            using var other = Befriend("unreadR");
            other.Send(new SendChatToPlayerMsg { ReceiverId = MyUserId, Content = "在吗" });
            PlayerApp.Run("views", "privateChatHint (red dot): on");
            PlayerApp.Run("call UIViewManager ShowView UIPlayerInfoView", "->");
            PlayerApp.Run("call UIPlayerInfoView Refresh " + other.UserId, "->");
            PlayerApp.Run("views", "Label: " + Language.DeleteFriend);
            // As the player is already a friend the button reads DeleteFriend, so this click, once
            // confirmed, removes the friend, and the dot goes off with the message still unread.
            PlayerApp.Run("call UIPlayerInfoView OnClickAddFriend", "->");
            PlayerApp.Run("call ConfirmDialogView OnClickComfirm", "->");
            PlayerApp.Run("views", "privateChatHint (red dot): off", () => !FriendManager.Instance.Friends.ContainsKey(other.UserId));
            PlayerApp.Run("call UIPlayerInfoView Close", "->");
        }
    }
}
