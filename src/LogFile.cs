/*
 * Writes text lines to a log file in Shift_JIS encoding, either appending to or overwriting it.
 * ThreadLogFile takes one lock around writer creation, writing and disposal so several threads can
 * share one log.
 */
using System;
using System.IO;
using System.Text;

namespace Utils
{
    public class LogFile : IDisposable
    {
        private string _fullPath;
        private StreamWriter _writer;

        public LogFile(string fullPath, bool fgAppend)
        {
            _fullPath = fullPath;
            Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS");
            _createWriter(fullPath, fgAppend, sjisEnc);
        }

        /// <summary>
        /// Called from the base constructor: a derived class's field initializers have already run
        /// by then, but not its constructor body.
        /// </summary>
        protected virtual void _createWriter(string fullPath, bool fgAppend, Encoding sjisEnc)
        {
            _writer = new StreamWriter(fullPath, fgAppend, sjisEnc);
        }

        public virtual void Dispose()
        {
            // The null check makes repeated Dispose calls harmless, and nulling the writer makes
            // later WriteLine calls do nothing.
            if (_writer != null)
            {
                _writer.Flush();
                _writer.Close();
                _writer = null;
            }
        }

        public virtual void WriteLine(string msg)
        {
            // Writes nothing once disposed; there is no flush here, so lines can stay buffered
            // until Dispose.
            if (_writer != null)
            {
                _writer.WriteLine(msg);
            }
        }
    }

    public class ThreadLogFile : LogFile
    {
        /// <summary>
        /// One lock guards all three overrides, so a WriteLine cannot run while Dispose is closing
        /// the writer.
        /// </summary>
        private object _lockObj = new object();

        public ThreadLogFile(string fullPath, bool fgAppend)
            : base(fullPath, fgAppend)
        {
        }

        protected override void _createWriter(string fullPath, bool fgAppend, Encoding sjisEnc)
        {
            lock (_lockObj)
            {
                base._createWriter(fullPath, fgAppend, sjisEnc);
            }
        }

        public override void WriteLine(string msg)
        {
            lock (_lockObj)
            {
                base.WriteLine(msg);
            }
        }

        public override void Dispose()
        {
            lock (_lockObj)
            {
                base.Dispose();
            }
        }
    }
}
