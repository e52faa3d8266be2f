/*
 * Kinds of friend relation; Count comes last and equals the number of kinds, five.
 */
namespace Models
{
    public enum FriendRelation
    {
        Friend,
        Lover,
        Spouse,
        Brother,
        Buddie,
        Count
    }
}
