// Stand-in for the game server: ClientSync pushes that keep a client's copy of a sync object (Player, its items, fight objects) current.
using System.Collections.Generic;
using MessagePack;
using Models;
using Models.Msgs;

namespace GameServer
{
    public static class ClientSync
    {
        /// <summary>A plain property of the object registered under its SyncId.</summary>
        public static void Update(Session s, IClientSyncObject target, string property, object value)
        {
            s?.Send(new ClientSyncUpdateMsg { SyncId = target.SyncId, PropertyName = property, Value = value, Index = -1 });
        }

        public static void Update(IEnumerable<Session> sessions, IClientSyncObject target, string property, object value)
        {
            foreach (var s in sessions)
            {
                Update(s, target, property, value);
            }
        }

        public static void StrKeyAdd(Session s, IClientSyncObject owner, string property, string key, IClientSyncObject item)
        {
            s?.Send(new ClientSyncStrKeyDictionaryAddMsg { SyncId = owner.SyncId, PropertyName = property, Key = key, ObjectBytes = Bytes(item) });
        }

        public static void StrKeyRemove(Session s, IClientSyncObject owner, string property, string key, IClientSyncObject item)
        {
            s?.Send(new ClientSyncStrKeyDictionaryRemoveMsg { SyncId = owner.SyncId, PropertyName = property, Key = key, ItemSyncId = item.SyncId });
        }

        public static void IntKeyAdd(Session s, IClientSyncObject owner, string property, int key, IClientSyncObject item)
        {
            s?.Send(new ClientSyncIntKeyDictionaryAddMsg { SyncId = owner.SyncId, PropertyName = property, Key = key, ObjectBytes = Bytes(item) });
        }

        public static void IntKeyRemove(Session s, IClientSyncObject owner, string property, int key, IClientSyncObject item)
        {
            s?.Send(new ClientSyncIntKeyDictionaryRemoveMsg { SyncId = owner.SyncId, PropertyName = property, Key = key, ItemSyncId = item.SyncId });
        }

        public static void LongKeyAdd(Session s, IClientSyncObject owner, string property, long key, IClientSyncObject item)
        {
            s?.Send(new ClientSyncLongKeyDictionaryAddMsg { SyncId = owner.SyncId, PropertyName = property, Key = key, ObjectBytes = Bytes(item) });
        }

        /// <summary>The item as ClientSyncObjectSerializer writes it: MessagePack of its own type.</summary>
        private static byte[] Bytes(IClientSyncObject item) => MessagePackSerializer.Serialize(item.GetType(), item);
    }
}
