/*
 * Routed event data carrying a pixel buffer with its Width and Height. All three are set after
 * construction, and nothing checks that the buffer length matches the size.
 */
using System.Windows;


namespace SelbeVel.Args
{
    public class PaintBitUpdatedEventArgs : RoutedEventArgs
    {
        public PaintBitUpdatedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {

        }

        public byte[] Buffer { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }

}
