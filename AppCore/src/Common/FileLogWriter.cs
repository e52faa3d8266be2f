/*
 * Appends each log line to a file, ignoring the level; Dispose closes the file.
 */
using Common;
using System;
using System.IO;

namespace AppCore.Common
{
    public class FileLogWriter : ILogWriter, IDisposable
    {
        private readonly FileStream _stream;
        private readonly StreamWriter _writer;

        public FileLogWriter(string path)
        {
            // Append creates the file if missing and starts writing at its end.
            _stream = new FileStream(path, FileMode.Append);
            _writer = new StreamWriter(_stream);
        }

        public void Write(global::Common.LogType type, string log)
        {
            _writer.WriteLine(log);
            // Flushed per line so text reaches the file without waiting for Dispose.
            _writer.Flush();
        }

        public void Dispose()
        {
            _writer.Flush();
            _writer.Close();
            _stream.Close();
        }
    }
}
