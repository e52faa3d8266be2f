/*
 * Boots and tears down the client's singleton services in two phases. Start sets the MessagePack
 * defaults, logging, the timer factory, networking, LiveController and PlatformManager.
 * DeferredStart then loads config and defines and starts the gameplay managers. Exit stops the
 * deferred phase first, in exact reverse order, and then the core phase; each phase runs only if
 * its flag is set. Update pumps MessageLooper once per call and then raises OnUpdate, but only
 * while the core phase is up. DeferredStart does not check _started, so the caller decides that
 * Start runs first.
 */
using Common;
using Common.MessagePackExtensions;
using MessagePack;
using MessagePack.Resolvers;
using Network;
using System;

namespace AppCore
{
    public class App : Singleton<App>
    {
        /// <summary>
        /// Set by Start and cleared by Exit; it makes repeated Start calls no-ops and gates Update,
        /// so no messages are pumped before the core services exist.
        /// </summary>
        private bool _started;
        /// <summary>
        /// Set by DeferredStart and cleared by Exit, so a second DeferredStart does nothing and
        /// Exit can tell whether the gameplay managers need stopping.
        /// </summary>
        private bool _deferredStarted;

        public Action<App> OnUpdate { get; set; }
        /// <summary>
        /// Raised only when the deferred phase was running, before any manager stops, so listeners
        /// can still use every service.
        /// </summary>
        public Action<App> OnBeforeExit { get; set; }
        /// <summary>
        /// Raised only when the core phase was running, after Logger has stopped, so logging
        /// through Logger is no longer available here.
        /// </summary>
        public Action<App> OnAfterExit { get; set; }

        public void Start()
        {
            if(!_started)
            {
                _started = true;

                // A composite resolver asks its resolvers in order and uses the first formatter
                // found, so generated formatters override custom ones and custom ones override the
                // standard resolver.
                StaticCompositeResolver.Instance.Register(
                    AppCore.Resolvers.GeneratedResolver.Instance,
                    CustomResolver.Instance,
                    StandardResolver.Instance
                    );
                // Every serializer call that relies on DefaultOptions now uses this resolver chain
                // and LZ4 block compression, so both ends must use the same settings.
                MessagePackSerializer.DefaultOptions = MessagePackSerializerOptions.Standard
                    .WithResolver(StaticCompositeResolver.Instance).WithCompression(MessagePackCompression.Lz4Block);

                // Logger is started before the console writer is attached; messages logged before
                // this point reach no writer.
                Singleton<Logger>.Instance.Start();
                Singleton<Logger>.Instance.AddWriter(LogTarget.Console, new Common.ConsoleLogWriter());

                // Must be set before LiveController.Start, which creates its timers through
                // TimerFactory.Instance.
                TimerFactory.Instance = new Common.InternalTimerFactory();

                // The gameplay managers started in DeferredStart register their message handlers
                // on NetClientServiceManager, which is brought up here.
                Singleton<NetMessageManager>.Instance.Start("Models");
                Singleton<NetClientServiceManager>.Instance.Start();

                Singleton<LiveController>.Instance.Start();
                Singleton<PlatformManager>.Instance.Start("Assembly-CSharp");
            }
        }
        public void DeferredStart()
        {
            if(!_deferredStarted)
            {
                _deferredStarted = true;

                // Config and defines load before every gameplay manager, and Exit stops them last.
                // Within the list, BlockManager starts before ChatManager, whose receive handler
                // reads BlockManager.Blocks.
                Singleton<ConfigManager>.Instance.Start(new Common.ConfigLoader("Config"));
                Singleton<DefineManager>.Instance.Start();

                EntityComponentTypes.Start();

                Singleton<Models.MapManager>.Instance.Start();
                Singleton<MapSelector>.Instance.Start();
                Singleton<Utility.ClientSyncManager>.Instance.Start();
                Singleton<Models.NameLibrary>.Instance.Start();
                Singleton<Models.HeadIconLibrary>.Instance.Start();
                Singleton<PlayerManager>.Instance.Start();
                Singleton<Models.RoomSchemeManager>.Instance.Start();
                Singleton<RoomManager>.Instance.Start();
                Singleton<BlockManager>.Instance.Start();
                Singleton<FriendManager>.Instance.Start();
                Singleton<ChatManager>.Instance.Start();
                Singleton<Models.IllegalWordManager>.Instance.Start();
                Singleton<Controllers.AuthController>.Instance.Start();
                Singleton<Controllers.PlayerController>.Instance.Start();
                Singleton<FightManager>.Instance.Start();
                Singleton<FightMatchManager>.Instance.Start();
                Singleton<ShopManager>.Instance.Start();
                Singleton<Models.FriendEvolutionManager>.Instance.Start();
                Singleton<Models.ScoreManager>.Instance.Start();
                Singleton<Models.DivisionManager>.Instance.Start();
                Singleton<Controllers.FightReplayController>.Instance.Start();
                Singleton<ScoreRankManager>.Instance.Start();
                Singleton<DivisionRankManager>.Instance.Start();
                Singleton<MailManager>.Instance.Start();
                Singleton<ShareManager>.Instance.Start();
                Singleton<NetPinger>.Instance.Start();
            }
        }
        /// <summary>
        /// Safe to call in any state: with only Start done it skips the deferred half, and a second
        /// call finds both flags cleared and does nothing.
        /// </summary>
        public void Exit()
        {
            if(_deferredStarted)
            {
                _deferredStarted = false;

                // Raised before the flag-guarded teardown begins; the flag was already cleared
                // above, so a re-entrant Exit from a listener skips this half.
                OnBeforeExit?.Invoke(this);

                Singleton<NetPinger>.Instance.Stop();
                Singleton<ShareManager>.Instance.Stop();
                Singleton<MailManager>.Instance.Stop();
                Singleton<DivisionRankManager>.Instance.Stop();
                Singleton<ScoreRankManager>.Instance.Stop();
                Singleton<Controllers.FightReplayController>.Instance.Stop();
                Singleton<Models.DivisionManager>.Instance.Stop();
                Singleton<Models.ScoreManager>.Instance.Stop();
                Singleton<Models.FriendEvolutionManager>.Instance.Stop();
                Singleton<ShopManager>.Instance.Stop();
                Singleton<FightMatchManager>.Instance.Stop();
                Singleton<FightManager>.Instance.Stop();
                Singleton<Controllers.PlayerController>.Instance.Stop();
                Singleton<Controllers.AuthController>.Instance.Stop();
                Singleton<Models.IllegalWordManager>.Instance.Stop();
                Singleton<ChatManager>.Instance.Stop();
                Singleton<FriendManager>.Instance.Stop();
                Singleton<BlockManager>.Instance.Stop();
                Singleton<RoomManager>.Instance.Stop();
                Singleton<Models.RoomSchemeManager>.Instance.Stop();
                Singleton<PlayerManager>.Instance.Stop();
                Singleton<Models.HeadIconLibrary>.Instance.Stop();
                Singleton<Models.NameLibrary>.Instance.Stop();
                Singleton<Utility.ClientSyncManager>.Instance.Stop();
                Singleton<MapSelector>.Instance.Stop();
                Singleton<Models.MapManager>.Instance.Stop();

                EntityComponentTypes.Stop();

                Singleton<DefineManager>.Instance.Stop();
                Singleton<ConfigManager>.Instance.Stop();
            }
            if(_started)
            {
                _started = false;

                // Core services stop in reverse of their Start order, and Logger goes last so the
                // other services can still log while stopping.
                Singleton<PlatformManager>.Instance.Stop();
                Singleton<LiveController>.Instance.Stop();

                Singleton<NetClientServiceManager>.Instance.Stop();
                Singleton<NetMessageManager>.Instance.Stop();
                Singleton<Logger>.Instance.Stop();

                OnAfterExit?.Invoke(this);
            }
        }
        public void Update()
        {
            if(_started)
            {
                // Queued work runs once per frame before OnUpdate listeners, so they observe state
                // changed by this frame's messages.
                Singleton<MessageLooper>.Instance.RunOnce();
                OnUpdate?.Invoke(this);
            }
        }
    }
}
