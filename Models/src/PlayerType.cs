/*
 * Player categories; Normal is the only value and so is also the default.
 */
namespace Models
{
    public enum PlayerType
    {
        Normal
    }
}
