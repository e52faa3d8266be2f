/*
 * Holds one user's owned material, keyed in the material table by UserId and MaterialId, with a
 * definition name and an expiry time. Setters raise PropertyChanged only on a real change. Define
 * is not stored: each read looks the definition up by DefineName through the DefineManager
 * singleton.
 */
using System;
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [DbSyncObject(Table = "material", Keys = "UserId,MaterialId", Where = "UserId = @UserId and MaterialId = @MaterialId")]
    [MessagePackObject(false)]
    public class Material : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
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

        /// <summary>
        /// UserId is both a table key and the source of DbHashCode.
        /// </summary>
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
                // DbHashCode returns UserId, so both names are raised.
                OnPropertyChanged(nameof(DbHashCode));
                OnPropertyChanged(nameof(UserId));
            }
        }

        private long _MaterialId;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(2)]
        public long MaterialId
        {
            get => _MaterialId;
            set
            {
                if (_MaterialId == value)
                {
                    return;
                }
                _MaterialId = value;
                OnPropertyChanged(nameof(MaterialId));
            }
        }

        private string _DefineName;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public string DefineName
        {
            get => _DefineName;
            set
            {
                if (string.Equals(_DefineName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _DefineName = value;
                // Define is derived from DefineName, so it is announced first, and listeners
                // re-read a definition matching the new name.
                OnPropertyChanged(nameof(Define));
                OnPropertyChanged(nameof(DefineName));
            }
        }

        private DateTime _Expired;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public DateTime Expired
        {
            get => _Expired;
            set
            {
                // Tick-only comparison: a change in DateTime Kind alone is ignored.
                if (DateTime.Equals(_Expired, value))
                {
                    return;
                }
                _Expired = value;
                OnPropertyChanged(nameof(Expired));
            }
        }

        /// <summary>
        /// Resolved on every access rather than cached, so it always follows the current
        /// DefineName. It is excluded from JSON and MessagePack.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public MaterialDefine Define => Common.Singleton<DefineManager>.Instance.GetDefine<MaterialDefine>(DefineName);

        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
