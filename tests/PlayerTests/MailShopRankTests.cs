/*
 * Mail, shop and rank flows, run both through the views and directly through MailManager,
 * ShopManager and ScoreRankManager, with the client's Me checked against the server session's
 * Player. Got and Answer turn each manager's reply event into a return value: Answer clears _code,
 * sends the request, and steps until a hooked event fills _code. Tests that hook events unhook
 * them in finally, and tests that add players remove them, because the managers and the world are
 * shared with later tests. SetBalance writes coin and diamond on both sides so that price checks
 * start from known numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppCore;
using GameServer;
using Models;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Mail, ranks and shop: the views and managers against the server stand-in.
    public partial class PlayerFlowTests
    {
        /// <summary>
        /// Null means no reply has arrived yet; Got sets it and Answer clears it before each send.
        /// </summary>
        int? _code;

        /// <summary>
        /// Read anew on every use, so it is null between leaving and re-entering the game.
        /// </summary>
        static Player Me => PlayerManager.Instance.MyPlayer;
        /// <summary>
        /// Looks the session up by Me's user id, so it needs Me to be set.
        /// </summary>
        Session MySession => _app.Server.World.SessionOf(Me.UserId);

        /// <summary>
        /// Matches the managers' reply event signature and ignores the sender.
        /// </summary>
        void Got(object manager, int code) => _code = code;

        // Sends through a manager whose reply event the test hooked to Got, and steps until the reply's code arrives.
        int Answer(Func<int> send)
        {
            _code = null;
            // ErrorCodes.OK only means the request was sent; the server's code comes later through
            // the event.
            Assert.Equal(ErrorCodes.OK, send());
            Assert.True(PlayerApp.Step(() => _code.HasValue));
            // The wait above has ensured that a value is present.
            return _code.Value;
        }

        // The player's coin and diamond on the server, and by ClientSync on the client.
        void SetBalance(int coin, int diamond)
        {
            var s = MySession;
            s.Player.Coin = coin;
            s.Player.Diamond = diamond;
            // The server fields are set first, then pushed to the client, and the wait holds until
            // the client shows both numbers.
            ClientSync.Update(s, s.Player, nameof(Player.Coin), coin);
            ClientSync.Update(s, s.Player, nameof(Player.Diamond), diamond);
            Assert.True(PlayerApp.Step(() => Me.Coin == coin && Me.Diamond == diamond));
        }

        // Another role of the server's world, for the rankings.
        Player AddPlayer(string nickName, int score, int divisionExp)
        {
            // A bare player with no session, so it shows up only where ranks are read from the
            // world.
            var player = new Player { UserId = _app.Server.World.NewUserId(), NickName = nickName, Score = score, DivisionExp = divisionExp };
            _app.Server.World.Players.Add(player.UserId, player);
            return player;
        }

        /// <summary>
        /// Reads the m_labNickName text of each row, in display order.
        /// </summary>
        static List<string> Names(GameObject list) => Enumerable.Range(0, list.transform.childCount)
            .Select(i => list.transform.GetChild(i).GetComponentsInChildren<Text>().First(t => t.name == "m_labNickName").text).ToList();

        [Fact]
        public void Mail_WelcomeMailLightsTheRedDot_ReadTakeAndDeleteThroughTheMailViews()
        {
            // The welcome mail is unread on entry, so the lobby's mail button shows its red dot.
            Assert.Contains("mailBtnHint (red dot): on", _app.Lobby());
            int coin = Me.Coin, diamond = Me.Diamond;
            PlayerApp.Run("call UIViewManager ShowView UIMailView", "UIMailView");
            PlayerApp.Run("views", "_status: 未读");
            PlayerApp.Run("call UIMailTitleItem OnClickReadMail", "->");
            // Reading the mail must both set it to Read and turn off the red dot.
            PlayerApp.Run("views", "mailBtnHint (red dot): off", () => Me.Mails.Values.Single().State == MailState.Read);
            PlayerApp.Run("call UIReadMailView OnClickTakeAttachments", "->");
            // The welcome attachments give 200 coin and 20 diamond; the trailing newline makes the
            // label match the exact value rather than a prefix of a longer number.
            PlayerApp.Run("views", $"_coinLabel: {coin + 200}\n", () => Me.Diamond == diamond + 20);
            PlayerApp.Run("call UIReadMailView OnClickTakeAttachments", "->");
            // A second take is refused with 邮件附件已经领取, and the balances do not change.
            PlayerApp.Run("views", "邮件附件已经领取");
            Assert.Equal((coin + 200, diamond + 20), (Me.Coin, Me.Diamond));
            Close("UIReadMailView");
            // Marks the item for deletion, then deletes the marked mail through the view.
            PlayerApp.Run("call UIMailTitleItem OnClickDelete True", "->");
            PlayerApp.Run("call UIMailView OnClickDelete", "->");
            // No mail titles remain in the view, and the server's mail list is empty too.
            Assert.DoesNotContain("_title:", PlayerApp.Run("views", "[UIMailView]", () => Me.Mails.Count == 0));
            Assert.Empty(MySession.Player.Mails);
            Close("UIMailView");
        }

        [Fact]
        public void Mail_AfterADropAndReconnect_ShowsOnce_UnderANewSyncId_AndFollowsItsState()
        {
            _app.Lobby();
            // A mail with no coin and no diamond attached, sent while the player is online.
            var mail = _app.Server.World.SendMail(MySession, "断线邮件", "重连后只有一封", 0, 0);
            Assert.True(PlayerApp.Step(() => Me.Mails.ContainsKey(mail.MailId)));
            long old = mail.SyncId;
            // Drops the connection; confirming the disconnect dialog reconnects and syncs again.
            PlayerApp.Run("drop", "dropped");
            PlayerApp.Run("views", Language.NetworkDisconnected);
            PlayerApp.Run("call ConfirmDialogView OnClickComfirm", "->");
            Assert.True(PlayerApp.Step(() => Me?.Mails.ContainsKey(mail.MailId) == true));
            PlayerApp.Run("call UIViewManager ShowView UIMailView", "UIMailView");
            // The mail title must appear on exactly one line of the dump, so the reconnect did not
            // duplicate the mail.
            Assert.Single(PlayerApp.Run("views", "_title: 断线邮件").Split('\n'), l => l.Contains("断线邮件"));
            // The server gave the mail a new sync id on reconnect.
            Assert.NotEqual(old, mail.SyncId);
            // Before the new sync id the mail's read state went to the copy held from before the drop; the lobby's red dot follows the new one.
            var unread = UnityEngine.Object.FindObjectOfType<UnreadMailCountWatcher>();
            int count = unread.UnreadMailCount;
            Assert.Equal(ErrorCodes.OK, MailManager.Instance.ReadMail(mail.MailId));
            // Both the mail's state and the lobby watcher's unread count follow the read, the
            // count falling by one.
            Assert.True(PlayerApp.Step(() => Me.Mails[mail.MailId].State == MailState.Read && unread.UnreadMailCount == count - 1));
            Assert.Equal(ErrorCodes.OK, MailManager.Instance.DeleteMail(mail.MailId));
            Assert.True(PlayerApp.Step(() => !Me.Mails.ContainsKey(mail.MailId)));
            Close("UIMailView");
        }

        [Fact]
        public void Ranks_ScoreAndDivisionListTheServersPlayersInOrder_ThroughUIRankView()
        {
            _app.Lobby();
            // 榜甲 leads on score and 榜乙 leads on division experience, so the two lists must order
            // them the opposite way.
            var first = AddPlayer("榜甲", 1400, 10);
            var second = AddPlayer("榜乙", 1300, 90);
            try
            {
                PlayerApp.Run("call UILobbyView OnClickRank", "->");
                var view = UIViewManager.GetInstance().GetComponentsInChildren<UIRankView>().First();
                Assert.True(PlayerApp.Step(() => Names(view.m_ScoreList).Contains("榜乙")));
                var names = Names(view.m_ScoreList);
                // The score list puts 榜甲 first, then 榜乙, then the player.
                Assert.True(names.IndexOf("榜甲") < names.IndexOf("榜乙") && names.IndexOf("榜乙") < names.IndexOf(Me.NickName));
                // The player's own rank row shows the 1-based position of the player in that list.
                Assert.Equal((names.IndexOf(Me.NickName) + 1).ToString(), view.m_MyRankScoreItem.m_Index.text);
                // Switches the view to the division list, which loads on its own.
                PlayerApp.Run("call UIRankView OnDivCurChange True", "->");
                Assert.True(PlayerApp.Step(() => Names(view.m_DivList).Contains("榜乙")));
                names = Names(view.m_DivList);
                Assert.True(names.IndexOf("榜乙") < names.IndexOf("榜甲"));
                Close("UIRankView");
            }
            finally
            {
                // The added players are removed even if an assertion fails, so later rankings are
                // not affected.
                _app.Server.World.Players.Remove(first.UserId);
                _app.Server.World.Players.Remove(second.UserId);
            }
        }

        [Fact]
        public void Shop_BuysGoodsThroughUIShopView_AndTheLabelFollows()
        {
            _app.Lobby();
            int coin = Me.Coin, roses = Me.Materials.Values.Count(m => m.DefineName == "Rose");
            PlayerApp.Run("call UIViewManager ShowView UIShopView", "UIShopView");
            var shop = UIViewManager.GetInstance().GetComponentsInChildren<UIShopView>().First();
            // Buys one Rose directly on the item, the same as its buy button does.
            shop.GetComponentsInChildren<UIGoodItem>().Single(i => i.Define.Name == "Rose").OnClickBuy();
            // The coin label drops by 100, Rose's price, and one more Rose appears among the
            // materials.
            PlayerApp.Run("views", $"_coinLabel: {coin - 100}\n", () => Me.Materials.Values.Count(m => m.DefineName == "Rose") == roses + 1);
            PlayerApp.Run("views", "购买成功");
            // The server charged the same 100 coin.
            Assert.Equal(coin - 100, MySession.Player.Coin);
            Close("UIShopView");
        }

        [Fact]
        public void MailRules_AttachmentsTakenOnce_ReadKeepsTaken_UnknownOrDeletedMailRefused()
        {
            _app.Lobby();
            // Attaches 10 coin and 1 diamond to the mail.
            var mail = _app.Server.World.SendMail(MySession, "测试邮件", "附件只能领一次", 10, 1);
            Assert.True(PlayerApp.Step(() => Me.Mails.ContainsKey(mail.MailId)));
            var manager = MailManager.Instance;
            manager.OnReadMail += Got;
            manager.OnTakeMailAttachments += Got;
            manager.OnDeleteMail += Got;
            try
            {
                int coin = Me.Coin, diamond = Me.Diamond, id = mail.MailId;
                Assert.Equal(EC.Success, Answer(() => manager.TakeMailAttachments(id)));
                Assert.True(PlayerApp.Step(() => Me.Coin == coin + 10 && Me.Diamond == diamond + 1 && Me.Mails[id].State == MailState.HasTaken));
                // The second take is refused as already taken.
                Assert.Equal(EC.MailAttachmentsTaken, Answer(() => manager.TakeMailAttachments(id)));
                Assert.Equal(EC.Success, Answer(() => manager.ReadMail(id)));
                // Reading after taking keeps the server mail at HasTaken rather than Read.
                Assert.Equal(MailState.HasTaken, mail.State);
                Assert.Equal((coin + 10, diamond + 1), (MySession.Player.Coin, MySession.Player.Diamond));
                Assert.Equal(EC.Success, Answer(() => manager.DeleteMail(id)));
                Assert.True(PlayerApp.Step(() => !Me.Mails.ContainsKey(id)));
                // Once the mail is deleted, reading, taking and deleting all come back as
                // MailNotExists.
                foreach (var send in new Func<int>[] { () => manager.ReadMail(id), () => manager.TakeMailAttachments(id), () => manager.DeleteMail(id) })
                {
                    Assert.Equal(EC.MailNotExists, Answer(send));
                }
                // The refused calls paid nothing more than the first take.
                Assert.Equal(coin + 10, Me.Coin);
            }
            finally
            {
                manager.OnReadMail -= Got;
                manager.OnTakeMailAttachments -= Got;
                manager.OnDeleteMail -= Got;
            }
        }

        [Fact]
        public void ShopRules_PriceAndBalanceChecked_NothingGivenWhenRefused()
        {
            _app.Lobby();
            var manager = ShopManager.Instance;
            manager.OnBuyGoodsByCoin += Got;
            manager.OnBuyGoodsByDiamond += Got;
            int coin = Me.Coin, diamond = Me.Diamond, materials = Me.Materials.Count;
            try
            {
                // Each balance is one short: Rose costs 100 coin, and Ring costs 50 diamond, as
                // the purchases below that empty 100 and 50 show.
                SetBalance(99, 49);
                Assert.Equal(EC.CoinNotEnough, Answer(() => manager.BuyGoodsByCoin("Rose")));
                Assert.Equal(EC.DiamondNotEnough, Answer(() => manager.BuyGoodsByDiamond("Ring")));
                // Rose is not sold for diamond, so this is an invalid argument, as is goods with
                // an unknown name.
                Assert.Equal(EC.InvalidArg, Answer(() => manager.BuyGoodsByDiamond("Rose")));
                Assert.Equal(EC.InvalidArg, Answer(() => manager.BuyGoodsByCoin("NoSuchGoods")));
                // Refused purchases change nothing on the server: not the coin, the diamond or the
                // materials.
                Assert.Equal((99, 49, materials), (MySession.Player.Coin, MySession.Player.Diamond, MySession.Player.Materials.Count));
                // Exact prices now, so both purchases succeed and leave 0 coin and 0 diamond.
                SetBalance(100, 50);
                Assert.Equal(EC.Success, Answer(() => manager.BuyGoodsByCoin("Rose")));
                Assert.Equal(EC.Success, Answer(() => manager.BuyGoodsByDiamond("Ring")));
                Assert.True(PlayerApp.Step(() => Me.Coin == 0 && Me.Diamond == 0 && Me.Materials.Count == materials + 2));
                // The two new materials come after the old ones and are Ring and Rose.
                Assert.Equal(new[] { "Ring", "Rose" }, Me.Materials.Values.Skip(materials).Select(m => m.DefineName).OrderBy(n => n));
            }
            finally
            {
                // Restores the balance read at the start before the events are unhooked.
                SetBalance(coin, diamond);
                manager.OnBuyGoodsByCoin -= Got;
                manager.OnBuyGoodsByDiamond -= Got;
            }
        }

        [Fact]
        public void RankRules_HighestFirst_TiesByUserId_TopByBest_UnchangedListKept()
        {
            _app.Lobby();
            var a = AddPlayer("名次甲", 1200, 0);
            var b = AddPlayer("名次乙", 1200, 0);
            // c is added at 1450, then its score drops to 100; the weekly list uses the current
            // score, while Top is expected to show the best, 1450.
            var c = AddPlayer("名次丙", 1450, 0);
            c.Score = 100;
            var manager = ScoreRankManager.Instance;
            Action<ScoreRankManager, int, ScoreRankType> got = (m, code, type) => _code = code;
            manager.OnGetRanks += got;
            try
            {
                Func<ScoreRankType, List<int>> ids = type =>
                {
                    Assert.Equal(EC.Success, Answer(() => manager.GetRanks(type)));
                    var ranks = manager.TypedRanks[type];
                    // Places run 1 to n in list order, and the player's own rank entry carries the
                    // place it has in the list.
                    Assert.Equal(Enumerable.Range(1, ranks.Count), ranks.Select(r => r.Place));
                    Assert.Equal(ranks.Single(r => r.UserId == Me.UserId).Place, manager.TypedMyRanks[type].Place);
                    return ranks.Select(r => r.UserId).ToList();
                };
                var week = ids(ScoreRankType.ThisWeek);
                // a and b tie at 1200, and the tie goes by user id, which puts a before b; c, at
                // 100, comes after both.
                Assert.True(week.IndexOf(a.UserId) < week.IndexOf(b.UserId) && week.IndexOf(b.UserId) < week.IndexOf(c.UserId));
                var kept = manager.TypedRanks[ScoreRankType.ThisWeek];
                ids(ScoreRankType.ThisWeek);
                // Asking again with nothing changed keeps the same list object.
                Assert.Same(kept, manager.TypedRanks[ScoreRankType.ThisWeek]);
                var top = ids(ScoreRankType.Top);
                Assert.True(top.IndexOf(c.UserId) < top.IndexOf(a.UserId));
                Assert.Equal(1450, manager.TypedRanks[ScoreRankType.Top][top.IndexOf(c.UserId)].Score);
                // Raising b to 1300 breaks the tie and puts b ahead of a.
                b.Score = 1300;
                week = ids(ScoreRankType.ThisWeek);
                Assert.True(week.IndexOf(b.UserId) < week.IndexOf(a.UserId));
            }
            finally
            {
                manager.OnGetRanks -= got;
                foreach (var p in new[] { a, b, c })
                {
                    _app.Server.World.Players.Remove(p.UserId);
                }
            }
        }
    }
}
