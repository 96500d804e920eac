using System.Windows;
using System.Windows.Controls;

namespace SelbeVel.UI.FloatControls
{
    /// <summary>
    /// FloatWebViewZenterixSdkWin.xaml 的交互逻辑
    /// </summary>
    public partial class FloatWebViewZenterixSdkWin : Window
    {
        /// <summary>
        /// Stored only; nothing in this class reads it yet.
        /// </summary>
        private FloatWebViewZenterixSdkCtrl parentCtrl = null;
        /// <summary>
        /// Borderless host for the script-bridge web view, placed by FloatWebViewZenterixSdkCtrl.
        /// </summary>
        public FloatWebViewZenterixSdkWin()
        {
            InitializeComponent();
        }
        ~FloatWebViewZenterixSdkWin()
        {

        }

        /// <summary>
        /// 控件设置需要父类的FloatCtrl控件
        /// 用于鼠标取消焦点等事件
        /// </summary>
        /// <param name="ctrl"></param>
        public void SetFloatCtrl(FloatWebViewZenterixSdkCtrl ctrl)
        {
            parentCtrl = ctrl;
        }

        /// <summary>
        /// 加载网页链接
        /// </summary>
        /// <param name="source"></param>
        public void Navigate(string source)
        {
            WebCtrl.Navigate( source, false );
        }

        /// <summary>
        /// Inserted at the front, so the latest object wins over earlier ones and the common
        /// handlers for the same method name.
        /// </summary>
        public void SetApiObject(object api)
        {
            WebCtrl.AddApiObject(api);
        }
    }
}
