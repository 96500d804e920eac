/*
 * Routed event data for a navigation to Url. A handler may set CancelNavigate to true; otherwise
 * it stays false, its default.
 */
using System.Windows;

namespace SelbeVel.Args
{
    public class NavigateToUrlEventArgs : RoutedEventArgs
    {
        public NavigateToUrlEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {

        }

        public string Url { get; set; }

        public bool CancelNavigate { get; set; }        
    }

}
