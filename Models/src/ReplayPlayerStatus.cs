/*
 * Playback states of a replay player; Stoped is zero and is the default value.
 */
namespace Models
{
    public enum ReplayPlayerStatus
    {
        Stoped,
        Playing,
        Paused
    }
}
