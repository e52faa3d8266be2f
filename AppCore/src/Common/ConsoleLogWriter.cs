/*
 * Writes log lines to the Unity console, choosing the console call by log level.
 */
using Common;
using UnityEngine;
using System;

namespace AppCore.Common
{
    public class ConsoleLogWriter : ILogWriter, IDisposable
    {
        /// <summary>
        /// Info and Debug go to Debug.Log, Error and Warning to their own calls.
        /// </summary>
        public void Write(global::Common.LogType type, string log)
        {
            // Any level not listed here falls through the switch and writes nothing.
            switch (type)
            {
                case global::Common.LogType.Info:
                case global::Common.LogType.Debug:
                    Debug.Log(log);
                    break;
                case global::Common.LogType.Error:
                    Debug.LogError(log);
                    break;
                case global::Common.LogType.Warning:
                    Debug.LogWarning(log);
                    break;
            }
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
