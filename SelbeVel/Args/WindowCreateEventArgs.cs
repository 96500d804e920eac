/*
 * Routed event data carrying the web view window handle, which is IntPtr.Zero unless it is set.
 */
using System;
using System.Windows;

namespace SelbeVel.Args
{
    public class WindowCreateEventArgs : RoutedEventArgs
    {
        public WindowCreateEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {

        }

        public IntPtr WebViewWindowHandle { get; set; }
    }
}
