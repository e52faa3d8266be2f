/*
 * Carries the identity and appearance fields of a chat participant, serialized by MessagePack at
 * key indices 0 through 4.
 */
using MessagePack;

namespace Models
{
	[MessagePackObject]
    public class ChatContact
    {
        [Key(0)]
        public int UserId { get; set; }
        [Key(1)]
        public string NickName { get; set; }
        [Key(2)]
        public string HeadIcon { get; set; }
        [Key(3)]
        public string HeadFrame { get; set; }
        [Key(4)]
        public Sex Sex { get; set; }
        /// <summary>
        /// Overwrites all five fields from the given player; a null player throws.
        /// </summary>
        public void CopyFrom(Player player)
        {
            UserId = player.UserId;
            NickName = player.NickName;
            HeadIcon = player.HeadIcon;
            HeadFrame = player.HeadFrame;
            Sex = player.Sex;
        }
    }
}
