/*
 * States of a friend relation; Undefined is zero and is the default value.
 */
namespace Models
{
    public enum FriendRelationState
    {
        Undefined,
        Normal,
        RequestMake,
        ExpectMake
    }
}
