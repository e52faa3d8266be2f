/*
 * Friendship states; Undefined is zero, so a default value reads as undefined.
 */
namespace Models
{
    public enum FriendState
    {
        Undefined,
        Normal,
        RequestAdd,
        ExpectAdd
    }
}
