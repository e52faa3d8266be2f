/*
 * Seat state in a room; Empty is zero, so a default seat reads as empty.
 */
namespace Models
{
    public enum RoomMemberState
    {
        Empty,
        NotReady,
        Ready
    }
}
