/*
 * Routed event data for a web view failure. ErrorType defaults to Unknown, the first member with
 * value 0. ErrorMessage and Exception stay null unless they are set.
 */
using System;
using System.Windows;
using SelbeVel.Enum;

namespace SelbeVel.Args
{
    public class WebViewErrorEventArgs : RoutedEventArgs
    {
        public WebViewErrorEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public WebViewErrorType ErrorType { get; set; }

        public string ErrorMessage { get; set; }

        public Exception Exception { get; set; }
    }

}
