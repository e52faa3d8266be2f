/*
 * Keeps client-side objects in step with server sync messages. Objects are looked up by SyncId in
 * a shared table. Start registers the serializers and one handler for each message kind, and Stop
 * unregisters them. Update messages set a property or one indexed element. Add and remove messages
 * change a sync dictionary or list held in a property, and they also register or drop the item
 * objects in the same table, so later messages can reach those items by their own SyncId.
 */
using Common;
using Models;
using Models.Msgs;
using Network;
using System;
using System.Collections.Generic;

namespace AppCore.Utility
{
    public class ClientSyncManager : Singleton<ClientSyncManager>
    {
        /// <summary>
        /// Maps each SyncId to its object; every handler starts by looking up the message's SyncId
        /// here.
        /// </summary>
        readonly Dictionary<long, IClientSyncObject> _syncObjects = new Dictionary<long, IClientSyncObject>();


        /// <summary>
        /// Serializers are registered before any handler, because the add handlers deserialize item
        /// bytes.
        /// </summary>
        public void Start()
        {
            ClientSyncObjectSerializerRegister.Register();

            NetClientServiceManager.Instance.RegisterHandler<ClientSyncUpdateMsg>(HandleClientSyncUpdateMsg);
            NetClientServiceManager.Instance.RegisterHandler<ClientSyncIntKeyDictionaryAddMsg>(HandleClientSyncIntKeyDictionaryAddMsg);
            NetClientServiceManager.Instance.RegisterHandler<ClientSyncIntKeyDictionaryRemoveMsg>(HandleClientSyncIntKeyDictionaryRemoveMsg);
            NetClientServiceManager.Instance.RegisterHandler<ClientSyncLongKeyDictionaryAddMsg>(HandleClientSyncLongKeyDictionaryAddMsg);
            NetClientServiceManager.Instance.RegisterHandler<ClientSyncLongKeyDictionaryRemoveMsg>(HandleClientSyncLongKeyDictionaryRemoveMsg);
            NetClientServiceManager.Instance.RegisterHandler<ClientSyncStrKeyDictionaryAddMsg>(HandleClientSyncStrKeyDictionaryAddMsg);
            NetClientServiceManager.Instance.RegisterHandler<ClientSyncStrKeyDictionaryRemoveMsg>(HandleClientSyncStrKeyDictionaryRemoveMsg);
            NetClientServiceManager.Instance.RegisterHandler<ClientSyncListAddMsg>(HandleClientSyncListAddMsg);
            NetClientServiceManager.Instance.RegisterHandler<ClientSyncListRemoveMsg>(HandleClientSyncListRemoveMsg);
        }

        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncUpdateMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncIntKeyDictionaryAddMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncIntKeyDictionaryRemoveMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncLongKeyDictionaryAddMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncLongKeyDictionaryRemoveMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncStrKeyDictionaryAddMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncStrKeyDictionaryRemoveMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncListAddMsg>();
            NetClientServiceManager.Instance.UnregisterHandler<ClientSyncListRemoveMsg>();
        }

        /// <summary>
        /// Null is ignored. Dictionary.Add throws when an object with the same SyncId is already
        /// registered, so each id can be added only once until it is removed.
        /// </summary>
        public void AddSyncObject(IClientSyncObject syncObject)
        {
            if (syncObject != null)
            {
                _syncObjects.Add(syncObject.SyncId, syncObject);
            }
        }

        /// <summary>
        /// Removing an unregistered SyncId does nothing.
        /// </summary>
        public void RemoveSyncObject(IClientSyncObject syncObject)
        {
            _syncObjects.Remove(syncObject.SyncId);
        }


        /// <summary>
        /// A negative Index sets the named property directly. Otherwise the property must be an
        /// ISyncIndexer and the element at Index is set. For example, Index -1 replaces the
        /// property value, while Index 2 sets element 2 of the collection. Messages for unknown
        /// ids, or for properties of the wrong kind, are dropped without error.
        /// </summary>
        void HandleClientSyncUpdateMsg(INetClientService service, NetPackage package)
        {
            var syncMsg = package.GetMessage<ClientSyncUpdateMsg>();
            var syncObject = GetSyncObject(syncMsg.SyncId);
            if (syncObject != null)
            {
                if (syncMsg.Index < 0)
                {
                    PropertyHelper.SetValue(syncObject, syncMsg.PropertyName, syncMsg.Value);
                }
                else
                {
                    var syncList = PropertyHelper.GetValue(syncObject, syncMsg.PropertyName) as ISyncIndexer;
                    if (syncList != null)
                    {
                        syncList.SetValue(syncMsg.Index, syncMsg.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Deserializes the item as the dictionary's value type, stores it under Key, and registers
        /// the item so later updates can reach it by its own SyncId.
        /// </summary>
        void HandleClientSyncIntKeyDictionaryAddMsg(INetClientService service, NetPackage package)
        {
            var syncMsg = package.GetMessage<ClientSyncIntKeyDictionaryAddMsg>();
            var syncObject = GetSyncObject(syncMsg.SyncId);
            if (syncObject != null)
            {
                var syncVal = PropertyHelper.GetValue(syncObject, syncMsg.PropertyName) as IIntKeySyncDictionary;
                if (syncVal != null)
                {
                    // The target type comes from the dictionary, not from the message, so the
                    // bytes must match that value type.
                    var itemSyncObject = ClientSyncObjectSerializer.Deserialize(syncVal.GetValueType(), syncMsg.ObjectBytes);
                    syncVal.SetValue(syncMsg.Key, itemSyncObject);
                    AddSyncObject(itemSyncObject);
                }
            }
        }

        /// <summary>
        /// Removes the key and unregisters the item. The id to unregister is ItemSyncId from the
        /// message, not taken from the removed value.
        /// </summary>
        void HandleClientSyncIntKeyDictionaryRemoveMsg(INetClientService service, NetPackage package)
        {
            var syncMsg = package.GetMessage<ClientSyncIntKeyDictionaryRemoveMsg>();
            var syncObject = GetSyncObject(syncMsg.SyncId);
            if (syncObject != null)
            {
                var syncVal = PropertyHelper.GetValue(syncObject, syncMsg.PropertyName) as IIntKeySyncDictionary;
                if (syncVal != null)
                {
                    syncVal.Remove(syncMsg.Key);
                    _syncObjects.Remove(syncMsg.ItemSyncId);
                }
            }
        }

        /// <summary>
        /// Same flow as the int-key add, with a long key.
        /// </summary>
        void HandleClientSyncLongKeyDictionaryAddMsg(INetClientService service, NetPackage package)
        {
            var syncMsg = package.GetMessage<ClientSyncLongKeyDictionaryAddMsg>();
            var syncObject = GetSyncObject(syncMsg.SyncId);
            if (syncObject != null)
            {
                var syncVal = PropertyHelper.GetValue(syncObject, syncMsg.PropertyName) as ILongKeySyncDictionary;
                if (syncVal != null)
                {
                    var itemSyncObject = ClientSyncObjectSerializer.Deserialize(syncVal.GetValueType(), syncMsg.ObjectBytes);
                    syncVal.SetValue(syncMsg.Key, itemSyncObject);
                    AddSyncObject(itemSyncObject);
                }
            }
        }

        /// <summary>
        /// Same flow as the int-key remove, with a long key.
        /// </summary>
        void HandleClientSyncLongKeyDictionaryRemoveMsg(INetClientService service, NetPackage package)
        {
            var syncMsg = package.GetMessage<ClientSyncLongKeyDictionaryRemoveMsg>();
            var syncObject = GetSyncObject(syncMsg.SyncId);
            if (syncObject != null)
            {
                var syncVal = PropertyHelper.GetValue(syncObject, syncMsg.PropertyName) as ILongKeySyncDictionary;
                if (syncVal != null)
                {
                    syncVal.Remove(syncMsg.Key);
                    _syncObjects.Remove(syncMsg.ItemSyncId);
                }
            }
        }

        /// <summary>
        /// Same flow as the int-key add, with a string key.
        /// </summary>
        void HandleClientSyncStrKeyDictionaryAddMsg(INetClientService service, NetPackage package)
        {
            var syncMsg = package.GetMessage<ClientSyncStrKeyDictionaryAddMsg>();
            var syncObject = GetSyncObject(syncMsg.SyncId);
            if (syncObject != null)
            {
                var syncVal = PropertyHelper.GetValue(syncObject, syncMsg.PropertyName) as IStrKeySyncDictionary;
                if (syncVal != null)
                {
                    var itemSyncObject = ClientSyncObjectSerializer.Deserialize(syncVal.GetValueType(), syncMsg.ObjectBytes);
                    syncVal.SetValue(syncMsg.Key, itemSyncObject);
                    AddSyncObject(itemSyncObject);
                }
            }
        }

        /// <summary>
        /// Same flow as the int-key remove, with a string key.
        /// </summary>
        void HandleClientSyncStrKeyDictionaryRemoveMsg(INetClientService service, NetPackage package)
        {
            var syncMsg = package.GetMessage<ClientSyncStrKeyDictionaryRemoveMsg>();
            var syncObject = GetSyncObject(syncMsg.SyncId);
            if (syncObject != null)
            {
                var syncVal = PropertyHelper.GetValue(syncObject, syncMsg.PropertyName) as IStrKeySyncDictionary;
                if (syncVal != null)
                {
                    syncVal.Remove(syncMsg.Key);
                    _syncObjects.Remove(syncMsg.ItemSyncId);
                }
            }
        }

        /// <summary>
        /// Appends the deserialized item to the end of the list and registers it by its SyncId.
        /// </summary>
        void HandleClientSyncListAddMsg(INetClientService service, NetPackage package)
        {
            var syncMsg = package.GetMessage<ClientSyncListAddMsg>();
            var syncObject = GetSyncObject(syncMsg.SyncId);
            if (syncObject != null)
            {
                var syncVal = PropertyHelper.GetValue(syncObject, syncMsg.PropertyName) as ISyncList;
                if (syncVal != null)
                {
                    var itemSyncObject = ClientSyncObjectSerializer.Deserialize(syncVal.GetValueType(), syncMsg.ObjectBytes);
                    syncVal.Add(itemSyncObject);
                    AddSyncObject(itemSyncObject);
                }
            }
        }

        /// <summary>
        /// Finds the element by SyncId with a linear search. Only the first match is removed.
        /// </summary>
        void HandleClientSyncListRemoveMsg(INetClientService service, NetPackage package)
        {
            var syncMsg = package.GetMessage<ClientSyncListRemoveMsg>();
            var syncObject = GetSyncObject(syncMsg.SyncId);
            if (syncObject != null)
            {
                var syncVal = PropertyHelper.GetValue(syncObject, syncMsg.PropertyName) as ISyncList;
                if (syncVal != null)
                {
                    for (int i = 0; i < syncVal.Count; ++i)
                    {
                        if ((syncVal[i] as IClientSyncObject).SyncId == syncMsg.ItemSyncId)
                        {
                            syncVal.RemoveAt(i);
                            break;
                        }
                    }

                    // The item is unregistered even when no list element matched.
                    _syncObjects.Remove(syncMsg.ItemSyncId);
                }
            }
        }

        /// <summary>
        /// Returns null for an unknown id, which every handler treats as a reason to drop the
        /// message.
        /// </summary>
        IClientSyncObject GetSyncObject(long syncId)
        {
            if (_syncObjects.TryGetValue(syncId, out var syncObj))
            {
                return syncObj;
            }
            return null;
        }
    }
}
