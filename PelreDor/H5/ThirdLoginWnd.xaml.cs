/*
 * Shows a third-party sign-in page in a draggable window and gives the page a script-callable
 * object. When the page reports a QQ or WeiXin code, the callback passes it to the window. The
 * window then starts the third-party login on the application dispatcher and closes itself. Set
 * sNavigateUrl before the window loads, because navigation happens only in the Loaded handler.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PelreDor.ViewModel;

namespace PelreDor.H5
{
    /// <summary>
    /// WebBrowser.ObjectForScripting needs a COM-visible class so page script can call these
    /// methods through window.external.
    /// </summary>
    [ComVisible(true)]
    public class ThirdLoginJsCallBack
    {
        ThirdLoginWnd m_thirdWnd = null;
        internal ThirdLoginJsCallBack(ThirdLoginWnd pWnd) 
        {
            m_thirdWnd = pWnd; 
        }

        /// <summary>
        /// Exceptions stay here instead of going back into the page's script engine.
        /// </summary>
        public void getCodeByQQ(string code) 
        {
            try
            {
                /* 登录成功 直接跳转 */
                m_thirdWnd?.JsCallTo(LoginService.ThirdType.ThirdLoginQQ, code);
            }
            catch { }
        }
        public void getCodeByWeiXin(string code) 
        {
            try
            {
                /* 登录成功 直接跳转 */
                m_thirdWnd?.JsCallTo(LoginService.ThirdType.ThirdLoginWX, code);
            }
            catch { }
        }
        public void getCodeByWeiBo(string code){}
        public void getCodeByYY(string code){}
    }
    /// <summary>
    /// ThirdLoginWnd.xaml 的交互逻辑
    /// </summary>
    public partial class ThirdLoginWnd : Window
    {
        /// <summary>
        /// This address is navigated once, on Loaded, so it must be assigned before the window is
        /// shown.
        /// </summary>
        internal string sNavigateUrl { set; get; } = "";


        public ThirdLoginWnd()
        {
            InitializeComponent();

            try
            {
                this.Loaded += ThirdLoginWnd_Loaded;
                // Activating the owner on close sends focus back to the owning window.
                this.Closing += (object sender, CancelEventArgs e) =>
                {
                    this.Owner?.Activate();
                };
                // Assigned in the constructor, before the Loaded navigation, so the object is in
                // place when the page starts calling it.
                webBrowser.ObjectForScripting = new ThirdLoginJsCallBack(this);
            }
            catch { }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            try
            {
                base.OnMouseLeftButtonDown(e);
                // DragMove throws unless the left button is down, hence this check and the
                // surrounding catch.
                if (e.ButtonState == MouseButtonState.Pressed)
                {
                    DragMove();
                }
            }
            catch (Exception)
            {
            }
        }

        private void ThirdLoginWnd_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                webBrowser.Navigate(sNavigateUrl);
            }
            catch { }
        }
        private void OnCloseClick(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// InvokeAsync queues the work on the UI thread and returns at once, so the script call
        /// does not wait. Close runs right after the login call returns, without waiting for any
        /// task it starts. Callers in this file never pass udbCode.
        /// </summary>
        internal void JsCallTo(LoginService.ThirdType type, string accessCode, string udbCode = "") 
        {
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                try
                {
                    LoginService.Instance.LoginThirdAsync(type, accessCode, udbCode);
                    this.Close();
                }
                catch { }
            });
        }
    }
}
