using System;

namespace Models
{
    /// <summary>
    /// How a synced member is carried: a plain value or one of the collection forms.
    /// </summary>
    public enum SyncMemberType
    {
        Value,
        Simple,
        Dictionary,
        List,
        Json
    }

    public enum SqlParameterType
    {
        Value,
        Key
    }

    /// <summary>
    /// Marks a property whose changes are pushed to the client.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ClientSyncMemberAttribute : Attribute
    {
        public SyncMemberType Type { get; }

        public ClientSyncMemberAttribute(SyncMemberType type = SyncMemberType.Value)
        {
            Type = type;
        }
    }

    /// <summary>
    /// Marks a property whose changes are written back to the database.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DbSyncMemberAttribute : Attribute
    {
        public SyncMemberType Type { get; }

        public DbSyncMemberAttribute(SyncMemberType type = SyncMemberType.Value)
        {
            Type = type;
        }
    }

    /// <summary>
    /// Maps a class to its table: Keys is a comma separated column list, Where the update condition.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DbSyncObjectAttribute : Attribute
    {
        public string Table { get; set; }
        public string Keys { get; set; }
        public string Where { get; set; }
    }

    /// <summary>
    /// Marks a property that is bound as a SQL parameter of the same name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SqlParameterAttribute : Attribute
    {
        public SqlParameterType Type { get; }

        public SqlParameterAttribute(SqlParameterType type = SqlParameterType.Value)
        {
            Type = type;
        }
    }
}
