/*
 * Carries client sync changes: a property update, and the adding or removing of a string-keyed
 * dictionary entry, each addressed by SyncId and PropertyName. With integer keys, MessagePack
 * writes the fields as an array in key order.
 */
using MessagePack;
using Network;

namespace Models.Msgs
{
	[NetMessage((ushort)NetMessageType.ClientSyncUpdateMsg)]
	[MessagePackObject]
	public struct ClientSyncUpdateMsg
	{
		[Key(0)]
		public long SyncId;

		[Key(1)]
		public string PropertyName;

		/// <summary>
		/// This field is typed object, so the type it decodes to comes from the serializer's
		/// resolver and not from this struct.
		/// </summary>
		[Key(2)]
		public object Value;

		[Key(3)]
		public int Index;
	}

	[NetMessage((ushort)NetMessageType.ClientSyncStrKeyDictionaryAddMsg)]
	[MessagePackObject]
	public struct ClientSyncStrKeyDictionaryAddMsg
	{
		[Key(0)]
		public long SyncId;

		[Key(1)]
		public string PropertyName;

		[Key(2)]
		public string Key;

		[Key(3)]
		public byte[] ObjectBytes;


	}
	[NetMessage((ushort)NetMessageType.ClientSyncStrKeyDictionaryRemoveMsg)]
	[MessagePackObject]
	public struct ClientSyncStrKeyDictionaryRemoveMsg
	{
		[Key(0)]
		public long SyncId;

		[Key(1)]
		public string PropertyName;

		[Key(2)]
		public string Key;

		[Key(3)]
		public long ItemSyncId;
	}
}
