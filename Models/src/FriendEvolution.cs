/*
 * Pairs the conditions for making and for removing one friend relation.
 */
using Common;

namespace Models
{
    public class FriendEvolution
    {
        public FriendMakeCondition MakeCondition { get; set; }
        public FriendRemoveCondition RemoveCondition { get; set; }
    }
}
