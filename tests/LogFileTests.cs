/*
 * Writes lines through LogFile or ThreadLogFile into a temporary file, disposes the log, then
 * reads the file back as Shift_JIS. Non-ASCII lines match only if they were written in that
 * encoding.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Utils.Tests
{
    public class LogFileTests
    {
        /// <summary>
        /// GetTempFileName creates an empty file, and xUnit builds a new instance for each test, so
        /// each test gets its own file.
        /// </summary>
        private string _path = Path.GetTempFileName();

        private void _write(LogFile log, params string[] lines)
        {
            foreach (string line in lines)
            {
                log.WriteLine(line);
            }
            // Disposing before any read makes the written lines reach the file. The log is
            // finished after this.
            log.Dispose();
        }

        private string[] _read()
        {
            return File.ReadAllLines(_path, Encoding.GetEncoding("Shift_JIS"));
        }

        [Fact]
        public void LinesAreWrittenInShiftJis()
        {
            _write(new LogFile(_path, false), "開始", "終了");
            Assert.Equal(new[] { "開始", "終了" }, _read());
        }

        [Fact]
        public void AppendKeepsLinesAndOverwriteDoesNot()
        {
            _write(new LogFile(_path, false), "一");
            // true appends to what is there, and false starts the file over.
            _write(new LogFile(_path, true), "二");
            Assert.Equal(new[] { "一", "二" }, _read());
            _write(new LogFile(_path, false), "三");
            Assert.Equal(new[] { "三" }, _read());
        }

        [Fact]
        public void WriteLineAfterDisposeWritesNothing()
        {
            LogFile log = new LogFile(_path, false);
            _write(log, "一");
            // A write after disposal must be ignored without throwing, or the test fails here.
            log.WriteLine("二");
            Assert.Equal(new[] { "一" }, _read());
        }

        [Fact]
        public void ThreadLogFileKeepsEveryLineWhole()
        {
            ThreadLogFile log = new ThreadLogFile(_path, false);
            List<Thread> threads = new List<Thread>();
            HashSet<string> expected = new HashSet<string>();
            // Four threads of 20000 distinct lines each give 80000 expected lines.
            for (int t = 0; t < 4; t++)
            {
                List<string> lines = new List<string>();
                for (int i = 0; i < 20000; i++)
                {
                    lines.Add("スレッド" + t + " 行" + i);
                }
                expected.UnionWith(lines);
                // lines is declared inside the loop, so each thread captures its own list.
                threads.Add(new Thread(() => lines.ForEach(log.WriteLine)));
            }
            threads.ForEach(th => th.Start());
            threads.ForEach(th => th.Join());
            log.Dispose();
            string[] written = _read();
            // An equal count shows that no lines were lost or merged, and SetEquals shows that
            // none were split or mixed.
            Assert.Equal(expected.Count, written.Length);
            Assert.True(expected.SetEquals(written));
        }
    }
}
