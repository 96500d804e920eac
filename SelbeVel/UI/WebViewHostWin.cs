/*
 * Embeds an existing native window in WPF by turning it into a child of the host's window when WPF
 * builds the host.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace SelbeVel.UI
{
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
            // A style of 0x80000000 becomes 0xC0000000 after adding WS_CHILD and then 0x40000000
            // after removing WS_POPUP; the style is changed before reparenting.
            int style = GetWindowLong(_mhWndTarget, GWL_STYLE);
            style = (style | WS_CHILD) & ~WS_POPUP;
            SetWindowLong(_mhWndTarget, GWL_STYLE, style);
            SetParent(_mhWndTarget, hwndParent.Handle);
            return new HandleRef(this, _mhWndTarget);
        }

        private const int GWL_STYLE = -16;
        private const int WS_CHILD = 0x40000000;
        private const int WS_POPUP = unchecked((int)0x80000000);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        /// <summary>
        /// Does nothing, so the hosted window is not destroyed when the host is.
        /// </summary>
        protected override void DestroyWindowCore(HandleRef hwnd)
        {
        }
    }
}
