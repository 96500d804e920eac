using System.Windows;
using System.Windows.Media;

namespace UICore
{
    public static class DPIHelper
    {
        /// <summary>
        /// Device pixels per device-independent unit of the main window (1.25 at 120 DPI); 1.0
        /// while there is no main window.
        /// </summary>
        public static double GetDpiScale()
        {
            Window wnd = Application.Current?.MainWindow;
            if (wnd == null)
            {
                return 1.0;
            }
            return VisualTreeHelper.GetDpi(wnd).DpiScaleX;
        }
    }
}
