namespace Models
{
    /// <summary>
    /// An object the client keeps a copy of, addressed by SyncId in the sync messages.
    /// </summary>
    public interface IClientSyncObject
    {
        long SyncId { get; set; }
    }

    /// <summary>
    /// An object written back to the database when it raises PropertyChanged; DbHashCode
    /// identifies its row.
    /// </summary>
    public interface IDbSyncObject
    {
        int DbHashCode { get; }
    }
}
