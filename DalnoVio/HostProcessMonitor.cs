/*
 * Watches a host process by id on a background thread and raises OnHostProcessExit once that
 * process ends. Start launches the thread. The thread blocks until the host exits, or returns at
 * once if no process has that id, then waits two seconds before raising the event. Any exception
 * on that path is logged, and the event is then not raised.
 */
using System;
using System.Threading;
using System.Diagnostics;

namespace DalnoVio
{
    class HostProcessMonitor
    {
        private int hostProcessId;
        private Thread checkThread;

        public HostProcessMonitor(int pid)
        {
            hostProcessId = pid;
        }

        public void Start()
        {
            checkThread = new Thread(CheckThreadRun);
            // A background thread does not keep the application process alive, so this wait never
            // blocks app exit.
            checkThread.IsBackground = true;
            checkThread.Start();
        }

        private void CheckHostProcess()
        {
            // This throws if no process has that id, for example when the host is already gone.
            // That case is treated as the host having exited.
            Process hostProcess;
            try
            {
                hostProcess = Process.GetProcessById(hostProcessId);
            }
            catch (ArgumentException)
            {
                return;
            }
            hostProcess.WaitForExit();
            Thread.Sleep(2000);
        }

        private void CheckThreadRun()
        {
            try
            {
                CheckHostProcess();
                // Raised on the monitor thread, not the UI thread, with null event args, so
                // handlers must marshal any UI work.
                OnHostProcessExit?.Invoke(this, null);
            }
            catch (System.Exception ex)
            {
                Logging.Exception("CheckThreadRun exception : " + ex.Message);

                System.Diagnostics.Trace.WriteLine("[Qrs] HostProcessMonitor CheckThreadRun：" + ex.Message);
            }
        }

        public event EventHandler OnHostProcessExit;
    }
}
