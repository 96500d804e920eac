/*
 * Keeps an owned float window that shows an image lined up with this placeholder control, and
 * keeps the two aligned in both directions. On Loaded it finds the hosting Window and creates the
 * float window once. It places that window over the control, applies any image or brush already
 * cached by SetImage or SetBkColor, and raises InitialFinish. When the host window moves, resizes
 * or changes state, the float window is moved back over the control. When the float window is
 * moved during a mouse drag, the host window moves instead, and the float window's drag flag keeps
 * these two paths from feeding each other. Unloaded detaches the handlers, closes the float window
 * and drops it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SelbeVel.UI.FloatControls
{
    /// <summary>
    /// FloatImageCtrl.xaml 的交互逻辑
    /// </summary>


    public partial class FloatImageCtrl : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Divisor that turns the physical pixel coordinates from PointToScreen into the
        /// device-independent units used by Window.Left and Top. It is refreshed on load and
        /// whenever the DPI changes.
        /// </summary>
        private double dDpiScale = 1;  //dpi缩放比 1代表1倍



        /// <summary>
        /// 初始化结束
        /// </summary>
        public event EventHandler InitialFinish;

        /// <summary>
        /// Null until Loaded creates it and null again after Unloaded. Members that use it without
        /// a check need the control to be loaded.
        /// </summary>
        private FloatImageCtrlWin _imageWin;
        private Window parentWin;
        /// <summary>
        /// Cached so that an image set before the float window exists is applied when Loaded
        /// creates it.
        /// </summary>
        private Uri _curUri;
        private Brush _crBrush;

        public FloatImageCtrl()
        {
            InitializeComponent();
            this.Loaded += FloatImageCtrl_Loaded;
            this.Unloaded += FloatImageCtrl_Unloaded;
        }

        protected override void OnDpiChanged(DpiScale oldDpi, DpiScale newDpi)
        {
            dDpiScale = EvneVik.Helper.GetDpiFromVisual(this);
        }

        private  void FloatImageCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                DependencyObject parent = VisualTreeHelper.GetParent(this);
                // Climbs the visual tree to the hosting Window. If none is found, parentWin stays
                // null, the float window gets no owner and no position handlers are attached.
                while (parent != null && !(parent is Window))
                    parent = VisualTreeHelper.GetParent(parent);
                dDpiScale = EvneVik.Helper.GetDpiFromVisual(this);
                parentWin = parent as Window;
                // Creates the float window only when none exists. Unloaded sets the field back to
                // null, so a later Loaded builds a fresh window.
                if (_imageWin == null)
                {
                    _imageWin = new FloatImageCtrlWin();
                    _imageWin.Owner = parentWin;
                    _imageWin.SetFloatCtrl(this);

                    dDpiScale = EvneVik.Helper.GetDpiFromVisual(this);

                    // This first placement runs before the handlers are attached. It shows the
                    // float window only if the host is visible.
                    UpdateWindowPostion();

                    if (_imageWin != null)
                        _imageWin.LocationChanged += FloatPositionChanged;
                    if (parentWin != null)
                    {
                        parentWin.LocationChanged += PositionChanged;
                        parentWin.SizeChanged += PositionChanged;
                        parentWin.StateChanged += PositionChanged;
                    }
                    // A URI whose string form is empty is not applied.
                    if (_imageWin != null && _curUri != null && _curUri.ToString().Length > 0)
                    {
                        _imageWin.SetImage(_curUri);
                    }
                    if (_imageWin != null && _crBrush != null)
                    {
                        _imageWin.SetBkColor(_crBrush);
                    }

                    // Raised with null event args, and only on the Loaded call that created the
                    // float window.
                    if (InitialFinish != null)
                        InitialFinish(this, null);
                }
            }
            catch (Exception ex)
            {
                 
            }
        }

        private void FloatImageCtrl_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The handlers come off before Close, so host window events after unload no longer
                // reach the closed float window.
                if (parentWin != null)
                {
                    parentWin.LocationChanged -= PositionChanged;
                    parentWin.SizeChanged -= PositionChanged;
                    parentWin.StateChanged -= PositionChanged;
                }
                if (_imageWin != null)
                {
                    _imageWin.LocationChanged -= FloatPositionChanged;
                    _imageWin.Close();
                    _imageWin = null;
                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// 设置图片
        /// </summary>
        public void SetImage(Uri source)
        {
            // Stores the URI even before load. If the float window already exists, the image is
            // updated at once.
            _curUri = source;
            if (_imageWin != null)
                _imageWin.SetImage(_curUri);
        }

        public void SetBkColor(Brush crBrush)
        {
            _crBrush = crBrush;
            if (_imageWin != null)
                _imageWin.SetBkColor(crBrush);
        }

        /// <summary>
        /// Needs the float window to exist, so the control must be loaded. A null owner is ignored.
        /// </summary>
        public void SetOwner(Window ower)
        {
            if (ower != null)
                _imageWin.Owner = ower;
        }

        public Window GetFloatWindow()
        {
            return _imageWin;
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
        /// Does nothing while the float window is being dragged, because that drag is what moves
        /// the host window and would otherwise snap the float window back. At dDpiScale 1.5, a
        /// control origin of (300, 150) pixels gives Left 200 and Top 100. Width and Height copy
        /// ActualWidth and ActualHeight unscaled, since those are already device-independent.
        /// </summary>
        private void UpdateWindowPostion()
        {
            if (parentWin == null || _imageWin == null || _imageWin.IsMouseDown())
                return;
            // While the host window is not visible, the float window is hidden rather than moved.
            // A later position event that finds the host visible shows it again.
            if (!parentWin.IsVisible)
            {
                _imageWin.Hide();
                return;
            }
            if (_imageWin != null)
            {
                Point p = PointToScreen(new Point(0, 0));
                _imageWin.Left = p.X / dDpiScale ;
                _imageWin.Top = p.Y / dDpiScale;
                _imageWin.Width = this.ActualWidth;
                _imageWin.Height = this.ActualHeight;
                if (!_imageWin.IsVisible)
                    _imageWin.Show();
            }

        }

        /// <summary>
        /// Acts only during a drag of the float window, so moves made by UpdateWindowPostion never
        /// feed back into the host. It keeps the offset between the host's PointToScreen origin and
        /// this control's origin. At scale 1, a float window at x 500, host origin 100 and control
        /// origin 180 give host Left 500 + (100 - 180) = 420.
        /// </summary>
        public void UpdateParentPostion()
        {
            if (_imageWin.IsMouseDown())
            {
                Point p = _imageWin.PointToScreen(new Point(0, 0));
                Point parentPt = parentWin.PointToScreen(new Point(0, 0));
                Point pp = PointToScreen(new Point(0, 0));
                parentWin.Left = p.X / dDpiScale + (parentPt.X / dDpiScale - pp.X / dDpiScale);
                parentWin.Top = p.Y / dDpiScale + (parentPt.Y / dDpiScale - pp.Y / dDpiScale);
            }
        }


        /// <summary>
        /// These four setters change the layout of the image inside the float window, and each
        /// needs that window to exist.
        /// </summary>
        public void setCtrlMargin(Thickness mgr)
        {
            _imageWin.setCtrlMargin(mgr);
        }
        public void setCtrlSize(System.Windows.Size size)
        {
            _imageWin.setCtrlSize(size);
        }
        public void setCtrlVerticalAlignment(System.Windows.VerticalAlignment align)
        {
            _imageWin.setCtrlVerticalAlignment(align);
        }
        public void setCtrlHorizontalAlignment(System.Windows.HorizontalAlignment align)
        {
            _imageWin.setCtrlHorizontalAlignment(align);
        }

    }
}
