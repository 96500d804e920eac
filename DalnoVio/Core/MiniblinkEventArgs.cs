using System;

namespace DalnoVio.Core
{
    /// <summary>
    /// Base of the browser's event arguments: the view that raised the event.
    /// </summary>
    public class MiniblinkEventArgs : EventArgs
    {
        private IntPtr m_webView;

        public MiniblinkEventArgs(IntPtr webView)
        {
            this.m_webView = webView;
        }
    }
}
