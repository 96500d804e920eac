/*
 * Shows an image that switches to a second image while the pointer is over it. On left-button
 * release it raises a bubbling Clicked routed event, but ignores releases within 150 ms of the
 * last raised click. Url and HoverUrl supply the two images: Loaded and pointer leave show Url,
 * and pointer entry shows HoverUrl.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PelbeZa
{
    /// <summary>
    /// HoverImageCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class HoverImageCtrl : UserControl
    {
        /// <summary>
        /// Ticks of the last raised click; because it starts at 0, the first release always passes
        /// the 150 ms check, since its elapsed time is the whole clock value.
        /// </summary>
        private long lClickTick = 0;
        public HoverImageCtrl()
        {
            InitializeComponent();
            this.Loaded += (o, e) =>
            {
                // Applied on Loaded rather than in the constructor, so the Url given by markup or
                // binding is the one shown first.
                ImageCtrl.Source = Url;
            };
        }
        public static readonly DependencyProperty UrlProperty =
          DependencyProperty.Register("Url", typeof(ImageSource), typeof(HoverImageCtrl));
        public ImageSource Url
        {
            get { return (ImageSource)GetValue(UrlProperty); }
            set
            {
                SetValue(UrlProperty, value);
            }
        }
        public static readonly DependencyProperty HoverUrlProperty =
          DependencyProperty.Register("HoverUrl", typeof(ImageSource), typeof(HoverImageCtrl));
        public ImageSource HoverUrl
        {
            get { return (ImageSource)GetValue(HoverUrlProperty); }
            set
            {
                SetValue(HoverUrlProperty, value);
            }
        }
        private void Image_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                ImageCtrl.Source = HoverUrl;
            }
            catch
            {

            }
        }

        private void Image_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                ImageCtrl.Source = Url;
            }
            catch
            {

            }
        }

        public static readonly RoutedEvent ClickedChangedProperty =
           EventManager.RegisterRoutedEvent("Clicked", RoutingStrategy.Bubble,
               typeof(RoutedEventHandler), typeof(HoverImageCtrl));
        public event RoutedEventHandler Clicked
        {
            add { this.AddHandler(ClickedChangedProperty, value); }
            remove { this.RemoveHandler(ClickedChangedProperty, value); }
        }
        private void ImageCtrl_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Example: a release 100 ms after the last raised click is dropped and left unhandled,
            // so it keeps bubbling; a release 200 ms later raises Clicked again.
            TimeSpan elapsed = new System.TimeSpan(DateTime.Now.Ticks - lClickTick);
            if (elapsed.TotalMilliseconds > 150)
            {
                RoutedEventArgs newEventArgs = new RoutedEventArgs(HoverImageCtrl.ClickedChangedProperty, this);
                RaiseEvent(newEventArgs);
                // The stamp moves only on raised clicks, so the window counts from the last
                // accepted click, not the last release.
                lClickTick = DateTime.Now.Ticks;
                e.Handled = true;
            }
        }
    }
}
