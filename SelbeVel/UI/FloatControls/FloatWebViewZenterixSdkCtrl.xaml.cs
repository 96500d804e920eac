/*
 * Uses the same placement scheme as FloatWebViewCtrl, plus one bridge handler object for the page.
 * SetApiObject stores that object and passes it to the float window if one exists. At load the
 * control finds its enclosing Window, creates an owned float window, hands it the stored object,
 * places it over the control and navigates. It then keeps the window aligned on parent move,
 * resize and state events until unload closes it.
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
    /// FloatWebViewZenterixSdkCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class FloatWebViewZenterixSdkCtrl : UserControl
    {
        /// <summary>
        /// 主窗口
        /// </summary>
        private FloatWebViewZenterixSdkWin _webViewWin = null;
        /// <summary>
        /// 父窗口
        /// </summary>
        private Window parentWin = null;

        /// <summary>
        /// URL replayed into each newly created float window.
        /// </summary>
        private string _curUri = string.Empty;


        public event EventHandler InitialFinish;

        /// <summary>
        /// Handler object for the page, kept so that a float window created at a later load
        /// receives it too.
        /// </summary>
        private object _apisdk = null;
        // 同步Dpi
        public double dDpiScale = 1;
        
        public FloatWebViewZenterixSdkCtrl()
        {
            InitializeComponent();

            // 注册控件加载LOE事件
            Loaded += FloatWebCtrl_Loaded;
            // 注册控件卸载UnLoaded事件; 
            Unloaded += this.FloatWebCtrl_Unloaded;
        }

        protected override void OnDpiChanged(DpiScale oldDpi, DpiScale newDpi)
        {
            // Stores the new scale only; the float window is re-placed at the next parent event.
            dDpiScale = EvneVik.Helper.GetDpiFromVisual(this);
        }

        /// <summary>
        /// Each call while the window exists hands the object to it again, and only the latest
        /// object is remembered for a window created at a later load.
        /// </summary>
        public void SetApiObject(object apiObject)
        {
            _apisdk = apiObject;
            if (_webViewWin != null)
            {
                _webViewWin.SetApiObject(_apisdk);
            }
        }
        
        void FloatWebCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                dDpiScale = EvneVik.Helper.GetDpiFromVisual(this);

                // 获取控件所属的window对象
                System.Windows.DependencyObject parent = VisualTreeHelper.GetParent(this);
                // Finds the nearest Window ancestor; without one, the float window is created but
                // neither placed nor shown here.
                while (parent != null) 
                {                    
                    if (parent is System.Windows.Window)
                        break;       //找到后跳出循环
                    else
                        parent = VisualTreeHelper.GetParent(parent);       //继续循环
                }

                dDpiScale = EvneVik.Helper.GetDpiFromVisual(this);
                parentWin = parent as Window;

                // True on the first load and after Unloaded has cleared the field.
                if (_webViewWin == null)
                {
                    // 创建FloatWin并设置Owner
                    _webViewWin = new FloatWebViewZenterixSdkWin();
                    _webViewWin.Owner = parentWin;
                    _webViewWin.SetFloatCtrl(this);

                    // Handed over before Navigate, so the window has the handler object before the
                    // page starts loading.
                    if (_apisdk != null)
                    {
                        _webViewWin.SetApiObject(_apisdk);
                    }
                    
                    // 更新位置
                    UpdateWindowPostion();

                    // 注册父类窗口移动事件
                    if (parentWin != null)
                    {
                        // Each event re-runs UpdateWindowPostion through PositionChanged, whose
                        // exceptions are caught there.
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
                    // Removing with new delegates matches the ones added at load, since equality
                    // compares target and method.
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
            // Before load this only stores the URL for the float window created then.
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
                // Only valid while a float window exists, between Loaded and Unloaded.
                _webViewWin.Owner = ower;
            }
        }

        public Window GetFloatWindow()
        {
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
                // Hidden explicitly; when the parent is visible again, a later parent event places
                // and reshows it.
                _webViewWin.Hide();
                return;
            }
            

            if (_webViewWin != null)
            {
                var sp = PointToScreen(new Point(0, 0));

                // Device pixels from PointToScreen are divided by the scale to give
                // device-independent Left and Top: at 1.25, pixel (500, 250) gives 400 and 200.
                _webViewWin.Left = sp.X / dDpiScale;
                _webViewWin.Top = sp.Y / dDpiScale;
                // Width and height are copied as they are, since ActualWidth and ActualHeight are
                // already device-independent.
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
