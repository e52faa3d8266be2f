/*
 * Creates a timer of the given TimerType; the name and asyncTick arguments are optional.
 */
namespace Common
{
    public interface ITimerFactory
    {
        ITimer Create(TimerType type, string name = "", bool asyncTick = false);
    }
}
