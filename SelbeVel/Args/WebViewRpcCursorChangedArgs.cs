/*
 * Routed event data carrying a cursor value as a plain int, named in lower case as cursor.
 */
using System.Windows;

namespace SelbeVel.Args
{
    public class WebViewRpcCursorChangedArgs : RoutedEventArgs
    {
        public WebViewRpcCursorChangedArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {

        }

        public int cursor { get; set; }
    }
}
