/*
 * Checks the model layer against the real config files: the line-link path finder and stalemate
 * check, the map, division, score and friend tables, the name, icon and banned-word libraries, the
 * phone and age helpers, and network message ids and sync serialization. xUnit builds a fresh
 * class instance for each test, so the constructor starts ConfigManager over the shipped config
 * folder and Dispose stops it again. The managers read their data through that ConfigManager,
 * which is why each test starts them itself after construction. The "App" collection stops these
 * tests from running in parallel with the others in it, since they all share the same singletons.
 */
using Common;
using MessagePack;
using Models;
using Models.Msgs;
using Network;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Sync type used only to show that a registered class round-trips through
    /// ClientSyncObjectSerializer; the integer Key attributes fix its MessagePack field order.
    /// </summary>
    [MessagePackObject]
    public class TestSyncItem : IClientSyncObject
    {
        [Key(0)] public long SyncId { get; set; }
        [Key(1)] public string Name { get; set; }
    }

    /// <summary>
    /// Models rules over the shipped data files (UI/Resources/Config).
    /// </summary>
    [Collection("App")]
    public class ModelsTests : IDisposable
    {
        /// <summary>
        /// Serves config files straight from a folder; a file that is not there yields null instead
        /// of an exception.
        /// </summary>
        private class DirLoader : IConfigLoader
        {
            public string Dir;
            public string Load(string file) => File.Exists(Path.Combine(Dir, file)) ? File.ReadAllText(Path.Combine(Dir, file)) : null;
        }

        /// <summary>
        /// CallerFilePath is filled in at compile time with this source file's path, so the folder
        /// is found relative to the test source and not to the working directory.
        /// </summary>
        private static string ConfigDir([CallerFilePath] string path = "") =>
            Path.Combine(Path.GetDirectoryName(path), "..", "UI", "Resources", "Config");

        public ModelsTests()
        {
            ConfigManager.Instance.Start(new DirLoader { Dir = ConfigDir() });
        }

        public void Dispose()
        {
            ConfigManager.Instance.Stop();
        }

        /// <summary>
        /// One string per row; '.' is an empty cell, any other char a card of that name.
        /// </summary>
        private static LineGrid Grid(params string[] rows)
        {
            // The column count comes from the first row, so every row is expected to be as long as
            // the first; a longer later row would index past the array.
            var grid = new LineGrid { RowCount = rows.Length, ColCount = rows[0].Length, Cells = new LineCell[rows.Length, rows[0].Length] };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    grid.Cells[r, c] = rows[r][c] == '.' ? new LineCell() : new LineCell { IsValid = true, DefineName = rows[r][c].ToString() };
            return grid;
        }

        /// <summary>
        /// Returns how many points the found path holds, or 0 when the two cells cannot be linked,
        /// so one number covers both success and path shape.
        /// </summary>
        private static int Link(LineGrid grid, int r1, int c1, int r2, int c2)
        {
            var corners = new List<LinePoint>();
            return LinkChecker.Check(grid, new LinePoint(r1, c1), new LinePoint(r2, c2), corners) ? corners.Count : 0;
        }

        [Fact]
        public void LinkChecker_LinksWithUpToTwoCorners()
        {
            // The counts show that the path list holds both ends plus each turn: a straight run
            // gives 2, one turn 3, two turns 4, while a blocked route, different names or the same
            // cell twice all give 0.
            Assert.Equal(2, Link(Grid("A..A"), 0, 0, 0, 3));
            Assert.Equal(3, Link(Grid("A.", "XA"), 0, 0, 1, 1));
            Assert.Equal(4, Link(Grid("AXA", "..."), 0, 0, 0, 2));
            Assert.Equal(0, Link(Grid("AXA", "YZW"), 0, 0, 0, 2));
            Assert.Equal(0, Link(Grid("A.B"), 0, 0, 0, 2));
            Assert.Equal(0, Link(Grid("A..A"), 0, 0, 0, 0));

            // In "AB"/"BA" every possible turn cell is taken, so no pair links; in the three-row
            // grid the two B cells still link through the empty cell at row 1, column 1.
            Assert.True(LineGrid.IsStalemate(Grid("AB", "BA")));
            Assert.False(LineGrid.IsStalemate(Grid("AB", "B.", "A.")));
        }

        [Fact]
        public void Tables_LoadAndClampAtEdges()
        {
            MapManager.Instance.Start();
            // The props map shares its parent's game mode and cards but keeps its own name and
            // title.
            var props = MapManager.Instance.GetMapByName("FunSoloProps");
            var parent = MapManager.Instance.GetMapByName("FunSolo");
            Assert.True(props.IsPropsMode);
            Assert.False(parent.IsPropsMode);
            Assert.Equal("FunSoloProps", props.Name);
            Assert.NotEqual(parent.Title, props.Title);
            Assert.Equal(parent.GameMode, props.GameMode);
            Assert.Equal(parent.LineCards, props.LineCards);
            Assert.Equal(GameMode.Competition, MapManager.Instance.GetMapByName("CompetitionSolo").GameMode);
            Assert.Null(MapManager.Instance.GetMapByName(null));

            var division = DivisionManager.Instance;
            division.Start();
            var table = division.DivisionTable;
            // GetItem picks the last row whose threshold is at or below the value, falling back to
            // the first row below the range and to the last row above it.
            Assert.Same(table[0], division.GetItem(-1));
            Assert.Same(table[0], division.GetItem(table[1].ThresholdExp - 1));
            Assert.Same(table[1], division.GetItem(table[1].ThresholdExp));
            Assert.Same(table.Last(), division.GetItem(int.MaxValue));
            // ClampExp keeps experience between 0 and one below the last row's threshold plus its
            // UpExp, so the top division can never be passed.
            Assert.Equal(0, division.ClampExp(-5));
            Assert.Equal(100, division.ClampExp(100));
            Assert.Equal(table.Last().ThresholdExp + table.Last().UpExp - 1, division.ClampExp(int.MaxValue));

            var score = ScoreManager.Instance;
            score.Start();
            Assert.Same(score.ScoreTable[0], score.GetItem(-10));
            Assert.Same(score.ScoreTable[0], score.GetItem(score.ScoreTable[1].ThresholdScore - 1));
            Assert.Same(score.ScoreTable[1], score.GetItem(score.ScoreTable[1].ThresholdScore));
            Assert.Same(score.ScoreTable.Last(), score.GetItem(int.MaxValue));

            FriendEvolutionManager.Instance.Start();
            // Evolution runs only one way, Friend to Lover, and the Count value is never accepted
            // as a target.
            Assert.True(FriendEvolutionManager.Instance.CheckPhylogeny(FriendRelation.Friend, FriendRelation.Lover));
            Assert.False(FriendEvolutionManager.Instance.CheckPhylogeny(FriendRelation.Lover, FriendRelation.Friend));
            Assert.False(FriendEvolutionManager.Instance.CheckPhylogeny(FriendRelation.Friend, FriendRelation.Count));
        }

        [Fact]
        public void Libraries_DrawFromData()
        {
            NameLibrary.Instance.Start();
            // A random name is one first name, one last name and a three-digit number from 100 to
            // 999; Single also checks that exactly one first name is a prefix of it.
            var name = NameLibrary.Instance.RandName();
            var first = NameLibrary.Instance.FirstNames.Single(f => name.StartsWith(f));
            var rest = name.Substring(first.Length);
            Assert.Contains(rest.Substring(0, rest.Length - 3), NameLibrary.Instance.LastNames);
            Assert.InRange(int.Parse(rest.Substring(rest.Length - 3)), 100, 999);

            HeadIconLibrary.Instance.Start();
            var icon = HeadIconLibrary.Instance.RandHeadIcon();
            Assert.Same(icon, HeadIconLibrary.Instance.GetHeadIconByName(icon.Name));

            IllegalWordManager.Instance.Start();
            // The first banned word is wrapped in other letters to show it is found inside a
            // longer word; Replace masks each of its characters with '*' or with the given string.
            var word = ConfigManager.Instance.Get<string[]>("IllegalKeywords.json")[0];
            Assert.True(IllegalWordManager.Instance.Contains("a" + word + "b"));
            Assert.False(IllegalWordManager.Instance.Contains("ab"));
            Assert.Equal("a" + new string('*', word.Length) + "b", IllegalWordManager.Instance.Replace("a" + word + "b"));
            Assert.Equal("a" + string.Concat(Enumerable.Repeat("##", word.Length)) + "b", IllegalWordManager.Instance.Replace("a" + word + "b", "##"));

            var errors = ConfigManager.Instance.Get<Dictionary<int, string>>("ErrorCode.json");
            // EC.ToString fills the ErrorCode.json template with the arguments, and a code missing
            // from that table comes back as its bare number.
            Assert.Equal(string.Format(errors[EC.InvalidArg], "x"), EC.ToString(EC.InvalidArg, "x"));
            Assert.Equal("987654", EC.ToString(987654));
        }

        [Fact]
        public void Helpers_ParsePhoneAndAge()
        {
            // Parse trims spaces and splits nation from number at '_'; "1_138" and "86_13a" are
            // rejected, and so is text with no '_', which also leaves nation null.
            Assert.True(Telephone.Parse(" 86 _13800138000", out var nation, out var mobile));
            Assert.Equal(("86", "13800138000"), (nation, mobile));
            Assert.False(Telephone.Parse("1_138", out _, out _));
            Assert.False(Telephone.Parse("86_13a", out _, out _));
            Assert.False(Telephone.Parse("86", out nation, out mobile));
            Assert.Null(nation);
            // Make trims both parts before joining them with '_'.
            Assert.Equal("86_138", Telephone.Make(" 86", "138 "));

            var today = DateTime.Now.Date;
            // Age counts whole years, so a birthday one day short of twenty years ago gives 19,
            // and a future birthday gives 0 rather than a negative age.
            Assert.Equal(20, AgeHelper.GetAgeByBirthday(today.AddYears(-20)));
            Assert.Equal(19, AgeHelper.GetAgeByBirthday(today.AddYears(-20).AddDays(1)));
            Assert.Equal(0, AgeHelper.GetAgeByBirthday(today.AddYears(1)));
            // IsAdult takes either an age or a birthday; a birthday one day short of eighteen
            // years still counts as a minor.
            Assert.True(AgeHelper.IsAdult(18));
            Assert.False(AgeHelper.IsAdult(today.AddYears(-18).AddDays(1)));

            // A negative user id marks a robot, while a player with a positive id is not one.
            Assert.True(UserIdHelper.IsRobot(-3));
            Assert.False(new Player { UserId = 5 }.IsRobot);
        }

        [Fact]
        public void Messages_HaveUniqueIdsAndSerializersRoundTrip()
        {
            // Ids are read straight from the attributes across the Models assembly, so two message
            // types sharing an id fail this check before NetMessageManager is involved.
            var ids = typeof(LoginReqMsg).Assembly.GetTypes()
                .Select(t => t.GetCustomAttribute<NetMessageAttribute>())
                .Where(a => a != null).Select(a => a.Id).ToList();
            Assert.Equal(ids.Count, ids.Distinct().Count());
            NetMessageManager.Instance.Start("Models");
            Assert.Equal(typeof(RegistReqMsg), NetMessageManager.Instance.GetType(NetMessageManager.Instance.GetId<RegistReqMsg>()));
            // Pins one known id so that renumbering the messages is noticed.
            Assert.Equal((ushort)1079, NetMessageManager.Instance.GetId<AddRoomRspMsg>());

            ClientSyncObjectSerializer.Register<TestSyncItem>();
            var bytes = ClientSyncObjectSerializer.Serialize(new TestSyncItem { SyncId = 42, Name = "mail" });
            var item = Assert.IsType<TestSyncItem>(ClientSyncObjectSerializer.Deserialize(typeof(TestSyncItem), bytes));
            Assert.Equal((42L, "mail"), (item.SyncId, item.Name));
            // PropsSkillStatus is expected not to be registered, so both directions return null
            // instead of throwing.
            Assert.Null(ClientSyncObjectSerializer.Serialize(new PropsSkillStatus()));
            Assert.Null(ClientSyncObjectSerializer.Deserialize(typeof(PropsSkillStatus), bytes));
        }
    }
}
