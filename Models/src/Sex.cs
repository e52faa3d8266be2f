/*
 * Player sex; Female is zero and therefore the default value.
 */
namespace Models
{
    public enum Sex
    {
        Female,
        Male
    }
}
