/*
 * MessagePack-serializable chat line holding the sender's id, sex and nickname and the text, under
 * integer keys 0 to 3.
 */
using Models;
using MessagePack;

[MessagePackObject]
public class MsgItem
{
    [Key(0)]
    public int      UserId;

    [Key(1)]
    public Sex      Sex;

    [Key(2)]
    public string   Nickname;

    [Key(3)]
    public string   Text;
}
