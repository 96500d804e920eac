/*
 * Uses the same placement scheme as FloatWebBrowerCtrl, but drives a FloatWebViewWin. At load it
 * finds the enclosing Window, creates the float window owned by it, places it over the control's
 * screen area and navigates to the stored URL. It then keeps the window aligned on each parent
 * move, resize or state change until unload closes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;

namespace SelbeVel.UI.FloatControls
{
    /// <summary>
    /// FloatWebViewCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class FloatWebViewCtrl : UserControl
    {
        /// <summary>
        /// 主窗口
        /// </summary>
        private FloatWebViewWin _webViewWin = null;
        /// <summary>
        /// 父窗口
        /// </summary>
        private Window parentWin = null;

        /// <summary>
        /// Holds the URL from Navigate until a float window exists to receive it, including one
        /// recreated at a later load.
        /// </summary>
        private string _curUri = string.Empty;


        /// <summary>
        /// Raised after each creation of the float window and its first navigation, with this
        /// control as sender and null args.
        /// </summary>
        public event EventHandler InitialFinish;

        // 同步Dpi
        public double dDpiScale = 1;
        
        public FloatWebViewCtrl()
        {
            InitializeComponent();

            // 注册控件加载LOE事件
            Loaded += FloatWebCtrl_Loaded;
            // 注册控件卸载UnLoaded事件; 
            Unloaded += this.FloatWebCtrl_Unloaded;
        }

        protected override void OnDpiChanged(DpiScale oldDpi, DpiScale newDpi)
        {
            // Placement is not redone here; the new scale takes effect at the next parent event.
            dDpiScale = EvneVik.Helper.GetDpiFromVisual(this);
        }
        
        void FloatWebCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // 获取控件所属的window对象
                System.Windows.DependencyObject parent = VisualTreeHelper.GetParent(this);
                // Stops at the nearest Window ancestor; with none, parentWin is null and
                // UpdateWindowPostion leaves the window unplaced and hidden.
                while (parent != null) 
                {                    
                    if (parent is System.Windows.Window)
                        break;       //找到后跳出循环
                    else
                        parent = VisualTreeHelper.GetParent(parent);       //继续循环
                }

                // Read on every load, before the creation check, so the first placement and later
                // events use the current scale.
                dDpiScale = EvneVik.Helper.GetDpiFromVisual(this);
                parentWin = parent as Window;

                // True only when no float window exists, that is on the first load or after
                // Unloaded cleared it.
                if (_webViewWin == null)
                {
                    // 创建FloatWin并设置Owner
                    _webViewWin = new FloatWebViewWin();
                    _webViewWin.Owner = parentWin;
                    _webViewWin.SetFloatCtrl(this);
                    // 更新位置
                    UpdateWindowPostion();

                    // 注册父类窗口移动事件
                    if (parentWin != null)
                    {
                        // Each of these routes to PositionChanged, which catches any exception so
                        // none surfaces in the parent's event handlers.
                        parentWin.LocationChanged += new EventHandler(PositionChanged);
                        parentWin.SizeChanged += new SizeChangedEventHandler(PositionChanged);
                        parentWin.StateChanged += new EventHandler(PositionChanged);
                    }

                    // 跳转url
                    if (_webViewWin != null)
                    {
                        _webViewWin.Navigate(_curUri);
                    }

                    InitialFinish?.Invoke(this, null);
                }
            }
            catch(Exception ex)
            {

            }

            
        }

        void FloatWebCtrl_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.DependencyObject DependencyTest = VisualTreeHelper.GetParent(this);

                if (parentWin != null)
                {
                    // Fresh delegates still remove the handlers from load, because delegate
                    // equality compares target and method.
                    parentWin.LocationChanged -= new EventHandler(PositionChanged);
                    parentWin.SizeChanged -= new SizeChangedEventHandler(PositionChanged);
                    parentWin.StateChanged -= new EventHandler(PositionChanged);
                }
                // 窗口销毁
                _webViewWin.Close();
                _webViewWin = null;
            }
            catch (Exception ex) 
            {

            }
            
            

        }

        /// <summary>
        /// 加载网页链接
        /// </summary>
        /// <param name="source"></param>
        public void Navigate(string source)
        {
            // Navigating before load only stores the URL.
            _curUri = source;

            if (_webViewWin != null)
            {
                _webViewWin.Navigate(_curUri);
            }
        }

        /// <summary>
        /// 设置父窗口
        /// </summary>
        /// <param name="ower"></param>
        public void SetOwner(Window ower)
        {
            if (ower != null)
            {
                // Requires a float window, so call it between Loaded and Unloaded.
                _webViewWin.Owner = ower;
            }
        }

        public Window GetFloatWindow()
        {
            // Null outside the span between Loaded and Unloaded.
            return _webViewWin;
        }

        /// <summary>
        /// 在控件布局改变的时候，执行的方法
        /// </summary>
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

        /// <summary>
        /// 根据控件布局信息，
        /// 动态移动Win到对应控件位置上
        /// </summary>
        private void UpdateWindowPostion()
        {
            if (parentWin == null || _webViewWin == null)
            {
                return;
            }

            // 父窗口隐藏时需要隐藏浮窗
            if (parentWin.IsVisible == false)
            {
                // Hidden explicitly; once the parent is visible again, a later parent event places
                // and reshows it.
                _webViewWin.Hide();
                return;
            }

            if (_webViewWin != null)
            {
                var sp = PointToScreen(new Point(0, 0));

                // Converts device-pixel screen coordinates to device-independent units: with scale
                // 2, screen pixel (400, 200) gives Left 200 and Top 100.
                _webViewWin.Left = sp.X / dDpiScale;
                _webViewWin.Top = sp.Y / dDpiScale;
                // Size needs no conversion, since ActualWidth and ActualHeight are
                // device-independent already.
                _webViewWin.Width = ActualWidth;
                _webViewWin.Height = ActualHeight;
                
                if (_webViewWin.IsVisible == false)
                {
                    _webViewWin.Show();
                }
            }
        }
    }
}
