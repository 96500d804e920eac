/*
 * Starts the WPF application from a single serialized launch argument. Startup first validates
 * that argument, then starts a host-process monitor, then initializes the node module, and then
 * creates either an off-screen or a windowed browser. Every failure ends in ShutdownApp with its
 * own AppShutdownCode. Dispatcher exceptions are logged and swallowed, while domain-level
 * exceptions end the process with -1.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using EvneVik.WebView.Args;
using EvneVik.WebView.Jce;
using DalnoVio.UI;
using DalnoVio.Enum;

namespace DalnoVio
{
    public partial class App : Application
    {
        /// <summary>
        /// P/Invoke to LoadLibraryW, which returns a module handle or zero when loading fails.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode)]

        private static extern IntPtr LoadLibrary(string dllPath);
        IntPtr _mNodeDllModuleHandle = IntPtr.Zero;

        public App()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
        }

        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Logging.Exception(String.Format("Unhandled Application Exception! sender=>{0}, exception=>{1}", sender, e.Exception.Message));
            // Marking the exception handled keeps the application running after a UI-thread
            // exception instead of letting it terminate.
            e.Handled = true;
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Logging.Exception("Unhandled Domain Exception! sender=>" + sender.ToString() + ", exception=>" + e.ExceptionObject.ToString());
            // The runtime cannot be stopped from terminating after this event, so the process is
            // ended at once with -1.
            Environment.Exit(-1);
        }

        /// <summary>
        /// Returns the full path of node.dll in the application base directory, or null when no
        /// such file exists there.
        /// </summary>
        private static string GetNodeDllPath()
        {
            //检查当前运行目录下是否存在node.dll
            var strNodeDllfilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "node.dll");
            if (!System.IO.File.Exists(strNodeDllfilePath))
            {
                return null;
            }
            return strNodeDllfilePath;
        }

        private string GetCurrentModuleName()
        {
            StackTrace st = new StackTrace();
            // Frame 1 is the caller of this method, so the caller's assembly is named. For
            // example, "DalnoVio, Version=..." yields "DalnoVio".
            StackFrame sf = st.GetFrame(1);
            // The first comma-separated piece of an assembly's full name is its simple name.
            var subs = sf.GetMethod().DeclaringType.Assembly.FullName.Split(new char[] { ',' });
            return subs[0];
        }

        void OnStartup(object sender, StartupEventArgs e)
        {
            try
            {
                Logging.Info("==========================App Start==========================");

                // Only the first argument is read, and with none the app shuts down with
                // EmptyParam.
                if (e.Args.Length == 0)
                {
                    ShutdownApp(AppShutdownCode.EmptyParam);
                    return;
                }
                Logging.Info("Launch Parameters = " + e.Args[0]);

                // Command arguments as jce structure
                var launchArgs = JceSerializer.FromString<LaunchArgs>(e.Args[0]);
                if (!launchArgs.IsValid)
                {
                    ShutdownApp(AppShutdownCode.InvalidParam);
                    return;
                }

                // Create a monitor thread to exit the app when the host process exits
                hostProcessMonitor = new HostProcessMonitor(launchArgs.MainProcessId);
                // The handler is subscribed before Start, so the event cannot fire with no
                // subscriber. Because the monitor starts before initialization, a host exit still
                // shuts the app down during the later steps.
                hostProcessMonitor.OnHostProcessExit += OnMainProssExit;
                hostProcessMonitor.Start();

                // Initialize node module
                if (!Initialize())
                {
                    Logging.Error("Initialize dll Failed!");
                    ShutdownApp(AppShutdownCode.InitFailed);
                    return;
                }

                //Create browser window
                if(launchArgs.EnableOffScreen)
                {
                    _browser = new WebViewOsrBrowser();
                }
                else
                {
                    _browser = new WebViewWindowBrowser();
                }
                
                var bCreateSuccess = _browser.Create(launchArgs);
                // Browser creation is the last step, so no return is needed after shutting down
                // here.
                if (!bCreateSuccess)
                {
                    Logging.Fatal("Start Application Failed!");
                    ShutdownApp(AppShutdownCode.StartFailed);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the steps above ends the app with ExceptionOccured, and the
                // exception message is logged.
                ShutdownApp(AppShutdownCode.ExceptionOccured, ex.Message);
            }
        }

        private WebViewBaseBrowser _browser;
        HostProcessMonitor hostProcessMonitor;

        private void OnMainProssExit(object sender, EventArgs e)
        {
            // The event arrives on the monitor thread, so BeginInvoke queues the shutdown onto the
            // application's dispatcher thread.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                ShutdownApp(AppShutdownCode.MainProcessExit);
            }));
        }

        public void ShutdownApp(AppShutdownCode code, string errorMessage = "None")
        {
            Logging.Info($"App Shutdown with code={code}, message={errorMessage}");
            Logging.Info("==========================App Shutdown==========================");
            // The enum is cast to its integer value and passed to Shutdown as the application exit
            // code.
            this.Shutdown((int)code);
            //It's necessary to exit the app process explicitly
            Environment.Exit(0);
        }
    }
}
