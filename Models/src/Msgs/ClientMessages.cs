/*
 * Messages that sync changes to the collections of a client-synced object. Each message names the
 * owning object by SyncId and the collection member by PropertyName. Add messages carry the new
 * item as ObjectBytes, and remove messages name the item by its own ItemSyncId. Dictionary
 * messages also carry the entry key, as an int or a long to match the dictionary's key type.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
    [NetMessage(1160)]
    [MessagePackObject]
    public struct ClientSyncIntKeyDictionaryAddMsg
    {
        [Key(0)]
        public long SyncId;

        [Key(1)]
        public string PropertyName;

        [Key(2)]
        public int Key;

        [Key(3)]
        public byte[] ObjectBytes;
    }

    /// <summary>
    /// A removal names both the dictionary key and the sync id of the item stored under that key.
    /// </summary>
    [NetMessage(1161)]
    [MessagePackObject]
    public struct ClientSyncIntKeyDictionaryRemoveMsg
    {
        [Key(0)]
        public long SyncId;

        [Key(1)]
        public string PropertyName;

        [Key(2)]
        public int Key;

        [Key(3)]
        public long ItemSyncId;
    }

    [NetMessage(1166)]
    [MessagePackObject]
    public struct ClientSyncListAddMsg
    {
        [Key(0)]
        public long SyncId;

        [Key(1)]
        public string PropertyName;

        [Key(2)]
        public byte[] ObjectBytes;
    }

    /// <summary>
    /// Lists have no key, so the removed item is named only by ItemSyncId.
    /// </summary>
    [NetMessage(1167)]
    [MessagePackObject]
    public struct ClientSyncListRemoveMsg
    {
        [Key(0)]
        public long SyncId;

        [Key(1)]
        public string PropertyName;

        [Key(2)]
        public long ItemSyncId;
    }

    /// <summary>
    /// Same layout as the int-key add message, except that the key is a long.
    /// </summary>
    [NetMessage(1162)]
    [MessagePackObject]
    public struct ClientSyncLongKeyDictionaryAddMsg
    {
        [Key(0)]
        public long SyncId;

        [Key(1)]
        public string PropertyName;

        [Key(2)]
        public long Key;

        [Key(3)]
        public byte[] ObjectBytes;
    }

    [NetMessage(1163)]
    [MessagePackObject]
    public struct ClientSyncLongKeyDictionaryRemoveMsg
    {
        [Key(0)]
        public long SyncId;

        [Key(1)]
        public string PropertyName;

        [Key(2)]
        public long Key;

        [Key(3)]
        public long ItemSyncId;
    }
}
