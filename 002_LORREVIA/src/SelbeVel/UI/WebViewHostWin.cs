using System;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace SelbeVel.UI
{
    /// <summary>
    /// Lets WPF host a window that already exists instead of creating one.
    /// </summary>
    internal class WebViewHostWin : HwndHost
    {
        private readonly IntPtr _mhWndTarget;
        public WebViewHostWin(IntPtr hWndTarget)
        {
            _mhWndTarget = hWndTarget;
        }
        // Returns the existing window to be hosted
        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            return new HandleRef(this, _mhWndTarget);
        }

        /// <summary>
        /// Left empty so WPF never destroys the window it did not create; its lifetime stays with
        /// its owner.
        /// </summary>
        protected override void DestroyWindowCore(HandleRef hwnd)
        {
        }
    }
}
