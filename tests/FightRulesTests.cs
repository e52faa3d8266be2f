/*
 * Tests of the server's fight rules on small boards written as text rows. Grid turns rows into a
 * LineGrid and sets its valid-cell count. Fight puts one grid per union into a fight, with one
 * context each whose user ids count down from -1. Tiles lists the names left on a board, sorted,
 * so boards can be compared as sets. The tests call Link, Reshuffle, Layout, Settle, LeadingUnion
 * and Fire and check error codes, board contents and counters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Models;
using Xunit;

namespace Tests
{
    /// <summary>The fight rules of the server stand-in, on the client's own LinkChecker and LineGrid.</summary>
    public class FightRulesTests
    {
        // A board from rows of text: "." is empty, a letter a tile.
        static LineGrid Grid(params string[] rows)
        {
            var grid = new LineGrid { RowCount = rows.Length, ColCount = rows[0].Length, Cells = new LineCell[rows.Length, rows[0].Length] };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    grid.Cells[r, c] = rows[r][c] == '.' ? new LineCell() : new LineCell { IsValid = true, DefineName = rows[r][c].ToString() };
            grid.ValidCellsCount = grid.GetRemainCellCount();
            return grid;
        }

        static Fight Fight(int state, params LineGrid[] grids)
        {
            // WinnerExp and LoserExp are what Settle awards: 20 to the winner, 5 to every other
            // player still in the fight.
            var fight = new Fight { Map = new Map { Name = "FunSolo", WinnerExp = 20, LoserExp = 5 }, StateId = state };
            for (int union = 0; union < grids.Length; union++)
            {
                fight.Grids.Add(union, grids[union]);
                // Union 0 gets user -1, union 1 user -2, and so on.
                fight.Contexts.Add(new FightContext { UserId = -1 - union, Union = union });
            }
            return fight;
        }

        static List<string> Tiles(LineGrid grid) => grid.Cells.Cast<LineCell>().Where(c => c.IsValid).Select(c => c.DefineName).OrderBy(n => n).ToList();

        [Fact]
        public void Link_RefusesPairsLinkCheckerRejects_AndLinksBeforeTheFightOnlyWhenFighting()
        {
            var grid = Grid("ABA", "BBC", "C..");
            var fight = Fight(FightStateId.BattlingState, grid);
            var path = new List<LinePoint>();
            // 不同的牌、被挡住的同牌、空格都不能连，棋盘不变。
            Assert.Equal(EC.InvalidCellTarget, fight.Link(-1, new LinePoint(0, 0), new LinePoint(0, 1), path));
            Assert.Equal(EC.InvalidCellTarget, fight.Link(-1, new LinePoint(0, 0), new LinePoint(0, 2), path));
            Assert.Equal(EC.InvalidCellTarget, fight.Link(-1, new LinePoint(2, 1), new LinePoint(2, 2), path));
            Assert.Equal(7, grid.ValidCellsCount);
            fight.StateId = FightStateId.ReadyBattleState;
            // The pair tried here is one that links in the battling state, so the refusal comes
            // from the state alone.
            Assert.Equal(EC.CurStateRejectConnectCell, fight.Link(-1, new LinePoint(1, 0), new LinePoint(1, 1), path));
            fight.StateId = FightStateId.BattlingState;
            Assert.Equal(EC.Success, fight.Link(-1, new LinePoint(1, 0), new LinePoint(1, 1), path));
            Assert.Equal(new[] { new LinePoint(1, 0), new LinePoint(1, 1) }, path);
            Assert.False(grid.GetCell(1, 0).IsValid || grid.GetCell(1, 1).IsValid);
            // Linking the adjacent Bs clears both cells, 7 to 5, fills path with the two points,
            // and credits user -1 with 2 erased cells and 1 combo.
            Assert.Equal(5, grid.ValidCellsCount);
            Assert.Equal((2, 1), (fight.Contexts[0].ErasedCellsCount, fight.Contexts[0].ComboxCount));
        }

        [Fact]
        public void Reshuffle_OfAStalemate_KeepsTheTileSetOnTheSameCells_AndLeavesALinkablePair()
        {
            var grid = Grid("......", "......", "..AC..", "..CA..", "......", "......");
            Assert.True(LineGrid.IsStalemate(grid));
            var before = Tiles(grid);

            GameServer.Fight.Reshuffle(grid, new Random(1));

            // The same tile names stay on the same four centre cells; only their placement
            // changes, and a pair becomes linkable.
            Assert.Equal(before, Tiles(grid));
            Assert.Equal(4, grid.ValidCellsCount);
            Assert.All(new[] { (2, 2), (2, 3), (3, 2), (3, 3) }, p => Assert.True(grid.GetCell(p.Item1, p.Item2).IsValid));
            Assert.False(LineGrid.IsStalemate(grid));
        }

        [Fact]
        public void Layout_PutsTheMapsCardsInPairs_AndLeavesALinkablePair()
        {
            var shape = Enumerable.Range(0, 6).Select(r => Enumerable.Range(0, 6).Select(c => r > 0 && r < 5 && c > 0 && c < 5).ToArray()).ToArray();

            // Four names with 2 pairs each give 4 × 2 × 2 = 16 tiles, filling the shape's inner 4
            // by 4 cells with each name four times.
            var grid = GameServer.Fight.Layout(shape, new[] { "A", "B", "C", "D" }, 2, new Random(2));

            Assert.Equal(16, grid.ValidCellsCount);
            Assert.All(Tiles(grid).GroupBy(n => n), g => Assert.Equal(4, g.Count()));
            Assert.False(grid.GetCell(0, 0).IsValid);
            Assert.False(LineGrid.IsStalemate(grid));
        }

        [Fact]
        public void Settle_RanksTheWinnerFirst_ThenByTilesLeft_QuittersLast_AndGivesTheMapsAwards()
        {
            // Tiles left: union 0 has two, and its user -1 has quit; union 1 has four, union 2
            // none, union 3 two.
            var fight = Fight(FightStateId.BattlingState, Grid("AA", ".."), Grid("AA", "AA"), Grid("..", ".."), Grid("..", "AA"));
            fight.Quitters.Add(-1);

            // Union 2 wins: -3 first with 20, then -4 with 2 left and -2 with 4, both 5, and the
            // quitter -1 last with 0.
            var rows = FightHandlers.Settle(fight, 2, new Dictionary<int, Player>());

            // 胜方第一，其余按剩余格子少者在前，退出者最后且不得分。
            Assert.Equal(new[] { -3, -4, -2, -1 }, rows.Select(r => r.UserId));
            Assert.Equal(new[] { 1, 2, 3, 4 }, rows.Select(r => r.Ranking));
            Assert.Equal(new[] { 20, 5, 5, 0 }, rows.Select(r => r.Score));
            // 超时的胜方：剩余最少、且还有人在的联盟。
            Assert.Equal(2, fight.LeadingUnion());
            fight.Quitters.Add(-3);
            // Once union 2's only player quits, union 3 leads over union 0, which has as few tiles
            // left but no player in.
            Assert.Equal(3, fight.LeadingUnion());
        }

        [Fact]
        public void Fire_RefusesByTheSkillsDefine_AndABombNeedsALinkablePairOnTheTarget()
        {
            var fight = Fight(FightStateId.BattlingState, Grid("AB", "BA"), Grid("A.", ".A"));
            // The bomb, entity 1, allows one use with no cool-down on any board; ChongLie, entity
            // 2, allows three uses with a 60000 ms cool-down on one's own board only.
            fight.Contexts[0].PropsSkillsStatus = new List<PropsSkillStatus> { new PropsSkillStatus { DefineName = "ZhaDan", SkillEntityId = 1 }, new PropsSkillStatus { DefineName = "ChongLie", SkillEntityId = 2 } };
            var defines = new Dictionary<string, PropsSkillDefine>
            {
                ["ZhaDan"] = new PropsSkillDefine { Name = "ZhaDan", EntityType = "ZhaDanSkill", Target = PropsSkillCategory.All, CDTime = 0, MaxFireCount = 1 },
                ["ChongLie"] = new PropsSkillDefine { Name = "ChongLie", EntityType = "ChongLieSkill", Target = PropsSkillCategory.Self, CDTime = 60000, MaxFireCount = 3 },
            };
            var random = new Random(3);
            // 自己棋盘上的 A 被 B 挡住：没有可连的一对。
            Assert.Equal(EC.NotFoundCanLinkedCell, fight.Fire(-1, -1, 1, new LinePoint(0, 0), new LinePoint(1, 1), defines, random));
            Assert.Equal(EC.InvalidSkillTarget, fight.Fire(-1, -2, 2, default, default, defines, random));
            Assert.Equal(EC.InvalidSkill, fight.Fire(-1, -1, 9, default, default, defines, random));

            // On -2's board the two As link through an empty cell, so the bomb clears both; a
            // second firing exceeds its single use.
            Assert.Equal(EC.Success, fight.Fire(-1, -2, 1, new LinePoint(0, 0), new LinePoint(1, 1), defines, random));
            Assert.Equal(0, fight.Grids[1].ValidCellsCount);
            Assert.Equal(EC.PropsSkillCanFireCountIsZero, fight.Fire(-1, -2, 1, new LinePoint(0, 0), new LinePoint(1, 1), defines, random));

            Assert.Equal(EC.Success, fight.Fire(-1, -1, 2, default, default, defines, random));
            Assert.Equal(new[] { "A", "A", "B", "B" }, Tiles(fight.Grids[0]));
            // ChongLie leaves the same tile set, counts one use and starts the full cool-down, so
            // firing again at once is refused.
            Assert.Equal((1, 60000), (fight.Contexts[0].PropsSkillsStatus[1].FiredCount, fight.Contexts[0].PropsSkillsStatus[1].RemainMilliseconds));
            Assert.Equal(EC.PropsSkillInCdTime, fight.Fire(-1, -1, 2, default, default, defines, random));
        }
    }
}
