/*
 * Base MessagePack message that uses integer keys 0 to 2 for the id and error fields, so subclass
 * keys must avoid those numbers.
 */
using MessagePack;

public abstract class BaseNetworkMsg : INetworkMsg
{
    [Key(0)]
    public int MsgId { get; set; }

    [Key(1)]
    public int ErrorCode { get; set; }

    [Key(2)]
    public string ErrorText { get; set; }
}
