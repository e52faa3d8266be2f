/*
 * Drives the app through a props match the way a user would, firing props skills by clicking their
 * items and checking the client's board against the server's fight after each one. It then plays
 * the finished fight back from the result screen and checks pause, speed and the final boards.
 * Fire, Status and Cells are shared by both tests. Each test starts from QuickMatchToTheBoard and
 * ends back in the lobby, so the next test starts from the same place.
 */
using System.Linq;
using AppCore;
using AppCore.Controllers;
using GameServer;
using Models;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Props skills on a props map and the fight's replay from its result screen, typed as a user does.
    public partial class PlayerFlowTests
    {
        // The command that clicks the props item of a skill, as `call` numbers several of one type.
        static string Fire(string skill)
        {
            // Finds the index of the PropsItem whose skill has this name and adds 1, because
            // `call` counts from 1. If no item matches, FindIndex gives -1, so the command names
            // PropsItem#0.
            var items = Object.FindObjectsOfType(typeof(PropsItem)).Cast<PropsItem>().ToList();
            return $"call PropsItem#{items.FindIndex(i => i.Skill.Define.Name == skill) + 1} OnClick";
        }

        /// <summary>
        /// Reads the client's own status of a skill by its define name. First throws if the map has
        /// no skill of that name.
        /// </summary>
        static PropsSkillStatus Status(string skill) => Controller.MyPropsSkills.Values.First(s => s.Define.Name == skill).SkillStatus;

        /// <summary>
        /// Joins tile names in the order Cells enumerates them, with '.' for an invalid cell, so
        /// two boards compare as one string; e.g. four cells with the second cleared give
        /// "A,.,B,A".
        /// </summary>
        static string Cells(LineGrid grid) => string.Join(",", grid.Cells.Cast<LineCell>().Select(c => c.IsValid ? c.DefineName : "."));

        [Fact]
        public void PropsMap_ShowsTheSkills_AndFiresBombReshuffleAndCompass_OnTheOwnBoard()
        {
            var fight = QuickMatchToTheBoard("FunSoloProps");
            // The views dump shows one skillMaxFireCount per props skill, and this map gives them
            // 3, 3 and 5 in that order.
            Assert.Matches("skillMaxFireCount: 3\\s+skillMaxFireCount: 3\\s+skillMaxFireCount: 5", PlayerApp.Run("views", "skillMaxFireCount"));

            PlayerApp.Run(Fire("ZhaDan"), "->");
            // Steps frames until the ZhaDan result has arrived, when the board is down to 14 tiles
            // and the client counts one fire.
            Assert.True(PlayerApp.Step(() => Controller.MyLineGrid.ValidCellsCount == 14 && Status("ZhaDan").FiredCount == 1));
            // The client's board must equal the server's board for union 0, cell for cell.
            Assert.Equal(Cells(fight.Grids[0]), Cells(Controller.MyLineGrid));
            // ZhaDan's remaining count drops from 3 to 2.
            Assert.Contains("skillMaxFireCount: 2", PlayerApp.Run("views", "skillCd:"));
            // 冷却中再点：道具按钮自己拦下，不发请求。
            PlayerApp.Run(Fire("ZhaDan"), "->");
            PlayerApp.Run("views", EC.ToString(EC.PropsSkillInCdTime));
            // The server still counts one ZhaDan fire, so the second click never reached it.
            Assert.Equal(1, fight.ContextOf(PlayerManager.MyUserId).PropsSkillsStatus.First(s => s.DefineName == "ZhaDan").FiredCount);

            // Keeps the sorted tile names from before ChongLie, so the check below ignores
            // positions: ChongLie may move tiles but must keep the same set of names.
            var tiles = Controller.MyLineGrid.Cells.Cast<LineCell>().Where(c => c.IsValid).Select(c => c.DefineName).OrderBy(n => n).ToList();
            PlayerApp.Run(Fire("ChongLie"), "->");
            Assert.True(PlayerApp.Step(() => Status("ChongLie").FiredCount == 1 && Cells(Controller.MyLineGrid) == Cells(fight.Grids[0])));
            Assert.Equal(tiles, Controller.MyLineGrid.Cells.Cast<LineCell>().Where(c => c.IsValid).Select(c => c.DefineName).OrderBy(n => n));

            // Cast to the concrete skill type to reach Corners, StartPoint and EndPoint, which the
            // check below reads.
            var compass = (AppCore.PropsSkills.ZhiNanZhenSkill)Controller.MyPropsSkills.Values.First(s => s.Define.Name == "ZhiNanZhen");
            PlayerApp.Run(Fire("ZhiNanZhen"), "->");
            Assert.True(PlayerApp.Step(() => compass.Corners.Count > 0));
            var grid = Controller.MyLineGrid;
            // The pair that ZhiNanZhen found has the same tile at both ends.
            Assert.Equal(grid.GetCell(compass.StartPoint).DefineName, grid.GetCell(compass.EndPoint).DefineName);
            // ZhiNanZhen only points out a pair and removes nothing, so the count stays 14.
            Assert.Equal(14, grid.ValidCellsCount);

            PlayerApp.Run("call LineFightView OnClickQuit", "->");
            // Controller becomes null once the fight view has closed, and BackToLobby needs that
            // first.
            PlayerApp.Step(() => Controller == null);
            BackToLobby();
        }

        [Fact]
        public void Replay_OfAPropsFight_PausesAndChangesSpeed_AndEndsOnTheFightsFinalBoards()
        {
            var fight = QuickMatchToTheBoard("FunSoloProps");
            PlayerApp.Run(Fire("ZhaDan"), "->");
            PlayerApp.Run(Fire("ChongLie"), "->");
            // Both skills must be settled before linking starts, so the replay contains both fire
            // records.
            Assert.True(PlayerApp.Step(() => Status("ChongLie").FiredCount == 1 && Controller.MyLineGrid.ValidCellsCount == 14));
            // Links pairs until the board is empty; the Controller check stops the loop if the
            // fight ends first.
            while (Controller != null && Controller.MyLineGrid.ValidCellsCount > 0)
            {
                LinkAPair();
            }
            PlayerApp.Run("views", "[SoloModeFightResultView]", () => Controller == null);

            PlayerApp.Run("call SoloModeFightResultView OnClickCheckVideo", "->");
            PlayerApp.Run("views", "[FightReplayView]");
            PlayerApp.Run("call FightReplayView OnPlayBtnClick false", "->");
            var view = (FightReplayView)Object.FindObjectsOfType(typeof(FightReplayView)).Single();
            // A board dump taken while paused must be identical 0.6 seconds later.
            var paused = PlayerApp.Run("board", "[");
            var later = System.DateTime.Now.AddSeconds(0.6);
            PlayerApp.Step(() => System.DateTime.Now > later);
            Assert.Equal(paused, PlayerApp.Run("board", "["));
            PlayerApp.Run("call FightReplayView OnClickIncSpeed", "->");
            PlayerApp.Run("call FightReplayView OnClickIncSpeed", "->");
            PlayerApp.Run("call FightReplayView OnClickIncSpeed", "->");
            PlayerApp.Run("call FightReplayView OnClickDecSpeed", "->");
            // Three increases and one decrease must leave the multiplier at x4.
            Assert.Contains("playMultiple: x4", PlayerApp.Run("views", "[FightReplayView]"));
            // Console output is captured during playback so an exception logged by the replay
            // fails the test. It is restored in finally so later output is not lost.
            var log = new System.IO.StringWriter();
            var console = System.Console.Out;
            System.Console.SetOut(log);
            try
            {
                PlayerApp.Run("call FightReplayView OnPlayBtnClick true", "->");
                // Waits for the end-of-replay text, with both union grids present and union 0's
                // grid emptied.
                PlayerApp.Run("views", "战斗回放结束", () => view.LineGrids.Count == 2 && view.LineGrids[0].ValidCellsCount == 0);
                // At the end the play toggle is off.
                Assert.Contains("playStatusBtn (toggle): False", PlayerApp.Run("views", "[FightReplayView]"));
            }
            finally
            {
                System.Console.SetOut(console);
            }
            Assert.DoesNotContain("Exception:", log.ToString());
            // Every union's replayed final board must equal the server's board for that union.
            foreach (var union in fight.Grids.Keys)
            {
                Assert.Equal(Cells(fight.Grids[union]), Cells(view.LineGrids[union]));
            }
            Assert.Contains("使用了", PlayerApp.Run("views", "SkillFireRecordItem"));

            // 不存在的战斗：回答错误码，作为提示显示。
            Assert.Equal(ErrorCodes.OK, FightReplayController.Instance.GetFightReplayData(-1));
            // The not-found error code comes back from the server and is shown in the views.
            PlayerApp.Run("views", EC.ToString(EC.FightReplayDataNotFound));
            UIViewManager.HidView(FightReplayView.VIEW_NAME);
            PlayerApp.Run("call SoloModeFightResultView OnClickBackToLobby", "->");
            // Back to lobby must close both the result view and the replay view.
            PlayerApp.Step(() => !UIViewManager.ViewIsShow("SoloModeFightResultView") && !UIViewManager.ViewIsShow(FightReplayView.VIEW_NAME));
            BackToLobby();
        }
    }
}
