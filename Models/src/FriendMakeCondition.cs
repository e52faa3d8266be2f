/*
 * Config values for making a friend relation: uniqueness flag, relation, intimacy, diamond price
 * and material.
 */
using BaseTypes;

namespace Models
{
    public class FriendMakeCondition
    {
        public bool IsUnique { get; set; }  // 是否是奇点
        public FriendRelation Relation { get; set; }  // 关系
        public int Intimacy { get; set; }  // 亲密度
        public int DiamondPrice { get; set; }
        public string Material { get; set; }
    }
}
