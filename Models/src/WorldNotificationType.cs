/*
 * World notification kinds; Count comes last and equals the number of kinds, two.
 */
namespace Models
{
    public enum WorldNotificationType
    {
        System,
        Game,
        Count
    }
}
