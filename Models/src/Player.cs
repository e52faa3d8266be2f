/*
 * Holds one player's profile, currency, ranking counters and owned collections, and reports every
 * real change to the outside. Each settable property keeps a backing field and ignores assignments
 * equal to the current value. On a real change it raises PropertyChanged with the property's name,
 * and many profile fields then call a per-field callback that listeners can attach through the
 * matching On...Changed property. Attributes on the class and members tag what goes to the
 * database, what goes to the client, and which MessagePack key each member uses. Score and
 * division experience are clamped by singleton managers and push their running maximums up, and
 * two helpers scan the mail collection by state.
 */
using System;
using System.ComponentModel;
using Common;
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [DbSyncObject(Table = "playerbaseinfo", Keys = "UserId", Where = "UserId = @UserId")]
    [MessagePackObject]
    public class Player : IDbSyncObject, INotifyPropertyChanged, IClientSyncObject
    {
        /// <summary>
        /// Each callback field stays null until a listener attaches one, so the setters call it
        /// with ?.Invoke and do nothing when it is null.
        /// </summary>
        private Action<Player> onLoginTimeChanged;
        private Action<Player> onLogoutTimeChanged;
        private Action<Player> onNickNameChanged;
        private Action<Player> onHeadIconChanged;
        private Action<Player> onHeadFrameChanged;
        private Action<Player> onCurrentHeroChanged;
        /// <summary>
        /// Callbacks with two extra ints receive the old value and then the new value, so listeners
        /// can work out a delta without keeping their own copy.
        /// </summary>
        private Action<Player, int, int> onCoinChanged;
        private Action<Player, int, int> onDiamondChanged;
        private Action<Player, int, int> onScoreChanged;
        private Action<Player, int, int> onDivisionExpChanged;
        private Action<Player> onSexChanged;
        private Action<Player> onAgeChanged;
        private Action<Player> onSignatureChanged;
        private Action<Player> onCityChanged;
        private Action<Player, int, int> onMaxScoreChanged;
        private Action<Player, int, int> onMaxDivisionExpChanged;
        private Action<Player> onFunTimesChanged;
        private Action<Player> onFunWinTimesChanged;
        private Action<Player> onCompetitionTimesChanged;
        private Action<Player> onCompetitionWinTimesChanged;
        /// <summary>
        /// Backing fields without an underscore belong to properties that raise PropertyChanged
        /// only and have no per-field callback.
        /// </summary>
        private long syncId;
        private int userId;
        private PlayerType type;
        private string settings;
        private int lastMailId;
        /// <summary>
        /// The four collections are created in the constructor, so a new Player never starts with a
        /// null collection.
        /// </summary>
        private StrKeySyncDictionary<Mission> missions;
        private IntKeySyncDictionary<Mail> mails;
        private StrKeySyncDictionary<Hero> heroes;
        private LongKeySyncDictionary<Material> materials;
        private int freeModifyTimesOfNickName;
        private DateTime complainCdExpiredTime;
        private int divisionSeasonId;
        private bool enabledGeoLocation;
        /// <summary>
        /// Underscore-prefixed fields back the properties that also invoke a per-field callback
        /// after PropertyChanged.
        /// </summary>
        private DateTime _loginTime;
        private DateTime _logoutTime;
        private string _nickName;
        private string _headIcon;
        private string _headFrame;
        private string _currentHero;
        private int _coin;
        private int _diamond;
        private int _score;
        private int _divisionExp;
        private Sex _sex;
        private int _age;
        private string _signature;
        private string _city;
        private int _maxScore;
        private int _maxDivisionExp;
        private int _funTimes;
        private int _funWinTimes;
        private int _competitionTimes;
        private int _competitionWinTimes;

        /// <summary>
        /// Raised through OnPropertyChanged once for each real change, including changes to the
        /// callback properties below and to the derived names DbHashCode, IsRobot, FunWinRate and
        /// CompetitionWinRate.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Callback properties are excluded from JSON and MessagePack, so delegates never travel
        /// with the data. Because these are properties, "+=" reads the current delegate, combines
        /// it with the new one and writes the result back, so several listeners can chain. A plain
        /// "=" replaces whatever was attached.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnLoginTimeChanged
        {
            get => onLoginTimeChanged;
            set
            {
                // Delegate Equals compares the invocation lists, so assigning an equal delegate
                // again raises nothing.
                if (Equals(onLoginTimeChanged, value))
                    return;
                onLoginTimeChanged = value;
                // The notification carries the callback property's own name, not LoginTime, so
                // PropertyChanged listeners can tell a re-wired callback apart from a data change.
                OnPropertyChanged(nameof(OnLoginTimeChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnLogoutTimeChanged
        {
            get => onLogoutTimeChanged;
            set
            {
                if (Equals(onLogoutTimeChanged, value))
                    return;
                onLogoutTimeChanged = value;
                OnPropertyChanged(nameof(OnLogoutTimeChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnNickNameChanged
        {
            get => onNickNameChanged;
            set
            {
                if (Equals(onNickNameChanged, value))
                    return;
                onNickNameChanged = value;
                OnPropertyChanged(nameof(OnNickNameChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnHeadIconChanged
        {
            get => onHeadIconChanged;
            set
            {
                if (Equals(onHeadIconChanged, value))
                    return;
                onHeadIconChanged = value;
                OnPropertyChanged(nameof(OnHeadIconChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnHeadFrameChanged
        {
            get => onHeadFrameChanged;
            set
            {
                if (Equals(onHeadFrameChanged, value))
                    return;
                onHeadFrameChanged = value;
                OnPropertyChanged(nameof(OnHeadFrameChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnCurrentHeroChanged
        {
            get => onCurrentHeroChanged;
            set
            {
                if (Equals(onCurrentHeroChanged, value))
                    return;
                onCurrentHeroChanged = value;
                OnPropertyChanged(nameof(OnCurrentHeroChanged));
            }
        }

        /// <summary>
        /// Invoked by the Coin setter as (player, oldCoin, newCoin). For example, a change from 100
        /// to 80 passes 100 and 80.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public Action<Player, int, int> OnCoinChanged
        {
            get => onCoinChanged;
            set
            {
                if (Equals(onCoinChanged, value))
                    return;

                onCoinChanged = value;
                OnPropertyChanged(nameof(OnCoinChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player, int, int> OnDiamondChanged
        {
            get => onDiamondChanged;
            set
            {
                if (Equals(onDiamondChanged, value))
                    return;

                onDiamondChanged = value;
                OnPropertyChanged(nameof(OnDiamondChanged));
            }
        }

        /// <summary>
        /// Invoked as (player, old, new) with the value after clamping, so the new value can differ
        /// from the one that was assigned.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public Action<Player, int, int> OnScoreChanged
        {
            get => onScoreChanged;
            set
            {
                if (Equals(onScoreChanged, value))
                    return;

                onScoreChanged = value;
                OnPropertyChanged(nameof(OnScoreChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player, int, int> OnDivisionExpChanged
        {
            get => onDivisionExpChanged;
            set
            {
                if (Equals(onDivisionExpChanged, value))
                    return;

                onDivisionExpChanged = value;
                OnPropertyChanged(nameof(OnDivisionExpChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnSexChanged
        {
            get => onSexChanged;
            set
            {
                if (Equals(onSexChanged, value))
                    return;

                onSexChanged = value;
                OnPropertyChanged(nameof(OnSexChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnAgeChanged
        {
            get => onAgeChanged;
            set
            {
                if (Equals(onAgeChanged, value))
                    return;

                onAgeChanged = value;
                OnPropertyChanged(nameof(OnAgeChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnSignatureChanged
        {
            get => onSignatureChanged;
            set
            {
                if (Equals(onSignatureChanged, value))
                    return;

                onSignatureChanged = value;
                OnPropertyChanged(nameof(OnSignatureChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnCityChanged
        {
            get => onCityChanged;
            set
            {
                if (Equals(onCityChanged, value))
                    return;

                onCityChanged = value;
                OnPropertyChanged(nameof(OnCityChanged));
            }
        }

        /// <summary>
        /// Fires only when the MaxScore setter stores a different clamped value, which includes
        /// each time Score rises above the stored maximum.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public Action<Player, int, int> OnMaxScoreChanged
        {
            get => onMaxScoreChanged;
            set
            {
                if (Equals(onMaxScoreChanged, value))
                    return;

                onMaxScoreChanged = value;
                OnPropertyChanged(nameof(OnMaxScoreChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player, int, int> OnMaxDivisionExpChanged
        {
            get => onMaxDivisionExpChanged;
            set
            {
                if (Equals(onMaxDivisionExpChanged, value))
                    return;

                onMaxDivisionExpChanged = value;
                OnPropertyChanged(nameof(OnMaxDivisionExpChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnFunTimesChanged
        {
            get => onFunTimesChanged;
            set
            {
                if (Equals(onFunTimesChanged, value))
                    return;

                onFunTimesChanged = value;
                OnPropertyChanged(nameof(OnFunTimesChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnFunWinTimesChanged
        {
            get => onFunWinTimesChanged;
            set
            {
                if (Equals(onFunWinTimesChanged, value))
                    return;

                onFunWinTimesChanged = value;
                OnPropertyChanged(nameof(OnFunWinTimesChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnCompetitionTimesChanged
        {
            get => onCompetitionTimesChanged;
            set
            {
                if (Equals(onCompetitionTimesChanged, value))
                    return;

                onCompetitionTimesChanged = value;
                OnPropertyChanged(nameof(OnCompetitionTimesChanged));
            }
        }

        [JsonIgnore]
        [IgnoreMember]
        public Action<Player> OnCompetitionWinTimesChanged
        {
            get => onCompetitionWinTimesChanged;
            set
            {
                if (Equals(onCompetitionWinTimesChanged, value))
                    return;

                onCompetitionWinTimesChanged = value;
                OnPropertyChanged(nameof(OnCompetitionWinTimesChanged));
            }
        }

        #region Sync to Database

        /// <summary>
        /// Tracks UserId exactly; the UserId setter raises a DbHashCode notification so listeners
        /// keyed on it update too.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public int DbHashCode => UserId;

        #endregion

        /// <summary>
        /// Client-synced and serialized as key 0, but it has no database sync attribute.
        /// </summary>
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(0)]
        public long SyncId
        {
            get => syncId;
            set
            {
                if (syncId == value) return;
                syncId = value;
                OnPropertyChanged(nameof(SyncId));
            }
        }

        /// <summary>
        /// MessagePack key 1. The setter raises DbHashCode and IsRobot before UserId because both
        /// are computed from it; otherwise a listener reacting to UserId first could read values
        /// that are not yet announced.
        /// </summary>
        [SqlParameterAttribute(SqlParameterType.Key)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(1)]
        public int UserId
        {
            get => userId;
            set
            {
                if (userId == value) return;
                userId = value;
                OnPropertyChanged(nameof(DbHashCode));
                OnPropertyChanged(nameof(IsRobot));
                OnPropertyChanged(nameof(UserId));
            }
        }

        /// <summary>
        /// Computed from UserId on every read and never stored or serialized; its change notice
        /// comes from the UserId setter.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool IsRobot => UserIdHelper.IsRobot(UserId);

        /// <summary>
        /// Compared with == on the enum, so any distinct value, including one not named in
        /// PlayerType, counts as a change.
        /// </summary>
        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(2)]
        public PlayerType Type
        {
            get => type;
            set
            {
                if (type == value) return;
                type = value;
                OnPropertyChanged(nameof(Type));
            }
        }

        /// <summary>
        /// Ignored by JSON and MessagePack but tagged for the database, so login time is persisted
        /// yet never sent to the client.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        public DateTime LoginTime
        {
            get => _loginTime;
            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind is treated as unchanged and fires nothing.
                if (_loginTime != value)
                {
                    _loginTime = value;
                    OnPropertyChanged(nameof(LoginTime));
                    // The callback runs after PropertyChanged, so both listeners see the new value
                    // in the field.
                    OnLoginTimeChanged?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// Like LoginTime, this is persisted through the database attributes but kept out of JSON
        /// and MessagePack.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        public DateTime LogoutTime
        {
            get => _logoutTime;
            set
            {
                if (_logoutTime != value)
                {
                    _logoutTime = value;
                    OnPropertyChanged(nameof(LogoutTime));
                    OnLogoutTimeChanged?.Invoke(this);
                }
            }
        }

        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(3)]
        public string NickName
        {
            get => _nickName;
            set
            {
                // String != compares by value, so re-assigning an equal string fires nothing,
                // while null and the empty string count as different.
                if (_nickName != value)
                {
                    _nickName = value;
                    OnPropertyChanged(nameof(NickName));
                    OnNickNameChanged?.Invoke(this);
                }
            }
        }

        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(4)]
        public string HeadIcon
        {
            get => _headIcon;
            set
            {
                if (_headIcon != value)
                {
                    _headIcon = value;
                    OnPropertyChanged(nameof(HeadIcon));
                    OnHeadIconChanged?.Invoke(this);
                }
            }
        }

        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(5)]
        public string HeadFrame
        {
            get => _headFrame;
            set
            {
                if (_headFrame != value)
                {
                    _headFrame = value;
                    OnPropertyChanged(nameof(HeadFrame));
                    OnHeadFrameChanged?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// No clamping here, unlike Score; whatever int is assigned is stored and reported.
        /// </summary>
        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(6)]
        public int Coin
        {
            get => _coin;
            set
            {
                if (_coin != value)
                {
                    // The old value is captured before the field is overwritten, because the
                    // callback needs both values after the assignment.
                    var oldCoin = _coin;
                    _coin = value;
                    OnPropertyChanged(nameof(Coin));
                    OnCoinChanged?.Invoke(this, oldCoin, value);
                }
            }
        }


        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(7)]
        public int Diamond
        {
            get => _diamond;
            set
            {
                // Uses the same old/new capture as Coin, and the callback gets the exact value
                // that was assigned.
                if (_diamond != value)
                {
                    var oldDiamond = _diamond;
                    _diamond = value;
                    OnPropertyChanged(nameof(Diamond));
                    OnDiamondChanged?.Invoke(this, oldDiamond, value);
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged only; there is no per-field callback for settings.
        /// </summary>
        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(8)]
        public string Settings
        {
            get => settings;
            set
            {
                // An ordinal comparison, so strings that differ only by case or culture rules
                // still count as a change.
                if (string.Equals(settings, value, StringComparison.Ordinal)) return;
                settings = value;
                OnPropertyChanged(nameof(Settings));
            }
        }

        /// <summary>
        /// Database-synced and serialized as key 9, but not marked for client sync.
        /// </summary>
        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [Key(9)]
        public int LastMailId
        {
            get => lastMailId;
            set
            {
                if (lastMailId == value) return;
                lastMailId = value;
                OnPropertyChanged(nameof(LastMailId));
            }
        }

        /// <summary>
        /// The setter only sees whole-collection replacement; adding or removing missions inside
        /// the dictionary raises nothing from this class.
        /// </summary>
        [DbSyncMemberAttribute(SyncMemberType.Dictionary)]
        [ClientSyncMemberAttribute(SyncMemberType.Dictionary)]
        [Key(10)]
        public StrKeySyncDictionary<Mission> Missions
        {
            get => missions;
            set
            {
                // Equals here falls back to whatever equality the dictionary type defines, which
                // for a plain class is reference identity.
                if (Equals(missions, value)) return;
                missions = value;
                OnPropertyChanged(nameof(Missions));
            }
        }

        /// <summary>
        /// Although the type is a dictionary keyed by int, both sync attributes tag it as List
        /// rather than Dictionary.
        /// </summary>
        [DbSyncMemberAttribute(SyncMemberType.List)]
        [ClientSyncMemberAttribute(SyncMemberType.List)]
        [Key(11)]
        public IntKeySyncDictionary<Mail> Mails
        {
            get => mails;
            set
            {
                if (Equals(mails, value)) return;
                mails = value;
                OnPropertyChanged(nameof(Mails));
            }
        }

        /// <summary>
        /// The same replace-only notification as Missions applies; changes inside the dictionary
        /// are not observed here.
        /// </summary>
        [DbSyncMemberAttribute(SyncMemberType.Dictionary)]
        [ClientSyncMemberAttribute(SyncMemberType.Dictionary)]
        [Key(12)]
        public StrKeySyncDictionary<Hero> Heroes
        {
            get => heroes;
            set
            {
                if (Equals(heroes, value)) return;
                heroes = value;
                OnPropertyChanged(nameof(Heroes));
            }
        }

        /// <summary>
        /// Tagged Json for both database and client sync, unlike the other collections, which use
        /// the Dictionary or List tags.
        /// </summary>
        [DbSyncMemberAttribute(SyncMemberType.Json)]
        [ClientSyncMemberAttribute(SyncMemberType.Json)]
        [Key(13)]
        public LongKeySyncDictionary<Material> Materials
        {
            get => materials;
            set
            {
                if (Equals(materials, value)) return;
                materials = value;
                OnPropertyChanged(nameof(Materials));
            }
        }

        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(14)]
        public int Score
        {
            get => _score;
            set
            {
                // The raw value is checked before clamping as a quick exit. A second check follows
                // because clamping can map a different input onto the current value, and in that
                // case nothing fires.
                if (_score == value) return;
                // ClampScore may rewrite the value through ref, so from here on "value" is the
                // clamped number that will be stored and reported.
                Singleton<ScoreManager>.Instance.ClampScore(ref value);
                if (_score != value)
                {
                    var oldScore = _score;
                    _score = value;
                    OnPropertyChanged(nameof(Score));
                    // Passes _score, the clamped value now stored, rather than the value
                    // originally assigned.
                    OnScoreChanged?.Invoke(this, oldScore, _score);
                    // This goes through the MaxScore setter, so the maximum is clamped again and
                    // raises its own PropertyChanged and OnMaxScoreChanged only when it grows. For
                    // example, Score 50→80 with MaxScore 70 sets MaxScore to 80, while a later
                    // 80→60 leaves it at Max(80,60)=80 and fires nothing.
                    MaxScore = Math.Max(MaxScore, _score);
                }
            }
        }

        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(15)]
        public int DivisionExp
        {
            get => _divisionExp;
            set
            {
                if (_divisionExp == value) return;
                // DivisionManager.ClampExp may rewrite the value through ref, so the same double
                // check as in Score applies.
                Singleton<DivisionManager>.Instance.ClampExp(ref value);
                if (_divisionExp != value)
                {
                    var oldDivisionExp = _divisionExp;
                    _divisionExp = value;
                    OnPropertyChanged(nameof(DivisionExp));
                    OnDivisionExpChanged?.Invoke(this, oldDivisionExp, _divisionExp);
                    // Pushes the running maximum up through the MaxDivisionExp setter after the
                    // callback has run, so callback listeners still see the old maximum.
                    MaxDivisionExp = Math.Max(MaxDivisionExp, _divisionExp);
                }
            }
        }

        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(16)]
        public string CurrentHero
        {
            get => _currentHero;
            set
            {
                if (_currentHero != value)
                {
                    _currentHero = value;
                    OnPropertyChanged(nameof(CurrentHero));
                    OnCurrentHeroChanged?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// Compared with != on the enum, so only a different Sex value notifies.
        /// </summary>
        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(17)]
        public Sex Sex
        {
            get => _sex;
            set
            {
                if (_sex != value)
                {
                    _sex = value;
                    OnPropertyChanged(nameof(Sex));
                    OnSexChanged?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// Not range-checked; any int, including zero or a negative number, is stored and reported.
        /// </summary>
        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(18)]
        public int Age
        {
            get => _age;
            set
            {
                if (_age != value)
                {
                    _age = value;
                    OnPropertyChanged(nameof(Age));
                    OnAgeChanged?.Invoke(this);
                }
            }
        }

        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(19)]
        public string Signature
        {
            get => _signature;
            set
            {
                if (_signature != value)
                {
                    _signature = value;
                    OnPropertyChanged(nameof(Signature));
                    OnSignatureChanged?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanged only; whatever consumes this count is outside this class.
        /// </summary>
        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(20)]
        public int FreeModifyTimesOfNickName
        {
            get => freeModifyTimesOfNickName;
            set
            {
                if (freeModifyTimesOfNickName == value) return;
                freeModifyTimesOfNickName = value;
                OnPropertyChanged(nameof(FreeModifyTimesOfNickName));
            }
        }

        /// <summary>
        /// Client-synced only; there are no database or SQL attributes here, so the database-sync
        /// tags do not cover the city.
        /// </summary>
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(21)]
        public string City
        {
            get => _city;
            set
            {
                if (_city != value)
                {
                    _city = value;
                    OnPropertyChanged(nameof(City));
                    OnCityChanged?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// Assigning this directly can lower the maximum, because the setter does not compare
        /// against Score; only the Score setter pushes it up with Math.Max.
        /// </summary>
        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(22)]
        public int MaxScore
        {
            get => _maxScore;
            set
            {
                if (_maxScore == value) return;
                // Clamped with the same ScoreManager rule as Score, so the maximum stays inside
                // the range Score can hold.
                Singleton<ScoreManager>.Instance.ClampScore(ref value);
                if (_maxScore != value)
                {
                    var oldMaxScore = _maxScore;
                    _maxScore = value;
                    OnPropertyChanged(nameof(MaxScore));
                    OnMaxScoreChanged?.Invoke(this, oldMaxScore, _maxScore);
                }
            }
        }

        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(23)]
        public int MaxDivisionExp
        {
            get => _maxDivisionExp;
            set
            {
                // A raw-value early exit mirrors DivisionExp; the clamp below can still make the
                // value equal to the current one, which then fires nothing.
                if (_maxDivisionExp == value) return;
                
                Singleton<DivisionManager>.Instance.ClampExp(ref value);
                if (_maxDivisionExp != value)
                {
                    var oldMaxDivisionExp = _maxDivisionExp;
                    _maxDivisionExp = value;
                    OnPropertyChanged(nameof(MaxDivisionExp));
                    OnMaxDivisionExpChanged?.Invoke(this, oldMaxDivisionExp, _maxDivisionExp);
                }
            }
        }

        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(24)]
        public int FunTimes
        {
            get => _funTimes;
            set
            {
                if (_funTimes != value)
                {
                    _funTimes = value;
                    // FunWinRate is raised first because it derives from this count; listeners
                    // that read the rate after a FunTimes notice then see a consistent pair.
                    OnPropertyChanged(nameof(FunWinRate));
                    OnPropertyChanged(nameof(FunTimes));
                    OnFunTimesChanged?.Invoke(this);
                }
            }
        }

        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(25)]
        public int FunWinTimes
        {
            get => _funWinTimes;
            set
            {
                if (_funWinTimes != value)
                {
                    _funWinTimes = value;
                    // A win-count change also moves the rate, so the rate is announced before the
                    // count.
                    OnPropertyChanged(nameof(FunWinRate));
                    OnPropertyChanged(nameof(FunWinTimes));
                    OnFunWinTimesChanged?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// The win percentage is rounded to a whole number. For example, 3 wins of 7 games gives
        /// 42.857…, which rounds to 43. With 0 games the result is 0 instead of a division by zero.
        /// Math.Round rounds halves to even, so 1 of 8 (12.5) gives 12. It is left out of
        /// MessagePack but not marked JsonIgnore.
        /// </summary>
        [IgnoreMember]
        public float FunWinRate => FunTimes > 0 ? (float)Math.Round((float)FunWinTimes / FunTimes * 100) : 0;

        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(26)]
        public int CompetitionTimes
        {
            get => _competitionTimes;
            set
            {
                if (_competitionTimes != value)
                {
                    _competitionTimes = value;
                    // The rate notice again precedes the count notice, as in FunTimes.
                    OnPropertyChanged(nameof(CompetitionWinRate));
                    OnPropertyChanged(nameof(CompetitionTimes));
                    OnCompetitionTimesChanged?.Invoke(this);
                }
            }
        }

        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(27)]
        public int CompetitionWinTimes
        {
            get => _competitionWinTimes;
            set
            {
                if (_competitionWinTimes != value)
                {
                    _competitionWinTimes = value;
                    OnPropertyChanged(nameof(CompetitionWinRate));
                    OnPropertyChanged(nameof(CompetitionWinTimes));
                    OnCompetitionWinTimesChanged?.Invoke(this);
                }
            }
        }

        /// <summary>
        /// Computed the same way as FunWinRate. For example, 5 wins of 8 games gives 62.5, which
        /// rounds to 62 under round-half-to-even, and 0 games gives 0.
        /// </summary>
        [IgnoreMember]
        public float CompetitionWinRate => CompetitionTimes > 0 ? (float)Math.Round((float)CompetitionWinTimes / CompetitionTimes * 100) : 0;

        /// <summary>
        /// Persisted through the database tags but excluded from JSON and MessagePack, so the
        /// client never receives it.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        public DateTime ComplainCdExpiredTime
        {
            get => complainCdExpiredTime;
            set
            {
                // DateTime.Equals compares ticks only, like the == checks on LoginTime and
                // LogoutTime.
                if (DateTime.Equals(complainCdExpiredTime, value)) return;
                complainCdExpiredTime = value;
                OnPropertyChanged(nameof(ComplainCdExpiredTime));
            }
        }

        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(28)]
        public int DivisionSeasonId
        {
            get => divisionSeasonId;
            set
            {
                if (divisionSeasonId == value) return;
                divisionSeasonId = value;
                OnPropertyChanged(nameof(DivisionSeasonId));
            }
        }

        /// <summary>
        /// The constructor sets this to true, so a newly created Player starts with it enabled.
        /// </summary>
        [SqlParameterAttribute(SqlParameterType.Key)]
        [DbSyncMemberAttribute(SyncMemberType.Value)]
        [ClientSyncMemberAttribute(SyncMemberType.Value)]
        [Key(29)]
        public bool EnabledGeoLocation
        {
            get => enabledGeoLocation;
            set
            {
                if (enabledGeoLocation == value) return;
                enabledGeoLocation = value;
                OnPropertyChanged(nameof(EnabledGeoLocation));
            }
        }

        /// <summary>
        /// The times and strings are written straight to the backing fields, so no notices or
        /// callbacks fire for them. Strings start empty rather than null, but Settings is never set
        /// and stays null. Coin, Score, the counters and Type keep their default zero.
        /// </summary>
        public Player()
        {
            // Both times take the local clock at construction, so a new Player looks as if it
            // logged in and out at the same moment.
            _loginTime = DateTime.Now;
            _logoutTime = DateTime.Now;
            _nickName = string.Empty;
            _headIcon = string.Empty;
            _headFrame = string.Empty;
            _currentHero = string.Empty;
            // The collections go through their setters. PropertyChanged has no subscribers yet, so
            // no notice reaches anyone.
            Missions = new StrKeySyncDictionary<Mission>();
            Mails = new IntKeySyncDictionary<Mail>();
            Heroes = new StrKeySyncDictionary<Hero>();
            Materials = new LongKeySyncDictionary<Material>();
            _signature = string.Empty;
            _city = string.Empty;
            // default(DateTime) already equals DateTime.MinValue, so this setter call hits its
            // early return and changes nothing.
            ComplainCdExpiredTime = DateTime.MinValue;
            // The setter moves the field from its default false to true. The notice it raises has
            // no subscriber this early.
            EnabledGeoLocation = true;
        }

        /// <summary>
        /// A linear scan that returns the first mail whose State matches, in whatever order
        /// Mails.Values yields. It returns null when no mail matches or the collection is empty, so
        /// callers must check the result.
        /// </summary>
        public Mail GetMailByState(MailState state)
        {
            foreach(var value in Mails.Values)
            {
                if (value.State == state)
                {
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts every mail whose State matches by scanning the whole collection each call; an
        /// empty collection or no match gives 0.
        /// </summary>
        public int GetMailCountByState(MailState state)
        {
            var ret = 0;
            foreach(var value in Mails.Values)
            {
                if (value.State == state)
                {
                    ret ++;
                }
            }
            return ret;
        }

        /// <summary>
        /// Protected so derived classes can announce their own properties. When no one subscribes,
        /// the null-conditional call does nothing, and a fresh event-args object is built for each
        /// notice.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
