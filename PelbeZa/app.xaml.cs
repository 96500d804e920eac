/*
 * Starts the player from a single command-line argument: a Base64 string that is decoded through
 * WupHelper.ByteToResp into a StartupEx. A decoded startup initialises logging in its log
 * directory and then becomes the MainWindow, whose constructor arranges its own showing; any other
 * outcome ends the process.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Diagnostics;
using Lorrevia.Shared.Log;
using Wup;

namespace PelbeZa
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            Startup += new StartupEventHandler(Application_Startup);
        }
        #region 执行层面
        private void Test()
        {
            // Builds a fixed StartupEx with four sample entries, two of iType 0 and two of iType
            // 1, so the window can be started without command-line input.
            StartupEx startup = new StartupEx() { sPipeName = "test1", vPlayFile = new List<MediaInfo>() { 
                    new MediaInfo(){iIndex = 0, iType = 0, sUrl = "https://media.example/image/sample1"},
                    new MediaInfo(){iIndex = 1, iType = 0, sUrl = "https://media.example/image/sample2"},

                    new MediaInfo(){iIndex = 2, iType = 1, sUrl = "https://media.example/video/sample3.mp4"},
                    new MediaInfo(){iIndex = 3, iType = 1, sUrl = "https://media.example/video/sample4"}
                },
                wndInfo = new WndInfo() { hWnd = 0, sTittle = "测试视频" },
                sLogFileDir = @"C:\Users\User\AppData\Roaming\vocopc\Log\2021_08_09"
            };
            Lorrevia.Shared.Log.Utils.init(startup.sLogFileDir);
            Application.Current.MainWindow = new MainWindow(startup);
        }
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Process command line args
            if (e.Args.Length >= 1)
            {
                try
                {
                    // Convert.FromBase64String throws FormatException on malformed input, which
                    // lands in the catch below and exits with code 0.
                    StartupEx startup = WupHelper.ByteToResp<StartupEx>(System.Convert.FromBase64String(e.Args[0]));
                    // A null result exits with code 1; Environment.Exit does not return, so the
                    // lines after it never see null.
                    if (startup == null)
                    {
                        Trace.WriteLine("pelbeza:startup param invalid");
                        Environment.Exit(1);
                    }
                    Lorrevia.Shared.Log.Utils.init(startup.sLogFileDir);
                    Application.Current.MainWindow = new MainWindow(startup);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("pelbeza:" + ex.ToString());
                    Environment.Exit(0);
                }
                return;
            }
            else
            {
                // With no argument there is nothing to play, so the process exits with code 0.
                Environment.Exit(0);
            }
        }
        #endregion
    }
}
