/*
 * Unit tests for the shared library: log routing, a cross-thread message loop, logic timers, an
 * attribute-driven object pool, sync collections and value conversion, hashing, a position grid, a
 * number pool, and the config and define managers. Each test builds its subject, drives it and
 * asserts on what it records or returns. The nested classes are what the logger, pool and define
 * manager act on. The pool and both managers are process-wide singletons, so state left by one
 * test is visible to later ones. DefineTests starts the config manager before the define manager
 * and stops them in reverse order in finally.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Threading;
using ITimer = Common.ITimer;
using Xunit;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

namespace Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Keeps every written line in memory and flags Dispose, so a test can check which writer
        /// got which line and that Logger.Stop disposes writers.
        /// </summary>
        private class ListWriter : ILogWriter
        {
            public readonly List<string> Lines = new List<string>();
            public bool Disposed;

            public void Write(LogType type, string log) => Lines.Add(log);
            public void Dispose() => Disposed = true;
        }

        /// <summary>
        /// The attributes mark which method the pool calls at each stage, and every call is
        /// appended to Calls, so the order across a rent, a return and a second rent can be
        /// asserted.
        /// </summary>
        [Poolable]
        public class PooledThing
        {
            public readonly List<string> Calls = new List<string>();

            /// <summary>
            /// The pool matches the rent's argument types to this method's parameters:
            /// Rent&lt;PooledThing, string, int&gt; fits, while Rent&lt;PooledThing, int, int&gt;
            /// throws.
            /// </summary>
            [PoolableInit] public void Init(string name, int count) => Calls.Add($"init {name} {count}");
            [PoolableAfterInit] public void AfterInit() => Calls.Add("after");
            [PoolableBeforeDestroy] public void BeforeDestroy() => Calls.Add("before");
            [PoolableDestroy] public void Destroy() => Calls.Add("destroy");
        }

        public class NotPoolable
        {
            [PoolableInit] public void Init(string name, int count) { }
        }

        [Fact]
        public void Logger_RoutesByTargetAndMask()
        {
            var logger = new Logger();
            var console = new ListWriter();
            var file = new ListWriter();
            logger.AddWriter(LogTarget.Console, console);
            logger.AddWriter(LogTarget.File, file);
            logger.Start();

            // A targeted call reaches only that target's writer, while an untargeted one reaches
            // every writer, so console ends with two lines and file with one.
            logger.LogInfo(LogTarget.Console, "a {0}", 1);
            logger.LogError("b");
            // With the mask set to errors only, the warning and the info after it reach neither
            // writer.
            logger.Masks = LogMask.Error;
            logger.LogWarning("c");
            logger.LogInfo("d");

            Assert.Equal(2, console.Lines.Count);
            Assert.EndsWith("Info - a 1", console.Lines[0]);
            Assert.EndsWith("Error - b", console.Lines[1]);
            Assert.Single(file.Lines);
            logger.Stop();
            Assert.True(console.Disposed && file.Disposed);
        }

        [Fact]
        public void MessageLooper_RunsPostedActions()
        {
            var looper = new MessageLooper();
            var order = new List<int>();

            // The action is posted from another thread and posts a second action while it runs;
            // nothing runs until RunOnce is called here.
            var thread = new Thread(() => looper.Post(() => { order.Add(1); looper.Post(() => order.Add(2)); }));
            thread.Start();
            thread.Join();
            looper.Post(null);
            Assert.Empty(order);

            // One RunOnce runs the queued action and also the one it posted during its run, giving
            // 1 then 2.
            looper.RunOnce();
            Assert.Equal(new[] { 1, 2 }, order);
        }

        [Fact]
        public void LogicTimer_TicksAfterIntervalAndStops()
        {
            var manager = new LogicTimerManager();
            ITimer timer = manager.AddTimer("t");
            var ticks = 0;
            timer.OnTick += t => ++ticks;
            // step advances LogicTime by one interval and updates the manager, so with a
            // two-interval period ticks land on steps 2 and 4.
            timer.Interval = 2 * LogicTime.Interval;
            timer.Active = true;

            Action step = () => { LogicTime.AddInterval(); manager.Update(); };
            step();
            Assert.Equal(0, ticks);
            step();
            Assert.Equal(1, ticks);
            step();
            step();
            Assert.Equal(2, ticks);

            // After Stop two more steps leave the count at 2; Destroy then clears the OnTick
            // handlers.
            timer.Stop();
            step();
            step();
            Assert.Equal(2, ticks);
            timer.Destroy();
            Assert.Null(timer.OnTick);
            Assert.Throws<InvalidOperationException>(() => manager.AddTimer("u").Start());
        }

        [Fact]
        public void ObjectPool_CallsPoolableMethods()
        {
            var pool = Singleton<ObjectPool>.Instance;

            var thing = pool.Rent<PooledThing, string, int>("a", 1);
            // Return runs the before-destroy and destroy methods; the next Rent hands back the
            // same object and runs init and after-init again with the new arguments.
            pool.Return(thing);
            var again = pool.Rent<PooledThing, string, int>("b", 2);

            Assert.Same(thing, again);
            Assert.Equal(new[] { "init a 1", "after", "before", "destroy", "init b 2", "after" }, again.Calls);
            // Renting a class without [Poolable], or with argument types that fit no init method,
            // throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => pool.Rent<NotPoolable, string, int>("a", 1));
            Assert.Throws<InvalidOperationException>(() => pool.Rent<PooledThing, int, int>(1, 1));
        }

        [Fact]
        public void SyncCollections_RaiseAddAndRemove()
        {
            var events = new List<string>();
            var holder = new Dictionary<string, object>();
            var mails = new IntKeySyncDictionary<string>();
            mails.OnAdd += (d, k, v) => events.Add($"+{k}={v}");
            mails.OnRemove += (d, k, v) => events.Add($"-{k}={v}");

            // as ClientSyncManager drives it: through the non-generic view
            IIntKeySyncDictionary view = mails;
            view.SetValue(1, "a");
            mails.Add(2, "b");
            // Replacing key 1 raises a remove of the old value before the add of the new one:
            // -1=a, then +1=c.
            mails[1] = "c";
            Assert.True(view.Remove(2));
            // An absent key returns false and raises nothing; Clear then raises a remove for each
            // entry left, here only -1=c.
            Assert.False(mails.Remove(9));
            mails.Clear();
            Assert.Equal(new[] { "+1=a", "+2=b", "-1=a", "+1=c", "-2=b", "-1=c" }, events);
            Assert.Equal(typeof(string), view.GetValueType());

            events.Clear();
            IDictionary<string, int> heroes = new StrKeySyncDictionary<int>();
            heroes.AsStrKeySyncDictionary().OnAdd += (d, k, v) => events.Add($"+{k}={v}");
            heroes.Add("x", 5);
            Assert.True(heroes.AsStrKeySyncDictionary().TryGetValue("x", out var five) && five == 5);

            // p is added before any handler is attached, so it raises no add, yet its later
            // removal still raises -p.
            var list = new SyncList<string> { "p" };
            list.OnAdd += (l, v) => events.Add($"+{v}");
            list.OnRemove += (l, v) => events.Add($"-{v}");
            ISyncList syncList = list;
            syncList.Add("q");
            syncList.RemoveAt(0);
            Assert.Equal(new[] { "+x=5", "+q", "-p" }, events);
            Assert.Equal("q", syncList[0]);

            // updates decoded as another number type are converted to the target's type
            var slots = new SyncIndexer<int> { 0, 0 };
            ((ISyncIndexer)slots).SetValue(1, (byte)7);
            Assert.Equal(7, slots[1]);
            var target = new SyncTarget();
            // The value is converted to the property's type: ushort 3 becomes int 3, and long 1
            // becomes DayOfWeek.Monday, whose value is 1.
            PropertyHelper.SetValue(target, nameof(SyncTarget.Count), (ushort)3);
            PropertyHelper.SetValue(target, nameof(SyncTarget.Kind), 1L);
            Assert.Equal(3, (int)PropertyHelper.GetValue(target, nameof(SyncTarget.Count)));
            Assert.Equal(DayOfWeek.Monday, target.Kind);
        }

        public class SyncTarget
        {
            public int Count { get; set; }
            public DayOfWeek Kind { get; set; }
        }

        [Fact]
        public void Hash_And_HexConvert_GiveKnownDigests()
        {
            // Case changes only the letters; Md5Short is the 16 middle characters, positions 8 to
            // 23 of the full hex.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Hash.Md5("abc"));
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Hash.Md5("abc", CaseOption.Upper));
            Assert.Equal("3cd24fb0d6963f7d", Hash.Md5Short("abc"));
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", Hash.Sha256("abc"));
            // Each byte gives two hex digits with a leading zero kept, so 0x0a gives 0a; an empty
            // array gives an empty string.
            Assert.Equal("0aff", HexConvert.ToString(new byte[] { 0x0a, 0xff }));
            Assert.Equal("", HexConvert.ToString(new byte[0], CaseOption.Upper));
        }

        [Fact]
        public void IntGrid_MapsPositionsAndVisitsNeighbours()
        {
            var grid = new IntGrid();
            grid.GenGrid(new Vector2(0, 0), new Vector2(10, 10), new Vector2(3, 3));
            Assert.Equal(3, grid.GetXCount());

            // Only x and z of the position count, y is ignored: 4 in 3-unit cells is x 1, and 7 is
            // y 2.
            var cell = grid.GetCellIndex(new Vector3(4, 100, 7));
            Assert.Equal((1, 2), (cell.x, cell.y));
            grid.SetCellValue(1, 2, 5);
            // Index 3 is past the last column, 2, so reading (3,0) afterwards gives 0, not 9.
            grid.SetCellValue(3, 0, 9);
            Assert.Equal(5, grid.GetCellValue(new Vector3(4, 0, 7)));
            Assert.Equal(0, grid.GetCellValue(3, 0));

            var visited = new List<(int, int)>();
            // Radius 1 covers the 3 by 3 box around (0,0) clipped to the grid, four cells, visited
            // with x in the outer loop.
            Assert.True(grid.IteratorNear((p, v) => { visited.Add((p.x, p.y)); return true; }, new Point2(0, 0), 1));
            Assert.Equal(new[] { (0, 0), (0, 1), (1, 0), (1, 1) }, visited);

            var count = 0;
            Assert.True(grid.IteratorNear((p, v) => { ++count; return true; }, new Point2(1, 1), 2));
            Assert.Equal(9, count);
            // The walk returns false when the callback returns false, here at (1,2) holding 5, and
            // when the box around (5,5) lies wholly outside the grid.
            Assert.False(grid.IteratorNear((p, v) => v != 5, new Point2(1, 1), 1));
            Assert.False(grid.IteratorNear((p, v) => true, new Point2(5, 5), 1));
        }

        [Fact]
        public void NumberPool_ReusesReturnedNumbers()
        {
            var pool = new NumberPool<int>(1, n => n + 1);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { pool.Rent(), pool.Rent(), pool.Rent() });

            // The repeated 2 is not handed out twice, and the never-rented 7 does not come before
            // the fresh 4.
            pool.Return(2);
            pool.Return(2);
            pool.Return(7);
            Assert.Equal(2, pool.Rent());
            Assert.Equal(4, pool.Rent());
        }
    }
    [Define("TestThingDefines.json")]
    public class TestThingDefine : Define
    {
        public int Power { get; set; }
    }

    [Entity]
    [Poolable]
    public abstract class TestThing : Entity<TestThing, TestThingDefine>
    {
    }

    [Entity]
    [Poolable]
    public class BigThing : TestThing
    {
        public int AfterInits;

        [PoolableAfterInit]
        public override void DoAfterInit()
        {
            ++AfterInits;
        }
    }

    /// <summary>
    /// Tests of the process-wide managers the app starts; the collection keeps them apart.
    /// </summary>
    [Collection("App")]
    public class DefineTests
    {
        /// <summary>
        /// Counts every Load call: the define file gives two rows, small without Power;
        /// Missing.json gives null and any other file an empty array.
        /// </summary>
        private class Loader : IConfigLoader
        {
            public int Loads;

            public string Load(string file)
            {
                ++Loads;
                switch (file)
                {
                    case "TestThingDefines.json": return "[{'Name':'big','EntityType':'BigThing','Power':3},{'Name':'small','EntityType':'BigThing'}]";
                    case "Missing.json": return null;
                    default: return "[]";
                }
            }
        }

        [Fact]
        public void DefineManager_LoadsTablesAndCreatesEntities()
        {
            var loader = new Loader();
            Singleton<ConfigManager>.Instance.Start(loader);
            Singleton<DefineManager>.Instance.Start();
            try
            {
                var defines = Singleton<DefineManager>.Instance;
                Assert.Equal(3, defines.GetDefine<TestThingDefine>("big").Power);
                Assert.Null(defines.GetDefine<TestThingDefine>("none"));

                var names = new List<string>();
                // Returning false from the callback ends the walk, so only the first define, big,
                // is collected.
                defines.ForeEachDefines((TestThingDefine d) => { names.Add(d.Name); return false; });
                Assert.Equal(new[] { "big" }, names);

                // small names EntityType BigThing, so a BigThing is made for the abstract
                // TestThing; the ushort id 7 is stored as 7UL, and after-init has run once.
                var thing = defines.CreateEntity<TestThing, TestThingDefine, ushort>("small", 7);
                var big = Assert.IsType<BigThing>(thing);
                Assert.Equal(("small", 7UL, 1), (big.Define.Name, big.Id, big.AfterInits));
                // After Destroy the Define is cleared, and the next create, even of big, hands
                // back this same object.
                thing.Destroy();
                Assert.Null(thing.Define);
                Assert.Same(thing, defines.CreateEntity<TestThing, TestThingDefine, ulong>("big", 8));
                Assert.Throws<KeyNotFoundException>(() => defines.CreateEntity<TestThing, TestThingDefine, ulong>("none", 1));

                var loads = loader.Loads;
                // Files are cached: the second Get returns the same array and adds no Load, so the
                // loader count grows by one only.
                var first = Singleton<ConfigManager>.Instance.Get<string[]>("Other.json");
                Assert.Same(first, Singleton<ConfigManager>.Instance.Get<string[]>("Other.json"));
                Assert.Equal(loads + 1, loader.Loads);
                // A null from the loader surfaces as FileNotFoundException.
                Assert.Throws<System.IO.FileNotFoundException>(() => Singleton<ConfigManager>.Instance.Get<string[]>("Missing.json"));
            }
            finally
            {
                Singleton<DefineManager>.Instance.Stop();
                Singleton<ConfigManager>.Instance.Stop();
            }
        }
    }
}
