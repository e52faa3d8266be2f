/*
 * Holds one row keyed by the UserId and BlockId pair, with attached PlayerInfo, serialized by
 * MessagePack at fixed key indices. Every setter returns early on an unchanged value and otherwise
 * raises PropertyChanged.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using Newtonsoft.Json;
using Common;
using MessagePack;

namespace Models
{
	[DbSyncObject(Table = "block", Keys = "UserId,BlockId", Where = "UserId = @UserId and BlockId = @BlockId")]
	[MessagePackObject]
	public class Block : IDbSyncObject, INotifyPropertyChanged
    {
        private int _userId;
        private int _blockId;
        private PlayerInfo _info;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Derived from UserId and hidden from both JSON and MessagePack, so it is never
        /// serialized.
        /// </summary>
        [JsonIgnore, IgnoreMember]
        public int DbHashCode => UserId;

        [DbSyncMember, SqlParameter]
        [Key(0)]
        public int UserId
        {
            get { return _userId; }
            set
            {
                if (_userId == value)
                {
                    return;
                }
                _userId = value;
                // DbHashCode mirrors UserId, so listeners are told that it changed as well.
                OnPropertyChanged(nameof(DbHashCode));
                OnPropertyChanged(nameof(UserId));
            }
        }

        [DbSyncMember, SqlParameter]
        [Key(1)]
        public int BlockId
        {
            get { return _blockId; }
            set
            {
                if (_blockId == value)
                {
                    return;
                }
                _blockId = value;
                OnPropertyChanged(nameof(BlockId));
            }
        }

        /// <summary>
        /// Serialized at key 2 but, unlike the two ids, carries no DbSyncMember or SqlParameter
        /// mark.
        /// </summary>
        [Key(2)]
        public PlayerInfo Info
        {
            get { return _info; }
            set
            {
                // Static object.Equals handles null on either side and otherwise defers to the
                // value's Equals, so an equal replacement raises no event.
                if (Equals(_info, value))
                {
                    return;
                }
                _info = value;
                OnPropertyChanged(nameof(Info));
            }
        }

        public Block()
        {

        }

        protected void OnPropertyChanged(string propertyName)
        {
            // The null check lets setters run when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
