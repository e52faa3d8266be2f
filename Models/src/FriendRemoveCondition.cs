/*
 * Diamond price and material tied to removing a friend relation.
 */
namespace Models
{
    public class FriendRemoveCondition
    {
        public int DiamondPrice { get; set; }
        public string Material { get; set; }
    }
}
