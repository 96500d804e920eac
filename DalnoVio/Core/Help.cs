/*
 * Exposes the Win32 DestroyWindow call; its result is false when the window could not be
 * destroyed.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoVio.Core
{
    public class Help
    {
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DestroyWindow(IntPtr hWnd);
    }
}
