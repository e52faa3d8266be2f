/*
 * Log sink that takes a LogType and a line of text, and is disposable.
 */
using System;

namespace Common
{
    public interface ILogWriter : IDisposable
    {
        void Write(LogType type, string log);
    }
}
