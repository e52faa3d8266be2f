/*
 * Pairs a placeholder string with a sprite name as plain settable properties.
 */
namespace Models
{
    public class EmojiPlaceholder
    {
        public string Placeholder { get; set; }
        public string SpriteName { get; set; }
    }
}
