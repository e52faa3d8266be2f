/*
 * Keeps the local list of blocked targets in step with the server. AddBlock and RemoveBlock only
 * send requests and never touch the cache. The dictionary changes only when the server's replies
 * and notifications arrive through the handlers registered in Start. Each handler updates _blocks
 * first and then raises the matching event, so listeners see the new state. Stop unregisters the
 * handlers and empties the cache.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System;
using System.Collections.Generic;

namespace AppCore
{
    // 屏蔽管理器
    public class BlockManager : Singleton<BlockManager>
    {
        // 所有屏蔽     Key:屏蔽目标ID
        public IReadOnlyDictionary<int, Block> Blocks
        {
            // Exposes the live dictionary rather than a copy, so holders of this reference see
            // later additions and removals.
            get { return _blocks; }
        }
        // 通知初始屏蔽列表事件
        public Action<BlockManager> OnNotifyInitBlocks { get; set; }
        // 添加屏蔽事件
        public Action<BlockManager, int, Block> OnAddBlock { get; set; }
        // 取消屏蔽事件
        public Action<BlockManager, int, Block> OnRemoveBlock { get; set; }
        // 屏蔽信息有所变更事件
        public Action<BlockManager, Block> OnNotifyBlockInfoChanged { get; set; }

        /// <summary>
        /// Keyed by Block.BlockId; filled only from server messages.
        /// </summary>
        private readonly Dictionary<int, Block> _blocks = new Dictionary<int, Block>();

        public void Start()
        {
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<NotifyInitBlocksMsg>(HandleNotifyInitBlocksMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<AddBlockRspMsg>(HandleAddBlockRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<RemoveBlockRspMsg>(HandleRemoveBlockRspMsg);
            Singleton<NetClientServiceManager>.Instance.RegisterHandler<NotifyBlockInfoChangedMsg>(HandleNotifyBlockInfoChangedMsg);
        }
        public void Stop()
        {
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<NotifyInitBlocksMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<AddBlockRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<RemoveBlockRspMsg>();
            Singleton<NetClientServiceManager>.Instance.UnregisterHandler<NotifyBlockInfoChangedMsg>();

            // Cleared after the handlers are gone, so no late message can refill the cache.
            _blocks.Clear();
        }

        // 添加屏蔽
        public int AddBlock(int blockId)
        {
            var req = new AddBlockReqMsg();
            req.BlockId = blockId;

            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req))
                return ErrorCodes.NetworkError;
            else
                return ErrorCodes.OK;
        }
        // 取消屏蔽
        public int RemoveBlock(int blockId)
        {
            var req = new RemoveBlockReqMsg();
            req.BlockId = blockId;

            if(!Singleton<NetClientServiceManager>.Instance.Send(ref req))
                return ErrorCodes.NetworkError;
            else
                return ErrorCodes.OK;
        }

        /// <summary>
        /// Replaces the whole cache with the server's list; a BlockId repeated in that list makes
        /// Dictionary.Add throw, and the event is then not raised.
        /// </summary>
        private void HandleNotifyInitBlocksMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyInitBlocksMsg>();
            _blocks.Clear();
            foreach(var item in msg.Blocks)
                _blocks.Add(item.BlockId, item);
            OnNotifyInitBlocks?.Invoke(this);
        }
        private void HandleAddBlockRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<AddBlockRspMsg>();
            // The ContainsKey check keeps a repeated success for the same target from throwing.
            // OnAddBlock still fires on failure, carrying the error code and whatever Block the
            // reply holds.
            if(msg.ErrorCode == ErrorCodes.OK && !_blocks.ContainsKey(msg.Block.BlockId))
                _blocks.Add(msg.Block.BlockId, msg.Block);
            OnAddBlock?.Invoke(this, msg.ErrorCode, msg.Block);
        }
        private void HandleRemoveBlockRspMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<RemoveBlockRspMsg>();
            // Replies for targets not in the cache are dropped with no event. On a failed removal
            // the entry stays, but listeners still get the error and the cached Block.
            if(_blocks.TryGetValue(msg.BlockId, out var block))
            {
                if(msg.ErrorCode == ErrorCodes.OK)
                    _blocks.Remove(msg.BlockId);
                OnRemoveBlock?.Invoke(this, msg.ErrorCode, block);
            }
        }
        private void HandleNotifyBlockInfoChangedMsg(INetClientService service, NetPackage package)
        {
            var msg = package.GetMessage<NotifyBlockInfoChangedMsg>();
            if(_blocks.TryGetValue(msg.BlockId, out var block))
            {
                // Mutates the cached Block in place, so any reference already handed out through
                // Blocks or an event sees the new Info.
                block.Info = msg.Info;
                OnNotifyBlockInfoChanged?.Invoke(this, block);
            }
        }
    }
}
