/*
 * Severity of a log line, ordered from Debug (0) to Error (3).
 */
namespace Common
{
    public enum LogType
    {
        Debug,
        Info,
        Warning,
        Error,
    }
}
