/*
 * Passes each title the engine reports to wkeSetWindowTitleW for the popup's own view.
 */
using System;
using DalnoVio.Core;

namespace DalnoVio.UI
{
    internal partial class PopupWebWindow
    {
        private void OnWkeTitleChangedHandler(IntPtr webView, IntPtr param, IntPtr title)
        {
            MBApi.wkeSetWindowTitleW(_wkeView, new TitleChangeEventArgs(title).Title);
        }
    }
}
