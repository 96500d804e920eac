/*
 * Window hosting the web control that FloatWebViewCtrl places over itself; it forwards navigation
 * and keeps a reference to the control that created it.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelbeVel.UI.FloatControls
{
    /// <summary>
    /// FloatWebViewWin.xaml 的交互逻辑
    /// </summary>
    public partial class FloatWebViewWin : Window
    {
        private FloatWebViewCtrl parentCtrl = null;
        public FloatWebViewWin()
        {
            InitializeComponent();
        }
        ~FloatWebViewWin()
        {

        }

        /// <summary>
        /// 控件设置需要父类的FloatCtrl控件
        /// 用于鼠标取消焦点等事件
        /// </summary>
        /// <param name="ctrl"></param>
        public void SetFloatCtrl(FloatWebViewCtrl ctrl)
        {
            parentCtrl = ctrl;
        }

        /// <summary>
        /// 加载网页链接
        /// </summary>
        /// <param name="source"></param>
        public void Navigate(string source)
        {
            // Unlike FloatWebBrowerWin, this passes false as a second argument to the web
            // control's Navigate.
            WebCtrl.Navigate( source, false );
        }

    }
}
