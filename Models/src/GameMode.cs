/*
 * Game modes a fight can run in; ReplayRecord stores one of these in each step.
 */
namespace Models
{
    public enum GameMode
    {
        Fun,
        Competition,
        Room,
        Hero
    }
}
