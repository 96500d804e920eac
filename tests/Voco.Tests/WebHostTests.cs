using System;
using System.Diagnostics;
using System.Threading;
using DalnoVio;
using EvneVik.WebView.Args;
using EvneVik.WebView.Jce;
using Xunit;

namespace Voco.Tests
{
    /// <summary>
    /// The web host's start (DalnoVio): the launch argument the proxies send and the watch on the main process.
    /// </summary>
    public class WebHostTests
    {
        private static LaunchArgs SentArgs(string url, string launchGuid)
        {
            // What the proxies pass on the command line: the Base64 JCE of the LaunchArgs
            var argument = JceSerializer.ToString(new LaunchArgs
            {
                Url = url,
                Width = 800,
                Height = 600,
                EnableOffScreen = true,
                LaunchGuid = launchGuid,
                MainProcessId = Environment.ProcessId
            });
            return JceSerializer.FromString<LaunchArgs>(argument);
        }

        [Fact]
        public void LaunchArgsFromTheProxiesAreAcceptedAndWithoutUrlOrLaunchGuidRefused()
        {
            Assert.True(SentArgs("http://127.0.0.1/page.html", Guid.NewGuid().ToString("N")).IsValid);
            Assert.False(SentArgs(null, Guid.NewGuid().ToString("N")).IsValid);
            Assert.False(SentArgs("http://127.0.0.1/page.html", null).IsValid);
        }

        private static Process StartSleep(string seconds)
        {
            return Process.Start(new ProcessStartInfo("sleep", seconds) { UseShellExecute = false });
        }

        [Fact]
        public void MonitorRaisesItsEventAfterTheWatchedProcessEnds()
        {
            using var watched = StartSleep("1");
            using var exited = new ManualResetEventSlim();
            var monitor = new HostProcessMonitor(watched.Id);
            monitor.OnHostProcessExit += (sender, e) => exited.Set();

            monitor.Start();

            Assert.False(exited.Wait(500));
            Assert.True(exited.Wait(10000));
            Assert.True(watched.HasExited);

            // A host that is gone before the monitor looks it up counts as ended as well.
            using var goneBefore = new ManualResetEventSlim();
            var lateMonitor = new HostProcessMonitor(watched.Id);
            lateMonitor.OnHostProcessExit += (sender, e) => goneBefore.Set();
            lateMonitor.Start();
            Assert.True(goneBefore.Wait(10000));
        }

    }
}
