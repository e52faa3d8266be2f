/*
 * Records one hero owned by a user, identified by UserId and DefineName for the hero table.
 * Setters raise PropertyChanged only on real changes. SyncId, UserId and DefineName are marked for
 * client sync, while only DefineName is also a DbSyncMember. The hero's static data is resolved
 * through Define on each read.
 */
using System;
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [DbSyncObject(Table = "hero", Keys = "UserId,DefineName", Where = "UserId = @UserId and DefineName = @DefineName")]
    [MessagePackObject]
    public class Hero : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        private long _syncId;
        private int _userId;
        private string _defineName;

        /// <summary>
        /// Equals UserId; the UserId setter announces it as changed too.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        [ClientSyncMember]
        [Key(0)]
        public long SyncId
        {
            get => _syncId;
            set
            {
                if (_syncId == value)
                    return;

                _syncId = value;
                OnPropertyChanged(nameof(SyncId));
            }
        }

        [SqlParameter]
        [ClientSyncMember]
        [Key(1)]
        public int UserId
        {
            get => _userId;
            set
            {
                if (_userId == value)
                    return;

                _userId = value;
                OnPropertyChanged(nameof(DbHashCode));
                OnPropertyChanged(nameof(UserId));
            }
        }

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(2)]
        public string DefineName
        {
            get => _defineName;
            set
            {
                // Ordinal comparison, so a change in letter case alone still raises the events.
                if (string.Equals(_defineName, value, StringComparison.Ordinal))
                    return;

                _defineName = value;
                // Define is derived from DefineName, so listeners are told it changed first.
                OnPropertyChanged(nameof(Define));
                OnPropertyChanged(nameof(DefineName));
            }
        }

        /// <summary>
        /// Looked up from DefineManager by DefineName on every access, not cached.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public HeroDefine Define => Singleton<DefineManager>.Instance.GetDefine<HeroDefine>(DefineName);

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
