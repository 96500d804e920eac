/*
 * Checks the updater helpers in `tools` end to end against real files: reading an update argument
 * built from an UpdateParam, downloading a package from a local HTTP server, unpacking the 7z
 * fixture and keeping the local version record. Each test works in its own temporary file or
 * folder and deletes it in `finally`, so tests share nothing but the read-only package. The
 * version test runs in order: record versions with updateInfo, check them with
 * checkLocalHasVersion, then prune them with clearOldVersion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using EvneVik.WebView.Jce;
using Xunit;
using Zenterix.Update;
using Zenterix.UpdatePlugin.Update;

namespace Voco.Tests
{
    public class UpdaterTests
    {
        /// <summary>
        /// UpdateParam holds paths as uppercase hex of their UTF-8 bytes, read back with
        /// IniFileHelper.HexString2String; for example "AB" becomes "4142".
        /// </summary>
        static string Hex(string s) => System.Convert.ToHexString(Encoding.UTF8.GetBytes(s));

        static string NewDir()
        {
            // A random name under the temp folder gives each test its own folder, so tests running
            // in parallel never touch each other's files.
            string dir = Path.Combine(Path.GetTempPath(), "upd_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The fixture is read from a Data folder beside the test assembly, so it must be copied to
        /// the build output.
        /// </summary>
        static string PackagePath => Path.Combine(AppContext.BaseDirectory, "Data", "update_package.7z");

        [Fact]
        public void ParseUpdateInfoReadsTheArgumentMadeFromAnUpdateParam()
        {
            // vPackeageDate and vWillExitContentForder are used without being assigned, so
            // UpdateParam's constructor must create them.
            var param = new UpdateParam { sSavePath = Hex(@"C:\Voco\2.0.1"), srcVersion = "2.0.0", lUid = 42 };
            param.vPackeageDate.sNewVersion = "2.0.1";
            param.vPackeageDate.sAppUrl = "http://127.0.0.1/pkg.7z";
            param.vPackeageDate.iIsUpdate = 1;
            param.vWillExitContentForder.Add(Hex(@"C:\Voco\2.0.0"));

            // JceSerializer.ToString builds the same string argument that ParseUpdateInfo reads,
            // so this checks a full round trip.
            UpdateParam read = tools.ParseUpdateInfo(JceSerializer.ToString(param));

            Assert.Equal(@"C:\Voco\2.0.1", IniFileHelper.HexString2String(read.sSavePath));
            Assert.Equal("2.0.0", read.srcVersion);
            Assert.Equal(42, read.lUid);
            Assert.Equal("2.0.1", read.vPackeageDate.sNewVersion);
            Assert.Equal("http://127.0.0.1/pkg.7z", read.vPackeageDate.sAppUrl);
            Assert.Equal(1, read.vPackeageDate.iIsUpdate);
            Assert.Equal(@"C:\Voco\2.0.0", IniFileHelper.HexString2String(Assert.Single(read.vWillExitContentForder)));
            // iMaxVersionCount is never set above, so 3 is the value the round trip gives by
            // default.
            Assert.Equal(3, read.iMaxVersionCount);
        }

        [Fact]
        public void ParseUpdateInfoGivesNullForNoArgument()
        {
            // An empty argument yields null rather than an exception, so callers must check the
            // result.
            Assert.Null(tools.ParseUpdateInfo(""));
        }

        [Fact]
        public void DownloadFileFetchesThePackageWithProgressAndItsMd5Matches()
        {
            byte[] package = File.ReadAllBytes(PackagePath);
            int port;
            // Port 0 lets the system pick a free port; the probe is stopped at once so
            // HttpListener can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using var server = new HttpListener();
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            Task serving = Task.Run(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext ctx = server.GetContext();
                    if (ctx.Request.Url.AbsolutePath == "/pkg.7z")
                    {
                        // Setting the length lets the client learn the total size, so the last
                        // progress report can be (length, length).
                        ctx.Response.ContentLength64 = package.Length;
                        ctx.Response.OutputStream.Write(package, 0, package.Length);
                    }
                    else
                        ctx.Response.StatusCode = 404;
                    ctx.Response.Close();
                }
            });

            string dst = Path.GetTempFileName();
            try
            {
                var steps = new List<(long, long)>();
                // A return of 0 means success, and the callback gets (bytes so far, total bytes).
                Assert.Equal(0, tools.downloadFile($"http://127.0.0.1:{port}/pkg.7z", dst, (step, all) => steps.Add((step, all)), false));
                Assert.Equal((package.Length, package.Length), steps[steps.Count - 1]);
                // File2MD5 returns lowercase hex, while Convert.ToHexString gives uppercase, hence
                // ToLower.
                Assert.Equal(System.Convert.ToHexString(MD5.HashData(package)).ToLower(), tools.File2MD5(dst));

                // On an HTTP error the status code itself comes back, here 404, and a null
                // progress callback is accepted.
                Assert.Equal(404, tools.downloadFile($"http://127.0.0.1:{port}/missing.7z", dst, null, false));
                Assert.True(serving.Wait(5000));
            }
            finally { File.Delete(dst); }
        }

        [Fact]
        public void UncompressFileUnpacksThe7zIntoANewFolder()
        {
            // dir itself is not created, so uncompressFile must create the target folder.
            string root = NewDir(), dir = Path.Combine(root, "2.0.1");
            try
            {
                long last = 0, total = -1;
                Assert.Equal(0, tools.uncompressFile(PackagePath, dir, (step, all) => { last = step; total = all; }, true));
                Assert.Equal("new version\n", File.ReadAllText(Path.Combine(dir, "client", "version.txt")));
                // The final progress step equals the total, just as the download's does.
                Assert.Equal(total, last);
            }
            finally { Directory.Delete(root, true); }
        }

        [Fact]
        public void UncompressFileWithoutOverwriteKeepsFilesThatAreThere()
        {
            string dir = NewDir();
            try
            {
                Directory.CreateDirectory(Path.Combine(dir, "client"));
                File.WriteAllText(Path.Combine(dir, "client", "version.txt"), "mine");
                Assert.Equal(0, tools.uncompressFile(PackagePath, dir, null, false));
                // With false as the last argument, an existing file is left as it is and the call
                // still returns 0.
                Assert.Equal("mine", File.ReadAllText(Path.Combine(dir, "client", "version.txt")));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void UncompressFileFailsOnAFileThatIsNoArchive()
        {
            string file = Path.GetTempFileName();
            string dir = NewDir();
            try
            {
                File.WriteAllText(file, "not a package");
                // A file that is not an archive gives a nonzero result instead of throwing.
                Assert.NotEqual(0, tools.uncompressFile(file, dir, null, true));
            }
            finally { File.Delete(file); Directory.Delete(dir, true); }
        }

        [Fact]
        public void LocalVersionCountsOnlyOnceUnpackedAndOldVersionsAreCleared()
        {
            string root = NewDir();
            string cfg = Path.Combine(root, "versions.cfg");
            try
            {
                foreach (string ver in new[] { "1.0", "1.1", "1.2", "1.3" })
                {
                    Directory.CreateDirectory(Path.Combine(root, ver));
                    // Each version is recorded with its md5 and its folder in cfg, oldest first.
                    tools.updateInfo(ver, "md5" + ver, Path.Combine(root, ver), cfg);
                }
                Assert.False(tools.checkLocalHasVersion("1.3", "md51.3", cfg));
                File.Create(Path.Combine(root, "1.3", "md51.3")).Close();
                Assert.True(tools.checkLocalHasVersion("1.3", "md51.3", cfg));
                Assert.False(tools.checkLocalHasVersion("1.3", "other", cfg));

                // With a limit of 2, 1.0 survives because it is in the list passed in, 1.1 and 1.2
                // are deleted with their folders, and 1.3 stays usable.
                tools.clearOldVersion(2, cfg, new List<string> { "1.0" });

                Assert.True(Directory.Exists(Path.Combine(root, "1.0")));
                Assert.False(Directory.Exists(Path.Combine(root, "1.1")));
                Assert.False(Directory.Exists(Path.Combine(root, "1.2")));
                Assert.True(tools.checkLocalHasVersion("1.3", "md51.3", cfg));
            }
            finally { Directory.Delete(root, true); }
        }
    }
}
