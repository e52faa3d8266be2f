/*
 * Runs the live player app through three kinds of checks. The first shows, checks, opens and hides
 * every view listed in the prefab config. The second confirms that Language.Init fills every
 * public static string and that the format strings accept their callers' argument counts. The
 * third confirms that chat pushed by the server reaches the channel for its ChatType. The UI tests
 * first move the shared _app to the lobby, then use PlayerApp.Step to pump frames until a
 * condition holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Models;
using Models.Msgs;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Tests
{
    public partial class PlayerFlowTests
    {
        [Fact]
        public void EveryViewInTheTable_LoadsAndInitialises_AndOpensAndCloses()
        {
            _app.Lobby();
            // Views whose open reads state only playing gives: a match round (UIMatchingView.Display), a fight
            // controller (UIFightSettlementView.DoOpenStart), a replay player (FightReplayView.DoOpenComplete).
            // They are checked as loaded and initialised, then dropped before they finish opening.
            var needsState = new[] { "UIMatchingView", "UIFightSettlementView", "FightReplayView" };
            // What a caller hands a view right after ShowView, before its open ends (UIMailTitleItem.OnClickReadMail).
            var handOver = new Dictionary<string, Action<UIBaseView>> { ["UIReadMailView"] = v => ((UIReadMailView)v).SetMail(new Mail { Content = "邮件", State = MailState.Read }) };
            // Each entry in the prefab table names one view, and each view is checked in turn.
            var table = JsonConvert.DeserializeObject<ViewManagerPrefabsData[]>(File.ReadAllText(Path.Combine(_app.ResourcesDir, "Config", "ViewManagerPrefabs.json")));
            // The private init flag is read by reflection to prove DoInit ran.
            var inited = typeof(UIBaseView).GetField("_isInited", BindingFlags.Instance | BindingFlags.NonPublic);
            var log = new StringWriter();
            // The real console writer is kept so the finally block can restore it after each
            // view's output has been captured.
            var console = Console.Out;
            // Failures are collected instead of asserted at once, so one broken view cannot hide
            // the others; they are all reported together at the end.
            var failures = new List<string>();
            foreach (var data in table)
            {
                bool started = false, completed = false, needsPlayState = needsState.Contains(data.Name);
                // The log is cleared so each view is judged only by what it wrote itself.
                log.GetStringBuilder().Clear();
                Console.SetOut(log);
                try
                {
                    // The view is hidden first so ShowView always starts from a closed view, even
                    // if an earlier test left it open.
                    UIViewManager.HidView(data.Name);
                    PlayerApp.Step(() => !UIViewManager.ViewIsShow(data.Name));
                    UIBaseView view = null;
                    // Only views in needsState may swallow a NullReferenceException; for any other
                    // view it reaches the outer catch as a failure.
                    try { view = UIViewManager.ShowView(data.Name, () => started = true, () => completed = true); }
                    catch (NullReferenceException) when (needsPlayState) { }
                    // If ShowView threw, view is still null, so the view is found among the
                    // manager's children, inactive ones included.
                    view = view ?? UIViewManager.GetInstance().GetComponentsInChildren<UIBaseView>(true).First(v => v.name == data.Name);
                    // Every public or SerializeField field of Component or GameObject type,
                    // declared from the view's class down to UIBaseView, must be assigned. The
                    // cast to UnityEngine.Object uses Unity's null check, so a destroyed object
                    // also counts as missing.
                    Assert.Empty(Fields(view.GetType()).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        && (typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(GameObject)) && (UnityEngine.Object)f.GetValue(view) == null).Select(f => f.Name));
                    Assert.True((bool)inited.GetValue(view), "DoInit");
                    if (needsPlayState)
                    {
                        // The half-opened view is destroyed at once so its open never runs on
                        // later frames.
                        UnityEngine.Object.DestroyImmediate(view.gameObject);
                        continue;
                    }
                    // The hand-over happens before stepping because the view's open reads it.
                    if (handOver.TryGetValue(data.Name, out var hand)) hand(view);
                    Assert.True(PlayerApp.Step(() => completed) && started && view.IsActive(), "open");
                    UIViewManager.HidView(data.Name);
                    Assert.True(PlayerApp.Step(() => !view.IsActive()), "close");
                    // Any logged exception fails the view even when every assertion passed.
                    Assert.DoesNotContain("Exception:", log.ToString());
                }
                catch (Exception e)
                {
                    failures.Add(data.Name + ": " + e + "\n" + log);
                }
                finally
                {
                    Console.SetOut(console);
                }
            }
            // The lobby is reopened so later tests start there.
            UIViewManager.ShowView("UILobbyView");
            Assert.True(failures.Count == 0, string.Join("\n", failures));
        }

        // The view's own fields, down to UIBaseView.
        static IEnumerable<FieldInfo> Fields(Type type) => type == typeof(UIBaseView) ? new FieldInfo[0]
            : type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Concat(Fields(type.BaseType));

        [Fact]
        public void LanguageInit_GivesEveryString_AndTheFormatsTakeTheirCallersArguments()
        {
            var fields = typeof(Language).GetFields(BindingFlags.Public | BindingFlags.Static);
            // Every field is nulled first so a value left by an earlier run cannot pass the check.
            foreach (var f in fields) f.SetValue(null, null);
            Language.Init();
            Assert.Empty(fields.Where(f => string.IsNullOrEmpty((string)f.GetValue(null))).Select(f => f.Name));
            // Each format with the number of arguments its string.Format caller in UI/src passes; every one shows.
            var formats = new[] { (Language.AgoDay, 1), (Language.DeleteFriendHint, 1), (Language.FireSkillOnOthers, 3), (Language.FireSkillOnSelf, 2),
                (Language.MailExpireTimeFormat, 1), (Language.MailRecvTimeFormat, 1), (Language.RankLevelHint, 1), (Language.RecvRoomInviteRequest, 1), (Language.RejectJoinRoom, 1) };
            foreach (var (format, count) in formats)
            {
                // A count of 3 gives "<0>", "<1>" and "<2>". A format without {2} fails Contains,
                // and one using {3} throws FormatException.
                var args = Enumerable.Range(0, count).Select(i => "<" + i + ">").ToArray();
                var text = string.Format(format, args);
                Assert.All(args, a => Assert.Contains(a, text));
            }
        }

        [Fact]
        public void ChatController_RoutesEachPushedMessage_ToTheChannelOfItsType()
        {
            _app.Lobby();
            // Each received message is recorded as its type and content, in arrival order.
            var got = new List<(ChatType, string)>();
            var world = ChatController.Instance.GetChatChannel(ChatType.World);
            var room = ChatController.Instance.GetChatChannel(ChatType.Room);
            var friends = (PrivateChatChannel)ChatController.Instance.GetChatChannel(ChatType.Player);
            Action<ChatMessage> onWorld = m => got.Add((ChatType.World, m.Content)), onRoom = m => got.Add((ChatType.Room, m.Content));
            // Private messages arrive through a new FriendSession, so the handler is attached when
            // the session is added.
            Action<PrivateChatChannel.FriendSession> onSession = s => s.OnRecvMessageEvent += m => got.Add((ChatType.Player, m.Content));
            world.OnRecvMessage += onWorld;
            room.OnRecvMessage += onRoom;
            friends.OnAddSession += onSession;
            try
            {
                // As the server pushes them, from senders this player has no session with yet.
                var session = _app.Server.World.Online.Values.Single();
                // Single() requires exactly one online client. The UserId 900000 plus the type
                // gives each message a distinct sender.
                var types = new[] { ChatType.World, ChatType.Player, ChatType.Room };
                foreach (var type in types)
                    session.Send(new ReceiveChatMessageMsg { Message = new ChatMessage { ChatType = type, Content = type.ToString(), Sender = new ChatContact { UserId = 900000 + (int)type, NickName = "对方" } } });
                PlayerApp.Step(() => got.Count >= types.Length);
                // One more engine step lets the queued handlers run before the order World,
                // Player, Room is compared.
                EngineLoop.Step();
                Assert.Equal(types.Select(t => (t, t.ToString())), got);
            }
            finally
            {
                // The handlers are removed so they do not outlive this test.
                world.OnRecvMessage -= onWorld;
                room.OnRecvMessage -= onRoom;
                friends.OnAddSession -= onSession;
            }
        }
    }
}
