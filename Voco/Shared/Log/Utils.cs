using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Runtime.CompilerServices;

namespace Voco.Shared.Log
{
    /// <summary>
    /// The client's log: hands each line on to Lorrevia.Shared.Log.Utils (one file per module,
    /// written by its background thread) in this process's folder
    /// ApplicationData\VocoPc\Log\yyyy_MM_dd\TimeHHmmss_Pid{pid}.
    /// </summary>
    public class Utils
    {
        public enum LogCategory
        {
            YYGuanJia
        }

        /// <summary>
        /// The feedback service's address (FeedbackDialog's addFeedBack, uploadLog), scheme and final '/'
        /// included: the VOCO_FEEDBACK_URL environment variable, or the product's.
        /// </summary>
        public static string m_sFeedbackUrl = Environment.GetEnvironmentVariable("VOCO_FEEDBACK_URL") ?? "http://feedback.example/";

        /// <summary>
        /// Where UploadLog sends the zipped log folder, with the feedback id in the query.
        /// </summary>
        public static string m_sUploadUri = m_sFeedbackUrl + "uploadLog";

        static Utils()
        {
            try
            {
                // Set before the first line, so getLogPath is known at once (the layout the shared
                // log uses when no folder is given, in the client's VocoPc).
                string sDir = string.Format(@"VocoPc\Log\{0}\Time{1}_Pid{2}", DateTime.Now.ToString("yyyy_MM_dd"), DateTime.Now.ToString("HHmmss"), Process.GetCurrentProcess().Id);
                string sPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), sDir);
                Directory.CreateDirectory(sPath);
                Lorrevia.Shared.Log.Utils.init(sPath);
            }
            catch { }
        }

        /// <summary>
        /// iSatck 2 records the caller of this method (never inlined, so that frame is there).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Info(string sModel, string sLog, int iSatck = 2)
        {
            Lorrevia.Shared.Log.Utils.Info(sModel, sLog, iSatck);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Info(string sModel, string sLog, LogCategory eCategory)
        {
            Lorrevia.Shared.Log.Utils.Info(sModel, sLog, 2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Error(string sModel, string sLog, int iSatck = 2)
        {
            Lorrevia.Shared.Log.Utils.Error(sModel, sLog, iSatck);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Error(string sModel, string sLog, LogCategory eCategory)
        {
            Lorrevia.Shared.Log.Utils.Error(sModel, sLog, 2);
        }

        public static string getLogPath()
        {
            return Lorrevia.Shared.Log.Utils.m_sDirPath;
        }

        /// <summary>
        /// Zips this process's log folder and posts it to m_sUploadUri?fbId=id. Returns at once;
        /// the upload runs in the background and a failure is only logged.
        /// </summary>
        public static void UploadLog(string id)
        {
            System.Threading.Tasks.Task.Run(async () =>
            {
                string sZip = Path.Combine(Path.GetTempPath(), "VocoLog_" + id + ".zip");
                try
                {
                    File.Delete(sZip);
                    ZipFile.CreateFromDirectory(getLogPath(), sZip);
                    using (HttpClient client = new HttpClient())
                    using (ByteArrayContent content = new ByteArrayContent(File.ReadAllBytes(sZip)))
                    {
                        HttpResponseMessage rsp = await client.PostAsync(m_sUploadUri + "?fbId=" + Uri.EscapeDataString(id), content);
                        Info("Feedback", "upload log fbId=" + id + " status=" + (int)rsp.StatusCode);
                    }
                }
                catch (Exception e)
                {
                    Error("Feedback", "upload log error:" + e.Message);
                }
                finally
                {
                    try { File.Delete(sZip); } catch { }
                }
            });
        }
    }
}
