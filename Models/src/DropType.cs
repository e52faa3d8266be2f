/*
 * Kinds of reward a drop can grant: coin, diamond, material or experience.
 */
namespace Models
{
    public enum DropType
    {
        Coin,
        Diamond,
        Material,
        Exp
    }
}
