/*
 * Window hosting the web control that FloatWebBrowerCtrl places over itself; it forwards
 * navigation to WebCtrl and keeps a reference to the control that created it.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelbeVel.UI.FloatControls
{
    /// <summary>
    /// FloatWebBrowerWin.xaml 的交互逻辑
    /// </summary>
    public partial class FloatWebBrowerWin : Window
    {
        private FloatWebBrowerCtrl parentCtrl = null;
        public FloatWebBrowerWin()
        {
            InitializeComponent();
        }
        ~FloatWebBrowerWin()
        {

        }

        /// <summary>
        /// 控件设置需要父类的FloatCtrl控件
        /// 用于鼠标取消焦点等事件
        /// </summary>
        /// <param name="ctrl"></param>
        public void SetFloatCtrl(FloatWebBrowerCtrl ctrl)
        {
            // Called by FloatWebBrowerCtrl right after it creates this window.
            parentCtrl = ctrl;
        }

        /// <summary>
        /// 加载网页链接
        /// </summary>
        /// <param name="source"></param>
        public void Navigate(string source)
        {
            WebCtrl.Navigate( source );
        }

    }
}
