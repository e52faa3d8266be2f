/*
 * Holds one user's mail (title, content, receive and expiry times, coin and diamond amounts,
 * state) as a change-notifying object. It is mapped to the mail table by UserId and MailId and is
 * MessagePack-serialized by integer keys. Each setter returns early when the new value equals the
 * current one. Otherwise it stores the value and raises PropertyChanged with the property's name,
 * so listeners only hear of real changes. DbHashCode is derived from UserId, so changing UserId
 * notifies both names.
 */
using System;
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [DbSyncObject(Table = "mail", Keys = "UserId,MailId", Where = "UserId = @UserId and MailId = @MailId")]
    [MessagePackObject(false)]
    public class Mail : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private long _SyncId;

        /// <summary>
        /// SyncId carries ClientSyncMember and Key but no SqlParameter or DbSyncMember, unlike the
        /// other settable fields.
        /// </summary>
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
                // DbHashCode is raised before UserId because its value is UserId itself, and
                // listeners tracking it need the change too.
                OnPropertyChanged(nameof(DbHashCode));
                OnPropertyChanged(nameof(UserId));
            }
        }

        private int _MailId;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(2)]
        public int MailId
        {
            get => _MailId;
            set
            {
                if (_MailId == value)
                {
                    return;
                }
                _MailId = value;
                OnPropertyChanged(nameof(MailId));
            }
        }

        private string _Title;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(3)]
        public string Title
        {
            get => _Title;
            set
            {
                // Ordinal comparison treats two nulls as equal and counts a change in letter case
                // as a change.
                if (string.Equals(_Title, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        private string _Content;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(4)]
        public string Content
        {
            get => _Content;
            set
            {
                if (string.Equals(_Content, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Content = value;
                OnPropertyChanged(nameof(Content));
            }
        }

        private DateTime _ReceiveTime;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(5)]
        public DateTime ReceiveTime
        {
            get => _ReceiveTime;
            set
            {
                // DateTime.Equals compares ticks only, so a value differing just in Kind is
                // treated as unchanged and raises no event.
                if (DateTime.Equals(_ReceiveTime, value))
                {
                    return;
                }
                _ReceiveTime = value;
                OnPropertyChanged(nameof(ReceiveTime));
            }
        }

        private DateTime _ExpiredTime;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(6)]
        public DateTime ExpiredTime
        {
            get => _ExpiredTime;
            set
            {
                if (DateTime.Equals(_ExpiredTime, value))
                {
                    return;
                }
                _ExpiredTime = value;
                OnPropertyChanged(nameof(ExpiredTime));
            }
        }

        private int _Coin;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(7)]
        public int Coin
        {
            get => _Coin;
            set
            {
                if (_Coin == value)
                {
                    return;
                }
                _Coin = value;
                OnPropertyChanged(nameof(Coin));
            }
        }

        private int _Diamond;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(8)]
        public int Diamond
        {
            get => _Diamond;
            set
            {
                if (_Diamond == value)
                {
                    return;
                }
                _Diamond = value;
                OnPropertyChanged(nameof(Diamond));
            }
        }

        private MailState _State;

        [SqlParameter]
        [DbSyncMember]
        [ClientSyncMember]
        [Key(9)]
        public MailState State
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

        /// <summary>
        /// Computed from UserId and excluded from both JSON and MessagePack, so it is never stored
        /// on its own.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
