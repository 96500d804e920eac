/*
 * Works like the image control's two-way alignment, but the owned float window hosts a UserControl
 * passed through SetPanel instead of an image. On Loaded it finds the hosting Window and creates
 * the float window once. It links the float window back to this control, places it, hands over any
 * cached panel and brush, and raises InitialFinish. Host moves, resizes and state changes move the
 * float window over this control. Moves of the float window during a drag move the host window
 * instead, and the drag flag stops the two from looping. Unloaded detaches the handlers, closes
 * the float window and drops it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SelbeVel.UI.FloatControls
{
    /// <summary>
    /// FloatPanel.xaml 的交互逻辑
    /// </summary>


    public partial class FloatPanel : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Divisor that converts the pixel coordinates from PointToScreen into Left and Top units.
        /// It is refreshed on load and on every DPI change.
        /// </summary>
        private double dDpiScale = 1;  //dpi缩放比 1代表1倍



        /// <summary>
        /// 初始化结束
        /// </summary>
        public event EventHandler InitialFinish;

        /// <summary>
        /// Null until Loaded and again after Unloaded. SetOwner needs it to exist.
        /// </summary>
        private FloatPlaneWin _floatPanleWin;
        private Window parentWin;
        /// <summary>
        /// Kept so that a panel passed before load is hosted when Loaded creates the float window.
        /// </summary>
        private UserControl _panel;
        private Brush _crBrush;

        public FloatPanel()
        {
            InitializeComponent();
            this.Loaded += FloatPanel_Loaded;
            this.Unloaded += FloatPanel_Unloaded;
        }

        protected override void OnDpiChanged(DpiScale oldDpi, DpiScale newDpi)
        {
            dDpiScale = EvneVik.Helper.GetDpiFromVisual(this);
        }

        private void FloatPanel_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                dDpiScale = EvneVik.Helper.GetDpiFromVisual(this);
                DependencyObject parent = VisualTreeHelper.GetParent(this);
                // Walks up to the hosting Window. Without one, parentWin is null, no owner is set
                // and UpdateWindowPostion returns at once.
                while (parent != null && !(parent is Window))
                    parent = VisualTreeHelper.GetParent(parent);
                dDpiScale = EvneVik.Helper.GetDpiFromVisual(this);
                parentWin = parent as Window;
                if (_floatPanleWin == null)
                {
                    _floatPanleWin = new FloatPlaneWin();
                    _floatPanleWin.Owner = parentWin;
                    // Must come before SetPannel below, which ignores the panel while no control
                    // is linked.
                    _floatPanleWin.SetFloatCtrl(this);

                    // Runs before the handlers are attached, and shows the window only if the host
                    // is visible.
                    UpdateWindowPostion();

                    if (_floatPanleWin != null)
                        _floatPanleWin.LocationChanged += FloatPositionChanged;
                    if (parentWin != null)
                    {
                        parentWin.LocationChanged += PositionChanged;
                        parentWin.SizeChanged += PositionChanged;
                        parentWin.StateChanged += PositionChanged;
                    }
                    if (_floatPanleWin != null)
                    {
                        // Passed even when null. The float window ignores a null panel and keeps
                        // any panel it already hosts.
                        _floatPanleWin.SetPannel(_panel);
                    }
                    if (_floatPanleWin != null && _crBrush != null)
                    {
                        _floatPanleWin.SetBkColor(_crBrush);
                    }

                    // Raised with null args, and only on the load that created the float window.
                    if (InitialFinish != null)
                        InitialFinish(this, null);
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void FloatPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The handlers come off before Close, so later host events do not reach a closed
                // window.
                if (parentWin != null)
                {
                    parentWin.LocationChanged -= PositionChanged;
                    parentWin.SizeChanged -= PositionChanged;
                    parentWin.StateChanged -= PositionChanged;
                }
                if (_floatPanleWin != null)
                {
                    _floatPanleWin.LocationChanged -= FloatPositionChanged;
                    _floatPanleWin.Close();
                    _floatPanleWin = null;
                }
            }
            catch (Exception ex)
            {
            }
        }



        public void SetBkColor(Brush crBrush)
        {
            _crBrush = crBrush;
            if (_floatPanleWin != null)
                _floatPanleWin.SetBkColor(crBrush);
        }

        /// <summary>
        /// Needs the float window to exist. A null owner is ignored.
        /// </summary>
        public void SetOwner(Window ower)
        {
            if (ower != null)
                _floatPanleWin.Owner = ower;
        }

        public Window GetFloatWindow()
        {
            return _floatPanleWin;
        }

        // 坐标变换化响应

        private void PositionChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateWindowPostion();
            }
            catch
            {
            }
        }

        private void FloatPositionChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateParentPostion();
            }
            catch
            {
            }

        }

        /// <summary>
        /// Skipped while the float window is being dragged, so host moves caused by that drag do
        /// not pull it back. At scale 1.25, a control origin of (250, 125) pixels gives Left 200
        /// and Top 100. ActualWidth and ActualHeight are already device-independent and are copied
        /// unchanged.
        /// </summary>
        private void UpdateWindowPostion()
        {
            if (parentWin == null || _floatPanleWin == null || _floatPanleWin.IsMouseDown())
                return;
            // While the host window is not visible, the float window is hidden instead of moved.
            // The next position event that finds the host visible shows it again.
            if (!parentWin.IsVisible)
            {
                _floatPanleWin.Hide();
                return;
            }
            if (_floatPanleWin != null)
            {
                Point p = PointToScreen(new Point(0, 0));
                _floatPanleWin.Left = p.X / dDpiScale;
                _floatPanleWin.Top = p.Y / dDpiScale;
                _floatPanleWin.Width = this.ActualWidth;
                _floatPanleWin.Height = this.ActualHeight;
                if (!_floatPanleWin.IsVisible)
                    _floatPanleWin.Show();
            }

        }

        /// <summary>
        /// Runs only during a drag and keeps the gap between the host's origin and this control's
        /// origin. At scale 1, a float window at y 300, host origin 50 and control origin 110 give
        /// host Top 300 + (50 - 110) = 240.
        /// </summary>
        public void UpdateParentPostion()
        {
            if (_floatPanleWin.IsMouseDown())
            {
                Point p = _floatPanleWin.PointToScreen(new Point(0, 0));
                Point parentPt = parentWin.PointToScreen(new Point(0, 0));
                Point pp = PointToScreen(new Point(0, 0));
                parentWin.Left = p.X / dDpiScale + ((parentPt.X / dDpiScale) - (pp.X / dDpiScale));
                parentWin.Top = p.Y / dDpiScale + ((parentPt.Y / dDpiScale) - (pp.Y / dDpiScale));
            }
        }

        /// <summary>
        /// Caches the panel. If the float window exists, the panel is hosted at once, unless that
        /// window already holds a panel.
        /// </summary>
        public void SetPanel(UserControl panel)
        {
            _panel = panel;
            if (_floatPanleWin != null)
            {
                _floatPanleWin.SetPannel(_panel);
            }
        }

        /// <summary>
        /// The float window removes any hosted panel and then closes itself. This field keeps
        /// pointing at the closed window until Unloaded.
        /// </summary>
        public void RemovePanel()
        {
            if (_floatPanleWin != null)
                _floatPanleWin.RemovePannel();
        }

    }
}
