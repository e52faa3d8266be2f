/*
 * Stores one friendship row, identified by the pair UserId and FriendId and tagged for the friend
 * table with a where clause on both ids. Every setter returns early when the value is unchanged,
 * so PropertyChanged fires only on real changes. The members marked DbSyncMember take part in
 * database sync. Info is serialized with MessagePack but carries no database attributes.
 */
using System;
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [MessagePackObject]
    [DbSyncObject(Table = "friend", Keys = "UserId,FriendId", Where = "UserId = @UserId and FriendId = @FriendId")]
    public class Friend : IDbSyncObject, INotifyPropertyChanged
    {
        private int _userId;
        private int _friendId;
        private FriendState _state;
        private string _remark;
        private DateTime _addTime;
        private FriendRelation _relation;
        private FriendRelation _pendingRelation;
        private FriendRelationState _relationState;
        private int _intimacy;
        private PlayerInfo _info;

        /// <summary>
        /// Equals UserId, so all rows of one user share the same value; the UserId setter announces
        /// this property as changed as well.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        [SqlParameter]
        [DbSyncMember]
        [Key(0)]
        public int UserId
        {
            get => _userId;
            set
            {
                if (_userId == value)
                    return;

                _userId = value;
                // DbHashCode is derived from UserId, so listeners are told it changed too, before
                // UserId itself.
                OnPropertyChanged(nameof(DbHashCode));
                OnPropertyChanged(nameof(UserId));
            }
        }

        [SqlParameter]
        [DbSyncMember]
        [Key(1)]
        public int FriendId
        {
            get => _friendId;
            set
            {
                if (_friendId == value)
                    return;

                _friendId = value;
                OnPropertyChanged(nameof(FriendId));
            }
        }

        [SqlParameter]
        [DbSyncMember]
        [Key(2)]
        public FriendState State
        {
            get => _state;
            set
            {
                if (_state == value)
                    return;

                _state = value;
                OnPropertyChanged(nameof(State));
            }
        }

        [SqlParameter]
        [DbSyncMember]
        [Key(3)]
        public string Remark
        {
            get => _remark;
            set
            {
                // Ordinal comparison: a difference only in letter case still counts as a change,
                // while null against null counts as equal.
                if (string.Equals(_remark, value, StringComparison.Ordinal))
                    return;

                _remark = value;
                OnPropertyChanged(nameof(Remark));
            }
        }

        [SqlParameter]
        [DbSyncMember]
        [Key(4)]
        public DateTime AddTime
        {
            get => _addTime;
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind, so the same tick value
                // with a different Kind raises no event.
                if (DateTime.Equals(_addTime, value))
                    return;

                _addTime = value;
                OnPropertyChanged(nameof(AddTime));
            }
        }

        [SqlParameter]
        [DbSyncMember]
        [Key(5)]
        public FriendRelation Relation
        {
            get => _relation;
            set
            {
                if (_relation == value)
                    return;

                _relation = value;
                OnPropertyChanged(nameof(Relation));
            }
        }

        [SqlParameter]
        [DbSyncMember]
        [Key(6)]
        public FriendRelation PendingRelation
        {
            get => _pendingRelation;
            set
            {
                if (_pendingRelation == value)
                    return;

                _pendingRelation = value;
                OnPropertyChanged(nameof(PendingRelation));
            }
        }

        [SqlParameter]
        [DbSyncMember]
        [Key(7)]
        public FriendRelationState RelationState
        {
            get => _relationState;
            set
            {
                if (_relationState == value)
                    return;

                _relationState = value;
                OnPropertyChanged(nameof(RelationState));
            }
        }

        [SqlParameter]
        [DbSyncMember]
        [Key(8)]
        public int Intimacy
        {
            get => _intimacy;
            set
            {
                if (_intimacy == value)
                    return;

                _intimacy = value;
                OnPropertyChanged(nameof(Intimacy));
            }
        }

        /// <summary>
        /// Carries no SqlParameter or DbSyncMember attribute, so it travels in MessagePack but is
        /// not marked for database sync.
        /// </summary>
        [Key(9)]
        public PlayerInfo Info
        {
            get => _info;
            set
            {
                // The static object.Equals treats two nulls or the same reference as equal, and
                // otherwise defers to PlayerInfo's own Equals.
                if (Equals(_info, value))
                    return;

                _info = value;
                OnPropertyChanged(nameof(Info));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs through the setter, so a new Friend never starts with a null Remark; the change
        /// event fires here, but no handler can be attached yet.
        /// </summary>
        public Friend()
        {
            Remark = string.Empty;
        }

        /// <summary>
        /// True only when State is Normal and Relation matches exactly; PendingRelation and
        /// RelationState play no part.
        /// </summary>
        public bool CheckRelation(FriendRelation relation)
        {
            return State == FriendState.Normal && Relation == relation;
        }

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
