/*
 * Lets the user zoom and pan an image through the TransformGroup resource ImageCompareResources,
 * whose first child must be a ScaleTransform and second a TranslateTransform. The wheel feeds
 * toChangeInageScale, which zooms around the pointer in ZoomImage and shows the new percentage in
 * a toast that hides after 1.5 seconds. A left-button drag shifts the translate, with beforePoint
 * carrying the last position from button down through move to button up.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using UICore;

namespace PelbeZa.View
{
    /// <summary>
    /// Image.xaml 的交互逻辑
    /// </summary>
    public partial class ImageCtrl : UserControl
    {
        /// <summary>
        /// Created on the first toast and then reused; each zoom restarts it, so the toast stays
        /// visible until 1.5 s after the last change.
        /// </summary>
        System.Timers.Timer _toastTimer;
        /// <summary>
        /// The point (0,0) marks that no drag is in progress, and the move handler ignores moves
        /// while either coordinate is zero.
        /// </summary>
        System.Windows.Point beforePoint = new System.Windows.Point(0, 0);
        public ImageCtrl()
        {
            DataContext = PelbeZa.module.PlayerModule.Instance;
            InitializeComponent();
        }
        private void ZoomImage(System.Windows.Media.TransformGroup group, System.Windows.Point point, double scale)
        {
            // The image-space point under the pointer, taken from the old transform before the
            // scale changes, so it can be pinned back under the pointer afterwards.
            var targetPoint = group.Inverse.Transform(point);
            var st = group.Children[0] as ScaleTransform;
            double newX = st.ScaleX + scale;
            double newY = st.ScaleY + scale;
            // The step is added rather than multiplied, and it is clamped to 0.2–5 by checking X
            // only; both axes are kept equal.
            if (newX < 0.2)
            {
                newX = 0.2;
                newY = 0.2;
            }
            else if (newX > 5)
            {
                newX = 5;
                newY = 5;
            }
            st.ScaleX = newX;
            st.ScaleY = newY;
            var tt = group.Children[1] as TranslateTransform;
            // Chosen so targetPoint maps back onto point. Example: at scale 1 with the pointer and
            // target at 100, a new scale of 1.12 gives tt.X = -(112 - 100) = -12.
            tt.X = (-1 * ((targetPoint.X) * st.ScaleX - point.X));
            tt.Y = (-1 * ((targetPoint.Y) * st.ScaleY - point.Y));
            showToast($"{(int)(st.ScaleX * 100)}%");

        }
        public void toChangeInageScale(int delta)
        {
            if (this.Visibility == Visibility.Visible)
            {
                var pos = Mouse.GetPosition(Image);
                var group = Image.FindResource("ImageCompareResources") as System.Windows.Media.TransformGroup;
                // A standard wheel notch of 120 gives 0.12, which is 12 percentage points of zoom
                // per notch.
                double addScale = (double)delta * 0.001;
                ZoomImage(group, pos, addScale);
            }
        }
        private void Image_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && beforePoint.X != 0 && beforePoint.Y != 0)
            {
                if (this.Visibility == Visibility.Visible)
                {
                    this.Cursor = Cursors.SizeAll;
                    var group = Image.FindResource("ImageCompareResources") as System.Windows.Media.TransformGroup;
                    var pos = e.GetPosition(this);
                    var tt = group.Children[1] as TranslateTransform;
                    // Example: moving from (100,50) to (110,45) shifts the image 10 right and 5
                    // up.
                    tt.X = tt.X - (beforePoint.X - pos.X);
                    tt.Y = tt.Y - (beforePoint.Y - pos.Y);
                    beforePoint = pos;
                }
            }
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 1)
            {
                System.Windows.Point pos = Mouse.GetPosition(this);
                var rect = new Rect(0, 0, ActualWidth, ActualHeight);
                if (rect.Contains(pos))
                {
                    beforePoint = pos;
                }
            }
        }

        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            beforePoint.X = 0;
            beforePoint.Y = 0;
            this.Cursor = Cursors.Arrow;
        }

        private void Grid_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            toChangeInageScale(e.Delta);
        }
        private void showToast(string sToast)
        {
            UICore.UIHelper.InvokeOnUIAsync(() =>
            {
                Toast.Text = sToast;
                if (_toastTimer == null)
                {
                    _toastTimer = new System.Timers.Timer();
                    _toastTimer.Interval = TimeSpan.FromSeconds(1.5).TotalMilliseconds;
                    // System.Timers.Timer raises Elapsed on a thread-pool thread, so the hide is
                    // posted back through InvokeOnUIAsync; stopping the timer first makes each
                    // Start fire only once.
                    _toastTimer.Elapsed += (oo, ee) =>
                    {
                        _toastTimer.Stop();
                        UICore.UIHelper.InvokeOnUIAsync(() =>
                        {
                            ToastCtrl.Visibility = Visibility.Hidden;
                        });

                    };
                }
                ToastCtrl.Visibility = Visibility.Visible;
                _toastTimer?.Stop();
                _toastTimer?.Start();
            });
        }

    }
}
