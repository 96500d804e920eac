/*
 * Routed event data carrying an mmfGuid string and an int notifyType. Both are set after
 * construction.
 */
using System.Windows;

namespace SelbeVel.Args
{
    public class WebViewRpcMmfNotifyArgs : RoutedEventArgs
    {
        public WebViewRpcMmfNotifyArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {

        }

        public string mmfGuid { get; set; }

        public int notifyType { get; set; }
    }


}
