/*
 * Writes module-tagged log lines to one file per module from a single background writer. Info and
 * Error format a line with the time, process and thread ids, and a calling method found on the
 * stack, then put it on a shared blocking queue and return. The singleton's constructor runs on
 * first logging. It starts a task that settles the folder, starts the writer thread, and ten
 * seconds later deletes old day folders. The writer creates a FileLog the first time a module name
 * appears and appends each line to that module's file in queue order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Lorrevia.Shared.Log
{
    public class Utils
    {
        /// <summary>
        /// Nothing is built until Instance is first read, which happens inside Info or Error, so
        /// the first log call is what starts the writer and the cleanup.
        /// </summary>
        private static readonly Lazy<Utils> lazy = new Lazy<Utils>(() => new Utils());

        private static Utils Instance
        {
            get
            {
                return lazy.Value;
            }
        }
        /// <summary>
        /// Returns once the line is queued and written to Trace with a "pelbeza =&gt; " prefix; the
        /// file write happens later on the writer thread.
        /// </summary>
        public static void Info(string sModel, string sLog, int iSatck = 2)
        {
            int id = Thread.CurrentThread.ManagedThreadId;//由操作系统返回的唯一线程标识符。

            string sTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss-fff");
            // Frame 0 is Info itself, so the default 2 names the method that called Info's caller.
            StackFrame oFrame = new StackFrame(iSatck); ;//这是调用堆栈信息的状态
            MethodBase oMethod = oFrame.GetMethod();//该属性允许您获取与此调用关联的方法。

            string sClassName = oMethod.DeclaringType.FullName;//获取声明此成员的类的类型
            string sMethodName = oMethod.Name;//获取此成员名称
            // The resulting shape is "<time>  [<pid>:<thread id>]  [Info]  <class>::<method>
            // <text>", with milliseconds after a dash in the time.
            string sLogInfo = $"{sTime}  [{Process.GetCurrentProcess().Id}:{id}]  [Info]  {sClassName}::{sMethodName}  {sLog}";
            LogItemStruct oLogInfo = new LogItemStruct();
            oLogInfo.sLog = sLogInfo;
            oLogInfo.sModel = sModel;
            Trace.WriteLine("pelbeza => " + sLogInfo);
            Instance.m_vLogBlocks.Add(oLogInfo);
        }
        /// <summary>
        /// Builds the same line as Info with an [Error] tag, but writes nothing to Trace, and any
        /// exception, such as a frame with no declaring type, is dropped.
        /// </summary>
        public static void Error(string sModel, string sLog, int iSatck = 2)
        {
            try
            {
                int id = Thread.CurrentThread.ManagedThreadId;//由操作系统返回的唯一线程标识符。

                string sTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss-fff");
                StackFrame oFrame = new StackFrame(iSatck); ;//这是调用堆栈信息的状态
                MethodBase oMethod = oFrame.GetMethod();//该属性允许您获取与此调用关联的方法。

                string sClassName = oMethod.DeclaringType.FullName;//获取声明此成员的类的类型
                string sMethodName = oMethod.Name;//获取此成员名称
                string sLogInfo = $"{sTime}  [{Process.GetCurrentProcess().Id}:{id}]  [Error]  {sClassName}::{sMethodName}  {sLog}";
                LogItemStruct oLogInfo = new LogItemStruct();
                oLogInfo.sLog = sLogInfo;
                oLogInfo.sModel = sModel;
                Instance.m_vLogBlocks.Add(oLogInfo);
            }
            catch { }
        }

        public static string m_sDirPath = "";
        /// <summary>
        /// The background task keeps a non-empty value and fills in the default folder only when
        /// this is empty. Each new module's file goes into whatever this holds when that module's
        /// first line is written.
        /// </summary>
        public static void init(string sPath)
        {
            m_sDirPath = sPath;
        }
        /// <summary>
        /// Producers add from any thread and the single writer thread takes in order. Lines logged
        /// before the writer starts wait here.
        /// </summary>
        private BlockingCollection<LogItemStruct> m_vLogBlocks = new BlockingCollection<LogItemStruct>();
        /// <summary>
        /// Keyed by module name, so two calls with the same sModel share one file.
        /// </summary>
        private Dictionary<string, FileLog> m_vLogMap = new Dictionary<string, FileLog>();

        public Utils()
        {
            //初始化目录状态
            try
            {
                // Directory work runs off the caller's thread, so the first log call does not wait
                // for disk access.
                Task.Run(() =>
                {
                    try
                    {
                        if (string.IsNullOrEmpty(m_sDirPath))
                        {
                            string sLocal = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                            // The default layout is
                            // ApplicationData\LorreviaPc\Log\<yyyy_MM_dd>\Time<HHmmss>_Pid<process
                            // id>. Cleanup depends on this day folder name format.
                            string sDir = string.Format(@"LorreviaPc\Log\{0}\Time{1}_Pid{2}", DateTime.Now.ToString("yyyy_MM_dd") /*年月日*/, DateTime.Now.ToString("HHmmss") /*时分秒*/, Process.GetCurrentProcess().Id);
                            m_sDirPath = Path.Combine(sLocal, sDir);
                        }
                        if (!Directory.Exists(m_sDirPath))
                        {
                            Directory.CreateDirectory(m_sDirPath);
                        }

                        // Marked as a background thread so it does not keep the process alive.
                        Thread LogLogic = new Thread(() => { RunLogLogic(); })
                        {
                            IsBackground = true
                        };
                        LogLogic.Start();
                        // Cleanup is delayed ten seconds and runs once, on this task, after the
                        // writer has started.
                        Thread.Sleep(10000);

                        RunClearLogic();
                    }
                    catch { }
                });
            }
            catch { }
        }
        private void RunLogLogic()
        {
            try
            {
                LogItemStruct oLogItemStruct = null;
                // A timeout of -1 blocks until an item arrives. The loop ends only if the
                // collection is marked complete for adding.
                while (m_vLogBlocks.TryTake(out oLogItemStruct, -1))
                {
                    try
                    {
                        FileLog oFileLog = null;
                        lock (m_vLogMap)
                        {
                            if (m_vLogMap.ContainsKey(oLogItemStruct.sModel))
                            {
                                oFileLog = m_vLogMap[oLogItemStruct.sModel];
                            }
                            else
                            {
                                oFileLog = new FileLog();
                                oFileLog.Init(oLogItemStruct.sModel, m_sDirPath);
                                m_vLogMap[oLogItemStruct.sModel] = oFileLog;
                            }
                        }
                        oFileLog?.AppendLine(oLogItemStruct.sLog);
                        Thread.Sleep(1);
                    }
                    catch { }
                }
            }
            catch { }
        }
        /// <summary>
        /// Sorts newest first because it returns y compared with x. For day folders for the 3rd and
        /// 5th of a month, the 5th sorts ahead. A name that does not parse as x sorts before y, and
        /// one that does not parse as y sorts after x. RunClearLogic passes only parsed names.
        /// </summary>
        private int CompareDirByName(DirectoryInfo x, DirectoryInfo y)
        {
            //需要自己解析时间，使用字符串比较有点问题
            DateTime xTime;
            if (!DateTime.TryParseExact(x.Name, "yyyy_MM_dd"/*年月日*/, System.Globalization.CultureInfo.InvariantCulture,
                                                                    System.Globalization.DateTimeStyles.None,
                                                                    out xTime))
            {
                return -1;//继续处理
            }
            DateTime yTime;
            if (!DateTime.TryParseExact(y.Name, "yyyy_MM_dd"/*年月日*/, System.Globalization.CultureInfo.InvariantCulture,
                                                                    System.Globalization.DateTimeStyles.None,
                                                                    out yTime))
            {
                return 1;//继续处理
            }
            return yTime.CompareTo(xTime);
        }
        /// <summary>
        /// Always scans ApplicationData\LorreviaPc\Log, even when init set a different folder.
        /// </summary>
        private void RunClearLogic()
        {
            try
            {
                string sLocal = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                DirectoryInfo oTemp = new DirectoryInfo(Path.Combine(sLocal, @"LorreviaPc\Log"));
                if (oTemp.Exists)
                {
                    var vDirectory = oTemp.GetDirectories();
                    // This count includes every subfolder, dated or not, so a few stray folders
                    // can let cleanup go on with five or fewer dated ones.
                    if (vDirectory.Length <= 5)//保留最近5天内的日志
                        return;
                    var vTempDection = new List<DirectoryInfo>();
                    foreach (var vItem in vDirectory)
                    {
                        DateTime TempDateTime;
                        if (DateTime.TryParseExact(vItem.Name, "yyyy_MM_dd"/*年月日*/, System.Globalization.CultureInfo.InvariantCulture,
                                                                                        System.Globalization.DateTimeStyles.None,
                                                                                        out TempDateTime))
                        {
                            vTempDection.Add(vItem);
                        }
                    }
                    vTempDection.Sort(CompareDirByName);//根据日期排序

                    int iLastIndex = vTempDection.Count - 1;
                    // The list is newest first, so this deletes from the end. With 8 dated
                    // folders, indices 7, 6 and 5 are removed recursively, leaving the 5 newest.
                    while (vTempDection.Count > 5)
                    {
                        vTempDection[iLastIndex].Delete(true);
                        vTempDection.RemoveAt(iLastIndex);
                        iLastIndex--;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures go only to an attached debugger's log, at level 3.
                Debugger.Log(3, null, $"[[ZenterixLog] RunClearLogic error:{ex.Message}]");
            }
        }
        /// <summary>
        /// One queued entry: the module name picks the file and sLog is the fully formatted line.
        /// </summary>
        internal class LogItemStruct
        {
            internal string sModel = "";
            internal string sLog = "";
        }
        /// <summary>
        /// One per module. Init must run before AppendLine so that m_sFile holds the path.
        /// </summary>
        internal class FileLog
        {
            private string m_sFile = "";
            public void Init(string filename, string dirpath)
            {
                try
                {
                    // A module named Player gives <dirpath>\Player.log. If this throws, m_sFile
                    // stays empty and later appends end in the catch in AppendLine.
                    m_sFile = $"{dirpath}\\{filename}.log";
                    if (!File.Exists(m_sFile))
                    {
                        //创建文件
                        using (FileStream _ = File.Open(m_sFile, FileMode.OpenOrCreate)) { }
                    }
                }
                catch { }
            }

            public void AppendLine(string sLog)
            {
                try
                {
                    var vTemp = new List<string>() { sLog };
                    // Each call appends one line plus a line break and creates the file if needed.
                    // The append finishes before this returns, and errors stop here.
                    File.AppendAllLines(m_sFile, vTemp);
                }
                catch { }
            }
        }
    }
}
