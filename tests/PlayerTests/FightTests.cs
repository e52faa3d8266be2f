/*
 * Drives the client through matchmaking and the tile-linking fight. Typed commands go through
 * PlayerApp.Run and frames advance through PlayerApp.Step, while the test server's World is read
 * and changed directly. QuickMatchToTheBoard takes a player from the lobby to the battling state,
 * and LinkAPair clears one pair on the player's own grid. BackToLobby closes the mode chooser so
 * the next test starts in the lobby. All tests share the _app fixture and FightManager's
 * controller, which is null whenever no fight is running. Each test therefore ends its fight by
 * winning, quitting or timing out, then returns to the lobby that later tests expect.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using AppCore;
using Common;
using GameServer;
using Models;
using Models.Msgs;
using Network;
using Xunit;

namespace Tests
{
    // Quick match and the fight, typed as a user does, against the server stand-in.
    public partial class PlayerFlowTests
    {
        /// <summary>
        /// Read anew on every use because it is null outside a fight; the waits below treat null as
        /// the sign that the fight is over.
        /// </summary>
        static AppCore.Controllers.IFightController Controller => FightManager.Instance.Controller;

        // From the lobby: quick match, stand-ins fill the round at once, the board opens; the ready countdown is cut short.
        // (A map given is asked for directly: the view picks with or without props at random.)
        Fight QuickMatchToTheBoard(string map = null)
        {
            _app.Lobby();
            // Zero fill time makes the server complete the round with a robot at once instead of
            // waiting for a second human.
            _app.Server.Settings.MatchFillSeconds = 0;
            PlayerApp.Run("call UILobbyView OnClickFight", "->");
            // OK here only means the request went out; the match itself is awaited by the board
            // wait below.
            if (map == null) PlayerApp.Run("call UIChooseFightModeView OnClickQuick", "->");
            else Assert.Equal(ErrorCodes.OK, FightMatchManager.Instance.StartQuickMatch(map));
            // Waits until the controller holds the player's own grid, then requires the dump to
            // show the opponent's checkerboard as well.
            var board = PlayerApp.Run("board", "[OthersCellCheckerboard", () => Controller?.MyLineGrid != null);
            Assert.Contains("[MyCellCheckerboard " + PlayerManager.Instance.MyPlayer.NickName + "]", board);
            var fight = _app.Server.World.FightOf(PlayerManager.MyUserId);
            // The one context that is not the player must be a robot, which shows that the zero
            // fill time took effect.
            Assert.True(UserIdHelper.IsRobot(fight.Contexts.Single(c => c.UserId != PlayerManager.MyUserId).UserId));
            // A deadline of now ends the ready countdown on the server's next pass, so the test
            // does not sit through the full countdown.
            fight.Deadline = DateTime.Now;
            // Clicks only count once the battling state is reached, so callers can link pairs as
            // soon as this returns.
            Assert.True(PlayerApp.Step(() => Controller.StateId == FightStateId.BattlingState));
            return fight;
        }

        // Clicks a linkable pair of the own board (found with the client's LinkChecker; after a stalemate, once the
        // reshuffled board is in) and waits for it to clear.
        static void LinkAPair()
        {
            var grid = Controller.MyLineGrid;
            (LinePoint a, LinePoint b) pair = default;
            Assert.True(PlayerApp.Step(() =>
            {
                // Rebuilt on every frame so that a board reshuffled after a stalemate is searched
                // as it now stands; only valid cells take part.
                var cells = Enumerable.Range(0, grid.RowCount).SelectMany(r => Enumerable.Range(0, grid.ColCount).Select(c => new LinePoint(r, c))).Where(p => grid.GetCell(p).IsValid).ToList();
                // Tries every ordered pair, and FirstOrDefault yields the default tuple when none
                // links; the check below reads that as "not yet" and steps another frame.
                pair = cells.SelectMany(a => cells.Select(b => (a, b))).FirstOrDefault(x => LinkChecker.Check(grid, x.a, x.b, new List<LinePoint>(), 3));
                return pair != default;
            }));
            // The count is taken before the clicks so that the wait can look for exactly two fewer
            // cells.
            int left = grid.ValidCellsCount;
            PlayerApp.Run($"click {pair.a.Row} {pair.a.Col}", "clicked");
            PlayerApp.Run($"click {pair.b.Row} {pair.b.Col}", "clicked");
            // A null controller also ends the wait, because clearing the last pair ends the fight
            // and drops the controller.
            Assert.True(PlayerApp.Step(() => Controller == null || Controller.MyLineGrid.ValidCellsCount == left - 2));
        }

        static void BackToLobby()
        {
            // Hides the mode chooser, then waits until it is gone and the views dump shows the
            // lobby again.
            UIViewManager.HidView("UIChooseFightModeView");
            PlayerApp.Run("views", "[UILobbyView]", () => !UIViewManager.ViewIsShow("UIChooseFightModeView"));
        }

        [Fact]
        public void QuickMatch_AgainstAStandIn_ClearsTheBoardPairByPair_AndShowsTheRankedResult()
        {
            var fight = QuickMatchToTheBoard();
            var me = _app.Server.World.Players[PlayerManager.MyUserId];
            // Raising the server score to at least 90 means the +20 for the win brings MaxScore to
            // at least 110, which is checked below for the map unlock.
            me.Score = Math.Max(me.Score, 90);
            // The dump's remaining time must start with "2:", which the regex reads as two minutes
            // and some seconds.
            Assert.Contains("RemainTime: 2:", PlayerApp.Run("views", "RemainTime:"));

            // Ends when the grid is empty or when the controller has gone because the fight
            // closed.
            while (Controller != null && Controller.MyLineGrid.ValidCellsCount > 0)
            {
                LinkAPair();
            }

            var result = PlayerApp.Run("views", "[SoloModeFightResultView]", () => Controller == null);
            // The player's row shows 16/16 cleared with +20, and the robot's row shows 0/16, a
            // combo of 0 and +5.
            Assert.Matches("nickname: " + me.NickName + "\\s+clear: 16/16[\\s\\S]*score: \\+20[\\s\\S]*clear: 0/16\\s+combo: 0/\\d+\\s+score: \\+5", result);
            // The last nickname in the result must be the second context's nickname.
            Assert.Equal(fight.Contexts[1].Nickname, result.Split('\n').Where(l => l.Contains("nickname:")).Last().Split(": ")[1].Trim());
            // 最高积分达到 ScoreOfMatchFight：竞技地图解锁记入设置（解锁界面只出现这一次）。
            Assert.True(PlayerManager.Instance.MyPlayer.MaxScore >= 110);
            // The unlock flag reaches the settings a few frames later, so it is stepped for rather
            // than read once.
            Assert.True(PlayerApp.Step(() => Common.Singleton<PlayerSettings>.Instance.Settings.CompotitionMapUnlocked));
            // The unlock view sits over the result and is hidden before the result's back button
            // is clicked.
            UIViewManager.HidView("UIUnlockAchievementView");
            PlayerApp.Run("call SoloModeFightResultView OnClickBackToLobby", "->");
            PlayerApp.Step(() => !UIViewManager.ViewIsShow("SoloModeFightResultView"));
            BackToLobby();
        }

        [Fact]
        public void Fight_TimeRunsOut_TheUnionWithFewerTilesLeftWins()
        {
            var fight = QuickMatchToTheBoard();
            LinkAPair();
            // Ending the time after one pair leaves 14 tiles against the robot's 16, so the
            // player's side has fewer left.
            fight.Deadline = DateTime.Now;
            var result = PlayerApp.Run("views", "[SoloModeFightResultView]", () => Controller == null);
            // 2/16 cleared is the one linked pair, and it still earns the winner's +20 against the
            // robot's 0/16.
            Assert.Matches("clear: 2/16[\\s\\S]*score: \\+20[\\s\\S]*clear: 0/16", result);
            PlayerApp.Run("call SoloModeFightResultView OnClickBackToLobby", "->");
            PlayerApp.Step(() => !UIViewManager.ViewIsShow("SoloModeFightResultView"));
            BackToLobby();
        }

        [Fact]
        public void QuickMatch_TwoPlayersOnOneMap_AreMatchedTogether_AndSeeEachOthersLinks()
        {
            _app.Lobby();
            // Sixty seconds holds the round open so that the raw second player fills it instead of
            // a robot.
            _app.Server.Settings.MatchFillSeconds = 60;
            PlayerApp.Run("call UILobbyView OnClickFight", "->");
            Assert.Equal(ErrorCodes.OK, FightMatchManager.Instance.StartQuickMatch("FunSolo"));
            // The matching view must show one of two seats taken before the second player sends
            // its request.
            PlayerApp.Run("views", "m_labCount: 1/2");
            using (var other = new RawPlayer(_app.Server, "second01"))
            {
                other.Send(new StartFightQuickMatchReqMsg { MapName = "FunSolo" });
                // The waits follow the order of the server's messages: the reply, then match
                // success, then fight start, then the restore data that carries both grids.
                Assert.Equal(EC.Success, other.Wait<StartFightQuickMatchRspMsg>().ErrorCode);
                other.Wait<NotifyFightMatchSuccessMsg>();
                Assert.Equal("FunSolo", other.Wait<NotifyStartFightMsg>().MapName);
                var grids = other.Wait<RestoreSyncDataMsg>().Data.LineGrids;
                PlayerApp.Run("board", "[OthersCellCheckerboard second01]", () => Controller?.MyLineGrid != null);
                var fight = _app.Server.World.FightOf(PlayerManager.MyUserId);
                // Both user ids must map to the very same Fight object.
                Assert.Same(fight, _app.Server.World.FightOf(fight.Contexts[1].UserId));
                fight.Deadline = DateTime.Now;
                // The countdown is cut short here for the same reason as in QuickMatchToTheBoard.
                Assert.True(PlayerApp.Step(() => Controller.StateId == FightStateId.BattlingState));

                LinkAPair();
                var seen = other.Wait<NotifyConnectLineCellMsg>();
                // The other player must be told of the link, with the player as operator and union
                // 0.
                Assert.Equal((PlayerManager.MyUserId, 0), (seen.OperatorId, seen.Union));
                Assert.Equal(16, grids[1].ValidCellsCount);
                // The second player quits first; the player's own quit after the using block then
                // ends the fight on both sides.
                other.Send(new QuitFightReqMsg());
                Assert.Equal(EC.Success, other.Wait<QuitFightRspMsg>().ErrorCode);
            }
            PlayerApp.Run("call LineFightView OnClickQuit", "->");
            PlayerApp.Step(() => Controller == null);
            BackToLobby();
        }

        [Fact]
        public void QuickMatch_Cancelled_ClosesTheMatchingView()
        {
            _app.Lobby();
            _app.Server.Settings.MatchFillSeconds = 60;
            PlayerApp.Run("call UILobbyView OnClickFight", "->");
            PlayerApp.Run("call UIChooseFightModeView OnClickQuick", "->");
            // The matching view shows the player's nickname, one of two seats and the mode label
            // 休闲模式.
            Assert.Matches("m_labNickName: .+[\\s\\S]*m_labCount: 1/2\\s+m_labModeName: 休闲模式", PlayerApp.Run("views", "[UIMatchingView]"));
            PlayerApp.Run("call UIMatchingView OnClickCancel", "->");
            PlayerApp.Run("views", "[UIChooseFightModeView]", () => !UIViewManager.ViewIsShow("UIMatchingView"));
            // A cancel must leave no match round behind on the server.
            Assert.Empty(_app.Server.World.MatchRounds);
            BackToLobby();
        }

        [Fact]
        public void Fight_ServerRefusesAnInvalidPair_AndReshufflesAStalemateKeepingTheTiles()
        {
            var fight = QuickMatchToTheBoard();
            // grid is the client's own board; fight.Grids[0] is the server's board for the same
            // union, and both are edited below.
            var grid = Controller.MyLineGrid;
            var cells = grid.Cells.Cast<LineCell>().Where(c => c.IsValid).ToList();
            var a = new LinePoint(1, 1);
            // Picks the first point in rows and columns 1 to 4 whose DefineName differs from that
            // at (1,1), so linking the two must be refused.
            var b = Enumerable.Range(1, 4).SelectMany(r => Enumerable.Range(1, 4).Select(c => new LinePoint(r, c))).First(p => grid.GetCell(p).DefineName != grid.GetCell(a).DefineName);
            int code = -1;
            Action<AppCore.Controllers.IFightController, int> onLink = (c, e) => code = e;
            Controller.OnConnectLineCell += onLink;
            // The client only checks that the request can be sent; the server's refusal arrives
            // later through OnConnectLineCell.
            Assert.Equal(ErrorCodes.OK, Controller.ConnectLineCell(a, b));
            Assert.True(PlayerApp.Step(() => code == EC.InvalidCellTarget));
            Controller.OnConnectLineCell -= onLink;
            // The refused link leaves all 16 server cells in place.
            Assert.Equal(16, fight.Grids[0].ValidCellsCount);

            // 双方棋盘都摆成：中间 2x2 交叉（僵局）加一对可连的；连掉那一对后客户端报告僵局，服务器重排。
            var rows = new[] { "......", ".BB...", "..AC..", "..CA..", "......", "......" };
            // Both copies get the same layout so that client and server agree on what the clicks
            // mean: B at (1,1) and (1,2), and A and C crossing at (2,2), (2,3), (3,2) and (3,3).
            foreach (var g in new[] { grid, fight.Grids[0] })
            {
                for (int r = 0; r < 6; r++)
                    for (int c = 0; c < 6; c++)
                        (g.Cells[r, c].IsValid, g.Cells[r, c].DefineName) = (rows[r][c] != '.', rows[r][c] != '.' ? rows[r][c].ToString() : "");
                // Kept equal to the six non-dot cells just written.
                g.ValidCellsCount = 6;
            }
            // These two clicks are the B pair; once it is gone only the crossed A and C remain,
            // which is the stalemate.
            PlayerApp.Run("click 1 1", "clicked");
            PlayerApp.Run("click 1 2", "clicked");
            // Four cells left and no stalemate any more means the reshuffled board has arrived.
            Assert.True(PlayerApp.Step(() => grid.ValidCellsCount == 4 && !LineGrid.IsStalemate(Controller.MyLineGrid)));
            var board = PlayerApp.Run("board", "[MyCellCheckerboard");
            // The reshuffle keeps the same tiles, two A and two C.
            Assert.Equal(new[] { "A", "A", "C", "C" }, Controller.MyLineGrid.Cells.Cast<LineCell>().Where(c => c.IsValid).Select(c => c.DefineName).OrderBy(n => n));
            // Row 2 still has its tiles in columns 2 and 3, so positions are kept and only the
            // faces may change places.
            Assert.Matches("2: \\.\\s+\\.\\s+[AC]\\s+[AC]", board);

            PlayerApp.Run("call LineFightView OnClickQuit", "->");
            PlayerApp.Step(() => Controller == null);
            BackToLobby();
        }

        [Fact]
        public void Fight_QuitMidway_EndsItForThePlayer_BackInTheLobby()
        {
            var fight = QuickMatchToTheBoard();
            LinkAPair();
            PlayerApp.Run("call LineFightView OnClickQuit", "->");
            PlayerApp.Run("views", "[UIChooseFightModeView]", () => Controller == null && !UIViewManager.ViewIsShow("LineFightView"));
            // The quitter is recorded on the fight, and the world no longer maps the player to it.
            Assert.Contains(PlayerManager.MyUserId, fight.Quitters);
            Assert.Null(_app.Server.World.FightOf(PlayerManager.MyUserId));
            // The fight moves to the settle state at once.
            Assert.Equal(FightStateId.BattleSettleState, fight.StateId);
            BackToLobby();
        }

        [Fact]
        public void Fight_DroppedConnection_ReconnectsAndReturnsToTheSameBoard()
        {
            var fight = QuickMatchToTheBoard();
            LinkAPair();
            var before = PlayerApp.Run("board", "[MyCellCheckerboard");
            // Cuts the connection from the server side, which leaves the client with a network
            // error dialog.
            _app.Server.World.SessionOf(PlayerManager.MyUserId).Connection.Disconnect();
            // Confirming the dialog makes the client reconnect.
            PlayerApp.Run("call ConfirmDialogView OnClickComfirm", "->");
            // The reconnected client has to restore its grid and reopen the fight view before the
            // board is dumped.
            var after = PlayerApp.Run("board", "[MyCellCheckerboard", () => Controller?.MyLineGrid != null && UIViewManager.ViewIsShow("LineFightView"));
            Assert.Equal(before, after);
            // 14 is the 16 starting cells less the one pair linked before the drop.
            Assert.Equal(14, Controller.MyLineGrid.ValidCellsCount);

            PlayerApp.Run("call LineFightView OnClickQuit", "->");
            PlayerApp.Step(() => Controller == null && !UIViewManager.ViewIsShow("LineFightView"));
            // After the player quits, the server fight no longer runs.
            Assert.False(fight.Running);
        }
    }
}
