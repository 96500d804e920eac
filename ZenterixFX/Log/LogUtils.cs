/*
 * Writes each log line to the debug trace and, once UsingLog has chosen a file, appends it there
 * too; LogInfo and LogError differ only in the level they pass.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace ZenterixFX.Log
{
    /// <summary>
    /// One log file per process, named by UsingLog, under %TEMP%\ZenterixFX\Log.
    /// </summary>
    public static class LogUtils
    {
        private static readonly object _lock = new object();
        private static string _sFilePath = "";

        /// <summary>
        /// 指定日志名，之后的日志写入 &lt;name&gt;_&lt;yyyy_MM_dd&gt;.log
        /// </summary>
        public static void UsingLog(string sName)
        {
            string sDir = Path.Combine(Path.GetTempPath(), "ZenterixFX", "Log");
            Directory.CreateDirectory(sDir);
            // The date is taken once here, so a process running past midnight keeps appending to
            // the file of the day UsingLog ran.
            _sFilePath = Path.Combine(sDir, string.Format("{0}_{1}.log", sName, DateTime.Now.ToString("yyyy_MM_dd")));
        }

        public static void LogInfo(string sLog, string sModel)
        {
            Write("Info", sLog, sModel);
        }

        public static void LogError(string sLog, string sModel)
        {
            Write("Error", sLog, sModel);
        }

        private static void Write(string sLevel, string sLog, string sModel)
        {
            // Each line holds the timestamp, process id, level, module and text, bracketed and
            // spaced by two blanks.
            string sLine = string.Format("{0}  [{1}]  [{2}]  [{3}]  {4}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss-fff"), Process.GetCurrentProcess().Id, sLevel, sModel, sLog);
            Trace.WriteLine(sLine);
            // Before UsingLog lines only go to Trace.
            if (string.IsNullOrEmpty(_sFilePath))
                return;
            try
            {
                // The lock keeps appends from several threads from interleaving; a failed append
                // is swallowed.
                lock (_lock)
                {
                    File.AppendAllText(_sFilePath, sLine + Environment.NewLine);
                }
            }
            catch { }
        }
    }
}
