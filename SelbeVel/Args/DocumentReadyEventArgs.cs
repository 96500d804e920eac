/*
 * Routed event data that carries the Url of a document that has become ready. The Url is set
 * through its property after construction.
 */
using System.Windows;

namespace SelbeVel.Args
{
    public class DocumentReadyEventArgs : RoutedEventArgs
    {
        public DocumentReadyEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {

        }

        public string Url { get; set; }
    }
}
