/*
 * Tracks one user's progress on a named mission: its state, a progress count and a reset time,
 * keyed in the mission table by UserId and MissionName. Every setter ignores equal values and
 * otherwise raises PropertyChanged. DbHashCode mirrors UserId and is excluded from serialization.
 */
using System;
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [DbSyncObject(Table = "mission", Keys = "UserId,MissionName", Where = "UserId = @UserId and MissionName = @MissionName")]
    [MessagePackObject(false)]
    public class Mission : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private long _SyncId;

        [ClientSyncMember]
        [Key(0)]
        public long SyncId
        {
            get => _SyncId;
            set
            {
                if (_SyncId == value)
                {
                    return;
                }
                _SyncId = value;
                OnPropertyChanged(nameof(SyncId));
            }
        }

        private int _UserId;

        [SqlParameter]
        [ClientSyncMember]
        [Key(1)]
        public int UserId
        {
            get => _UserId;
            set
            {
                if (_UserId == value)
                {
                    return;
                }
                _UserId = value;
                // DbHashCode is derived from UserId, so a UserId change announces both.
                OnPropertyChanged(nameof(DbHashCode));
                OnPropertyChanged(nameof(UserId));
            }
        }

        private string _MissionName;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(2)]
        public string MissionName
        {
            get => _MissionName;
            set
            {
                // Ordinal equality: mission names differing only in case count as different, and
                // null equals null.
                if (string.Equals(_MissionName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _MissionName = value;
                OnPropertyChanged(nameof(MissionName));
            }
        }

        private MissionState _State;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public MissionState State
        {
            get => _State;
            set
            {
                if (_State == value)
                {
                    return;
                }
                _State = value;
                OnPropertyChanged(nameof(State));
            }
        }

        private int _Progress;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public int Progress
        {
            get => _Progress;
            set
            {
                if (_Progress == value)
                {
                    return;
                }
                // No range is enforced; any int, including negatives, is stored and announced.
                _Progress = value;
                OnPropertyChanged(nameof(Progress));
            }
        }

        private DateTime _ResetTime;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(5)]
        public DateTime ResetTime
        {
            get => _ResetTime;
            set
            {
                // DateTime.Equals ignores Kind, so only a tick difference triggers notification.
                if (DateTime.Equals(_ResetTime, value))
                {
                    return;
                }
                _ResetTime = value;
                OnPropertyChanged(nameof(ResetTime));
            }
        }

        /// <summary>
        /// Not serialized. It returns the owning user's id.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
