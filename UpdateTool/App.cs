using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace Zenterix.UpdateTool
{
    /// <summary>
    /// Loads the updater plug-in beside this program and hands it the update argument.
    /// The plug-in ends the process itself (UpdateVM.finish).
    /// </summary>
    public class App : Application
    {
        private const string PLUGIN_FILE = "Lorrevia.UpdatePlugin.App.dll";

        [STAThread]
        public static void Main(string[] args)
        {
            App app = new App() { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            app.Startup += (s, e) =>
            {
                Assembly plugin = new PluginLoadContext(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PLUGIN_FILE)).Load();
                plugin.GetType("Zenterix.UpdatePlugin.Impl").GetMethod("Execute").Invoke(null, new object[] { e.Args.Length > 0 ? e.Args[0] : null });
            };
            app.Run();
        }
    }
}
