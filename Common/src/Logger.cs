/*
 * Routes formatted log messages to writers, each registered under a target flag. Each Info,
 * Warning or Error call is first checked against Masks. Log then prefixes the local time with
 * milliseconds and the level, formats the message, and hands it to every writer whose flags are
 * all set in the requested targets. Start enables every mask; Stop disposes and drops all writers.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Common
{
    public class Logger : Singleton<Logger>
    {
        private readonly Dictionary<LogTarget, ILogWriter> _writers = new Dictionary<LogTarget, ILogWriter>();
        private readonly object _lock = new object();

        public LogMask Masks { get; set; }

        public void Start()
        {
            this.Masks = LogMask.All;
        }

        public void Stop()
        {
            foreach (var writer in _writers)
            {
                writer.Value.Dispose();
            }

            _writers.Clear();
        }

        public void AddWriter(LogTarget target, ILogWriter writer)
        {
            // Dictionary.Add throws if a writer is already registered for the same target.
            _writers.Add(target, writer);
        }

        public void LogInfo(string log)
        {
            // Passing the text as the argument to "{0}" keeps any braces inside it from being read
            // as format items; the other single-string overloads do the same.
            this.LogInfo(LogTarget.All, "{0}", log);
        }

        public void LogInfo(string format, params object[] args)
        {
            this.LogInfo(LogTarget.All, format, args);
        }

        public void LogInfo(LogTarget targets, string format, params object[] args)
        {
            if (this.Masks.HasFlag(LogMask.Info))
            {
                this.Log(LogType.Info, targets, format, args);
            }
        }

        public void LogError(string log)
        {
            this.LogError(LogTarget.All, "{0}", log);
        }

        public void LogError(string format, params object[] args)
        {
            this.LogError(LogTarget.All, format, args);
        }

        public void LogError(LogTarget targets, string format, params object[] args)
        {
            if (this.Masks.HasFlag(LogMask.Error))
            {
                this.Log(LogType.Error, targets, format, args);
            }
        }

        public void LogWarning(string log)
        {
            this.LogWarning(LogTarget.All, "{0}", log);
        }

        public void LogWarning(string format, params object[] args)
        {
            this.LogWarning(LogTarget.All, format, args);
        }

        public void LogWarning(LogTarget targets, string format, params object[] args)
        {
            if (this.Masks.HasFlag(LogMask.Warning))
            {
                this.Log(LogType.Warning, targets, format, args);
            }
        }

        public void LogException(Exception e)
        {
            // Every line goes through LogError, so exceptions are not logged while the Error mask
            // is off.
            this.LogError("{0} - {1}", e.GetType().Name, e.Message);

            if (!string.IsNullOrEmpty(e.StackTrace))
            {
                this.LogError(e.StackTrace);
            }

            // Inner exceptions of an AggregateException are logged recursively, so nested
            // aggregates come out as consecutive entries.
            if (e is AggregateException aggregate)
            {
                this.LogAggregateException(aggregate);
            }
        }

        private void LogAggregateException(AggregateException e)
        {
            foreach (var exp in e.InnerExceptions)
            {
                this.LogException(exp);
            }
        }

        private void Log(LogType type, LogTarget targets, string format, params object[] args)
        {
            var sb = new StringBuilder();
            sb.AppendFormat("[{0}] {1} - ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), type.ToString());
            sb.AppendFormat(format, args);
            var log = sb.ToString();

            foreach (var writer in _writers)
            {
                // HasFlag is true when all bits of the writer's key are set in targets; a writer
                // keyed by one flag is reached by any targets value that contains that flag.
                if (targets.HasFlag(writer.Key))
                {
                    // The lock serializes Write calls, so concurrent loggers do not interleave
                    // output inside a writer.
                    lock (_lock)
                    {
                        writer.Value.Write(type, log);
                    }
                }
            }
        }
    }
}
