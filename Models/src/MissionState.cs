/*
 * Mission progress states; Unfinished is zero and is the default value.
 */
namespace Models
{
    public enum MissionState
    {
        Unfinished,
        Finished,
        Taked,
        TimeOut
    }
}
