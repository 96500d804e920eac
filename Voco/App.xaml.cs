using System.Windows;
using Voco.ViewModel;

namespace Voco
{
    /// <summary>
    /// Start: the one MainVM (g_vm) is created and set going, then the main window shows it.
    /// Arguments: -dev uses the test environment.
    /// </summary>
    public partial class App : Application
    {
        public static App Ins { get; private set; }

        public MainVM g_vm { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Ins = this;
            g_vm = new MainVM();
            MainWindow wnd = new MainWindow(g_vm);
            g_vm.MainWnd = wnd;
            MainWindow = wnd;
            g_vm.Init(e.Args);
            wnd.Show();
        }
    }
}
