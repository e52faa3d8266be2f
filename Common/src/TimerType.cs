/*
 * Names the timer kinds; the enum has no behaviour of its own.
 */
namespace Common
{
    public enum TimerType
    {
        System,
        Unity,
        Logic,
        OneShot,
        Coroutine,
        Loop,
        NormalTimer,
        AddUpdate,
        SingleShot,
    }
}
