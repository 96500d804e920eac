/*
 * Checks the client start code that runs without WPF: where a log line is written and how it
 * reads, the zipped log upload to a local HTTP listener, and the settings file's first load, save
 * and reload, including lines it cannot parse.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Voco.Shared.Log;
using Voco.ViewModel;
using Xunit;

namespace Voco.Tests
{
    /// <summary>
    /// The main client's start parts that run without WPF: its log and its settings file.
    /// </summary>
    // Both classes set the shared log folder: never in parallel.
    [Collection("SharedLog")]
    public class ClientStartTests
    {
        /// <summary>
        /// Polls up to 300 times at 50 ms, about 15 seconds, and returns the last check, so the
        /// caller makes the assertion.
        /// </summary>
        private static bool WaitFor(Func<bool> ok)
        {
            for (int i = 0; i < 300 && !ok(); i++)
            {
                Thread.Sleep(50);
            }
            return ok();
        }

        /// <summary>
        /// FileShare.ReadWrite lets the file open while the logger still holds it for writing,
        /// where a plain read could fail with a sharing violation.
        /// </summary>
        private static string ReadShared(string sFile)
        {
            using (var stream = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void LogLineLandsInTheModuleFileOfTodaysProcessFolder()
        {
            // A new Guid makes the line unique, so a line from an earlier run in the same day's
            // file cannot satisfy the check.
            string sLine = "client start " + Guid.NewGuid();
            Utils.Info("ClientStartTest", sLine);

            // The folder must start with today's Time folder under ApplicationData and end with
            // "_Pid" plus this process id.
            string sDir = Utils.getLogPath();
            string sDay = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"VocoPc\Log\" + DateTime.Now.ToString("yyyy_MM_dd") + @"\Time");
            Assert.StartsWith(sDay, sDir);
            Assert.EndsWith("_Pid" + Environment.ProcessId, sDir);

            // The module name passed to Utils.Info becomes the file name.
            string sFile = sDir + "\\ClientStartTest.log";
            Assert.True(WaitFor(() => File.Exists(sFile) && ReadShared(sFile).Contains(sLine)));
            // The line names its level and the method that logged it, not the log wrapper.
            Assert.Contains("[Info]  Voco.Tests.ClientStartTests::LogLineLandsInTheModuleFileOfTodaysProcessFolder  " + sLine, ReadShared(sFile));
        }

        [Fact]
        public void UploadLogPostsTheZippedLogFolderUnderItsFeedbackId()
        {
            // Same free port trick as the backend fixture: port 0 is bound, read and released for
            // the HttpListener.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            int iPort = ((IPEndPoint)port.LocalEndpoint).Port;
            port.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{iPort}/");
            listener.Start();
            Utils.m_sUploadUri = $"http://127.0.0.1:{iPort}/uploadLog";

            // The listener was started first, so it already queues this request when
            // GetContextAsync is called.
            Utils.UploadLog("fb42");

            Task<HttpListenerContext> request = listener.GetContextAsync();
            Assert.True(request.Wait(10000));
            HttpListenerContext ctx = request.Result;
            Assert.Equal("/uploadLog", ctx.Request.Url.AbsolutePath);
            Assert.Equal("fb42", ctx.Request.QueryString["fbId"]);
            var body = new MemoryStream();
            ctx.Request.InputStream.CopyTo(body);
            body.Position = 0;
            // Opening the body as a ZipArchive throws unless it is a readable zip, and that is the
            // whole check of the content.
            using (new ZipArchive(body, ZipArchiveMode.Read)) { }
            ctx.Response.Close();
        }

        [Fact]
        public void FirstLoadWritesDefaultsAndSavedModesAreReadBack()
        {
            // A new folder that does not yet exist, so Load has to create the settings file
            // itself.
            string sPath = Path.Combine(Path.GetTempPath(), "VocoSettingTest" + Guid.NewGuid().ToString("N"), "setting.ini");
            AppSetting first = AppSetting.Load(sPath);
            Assert.True(File.Exists(sPath));
            Assert.Equal(0, first.MinShowMode);
            Assert.Equal(0, first.CloseShowMode);

            first.MinShowMode = 1;
            first.CloseShowMode = 1;
            first.Save();

            AppSetting again = AppSetting.Load(sPath);
            Assert.Equal(1, again.MinShowMode);
            Assert.Equal(1, again.CloseShowMode);
            Directory.Delete(Path.GetDirectoryName(sPath), true);
        }

        [Fact]
        public void UnreadableSettingLineKeepsItsDefault()
        {
            string sPath = Path.Combine(Path.GetTempPath(), "VocoSettingTest" + Guid.NewGuid().ToString("N") + ".ini");
            // One value that is not a number, one with spaces around "=", and one line with no
            // "=": only CloseShowMode is expected to change, to 1.
            File.WriteAllLines(sPath, new[] { "MinShowMode=tray", "CloseShowMode = 1", "no value here" });

            AppSetting setting = AppSetting.Load(sPath);

            Assert.Equal(0, setting.MinShowMode);
            Assert.Equal(1, setting.CloseShowMode);
            File.Delete(sPath);
        }
    }
}
