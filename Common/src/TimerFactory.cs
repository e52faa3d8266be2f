/*
 * Global slot for the ITimerFactory in use; it stays null until something assigns it.
 */
namespace Common
{
    public static class TimerFactory
    {
        public static ITimerFactory Instance { get; set; }
    }
}
