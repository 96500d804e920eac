/*
 * A login window bound to the shared LoginVM singleton, created and shown by LoginService, which
 * also calls HandleLoginSuccess and SetWarningDesc from wrapper event handlers. On success it
 * writes the auto-login fields and a saved login record, then closes itself, clears the view model
 * and saves the settings on the UI thread.
 */
using System.Windows.Controls;


//添加UICore引用命名空间
using UICore;


using PelreDor.ViewModel;


namespace PelreDor
{
    /// <summary>
    /// 登录窗口
    /// </summary>
    public partial class LoginWnd : SWWindow
    {
        public LoginWnd()
        {
            InitializeComponent();
            // Because the view model is a singleton, its values outlive this window until Clear is
            // called.
            this.DataContext = PelreDor.ViewModel.LoginVM.Instance;
            this.Loaded += LoginWnd_Loaded;
        }



        private void LoginWnd_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {

                var vm = PelreDor.ViewModel.LoginVM.Instance;
                var st = Setting.LoginSetting.Instance;
            }
            catch
            {

            }


        }
        #region SWWindow重载

        /// <summary>
        /// Closing raises Closed, which makes LoginService drop its reference and clear the view
        /// model.
        /// </summary>
        protected override void OnCloseButtonClicked()
        {
            try
            {
                this.Close();
            }
            catch
            {

            }
        }
        private void SWWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {

            try
            {
                //隐藏最小化和最大化按钮
                this.MinimizeButton.Visibility = System.Windows.Visibility.Collapsed;
                this.MaximizeButton.Visibility = System.Windows.Visibility.Collapsed;

            }
            catch
            {

            }
        }


        #endregion
        private void SWWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                //关闭
                this.Close();
            }
        }
        private void SWWindow_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is no longer pressed; the catch absorbs
                // that.
                this.DragMove();
            }
            catch
            { }
        }


        private void OnCloseClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// With auto-login on, the uid and login type are stored for the next start; otherwise they
        /// are set to 0 and "". The password is kept in the record only when Remember is set.
        /// </summary>
        internal void HandleLoginSuccess(long lUid, string sLoginType)
        {
            try
            {
                Setting.LoginSetting loginSetting = Setting.LoginSetting.Instance;
                if (loginSetting.AutoLogin)
                {
                    loginSetting.AutoLoginUid = lUid;
                    loginSetting.LoginType = sLoginType;
                }
                else
                {
                    loginSetting.AutoLoginUid = 0;
                    loginSetting.LoginType = "";
                }


                var vm = PelreDor.ViewModel.LoginVM.Instance;

                Setting.LocalLoginRecord loginRecord = new Setting.LocalLoginRecord
                {
                    Password = loginSetting.Remember ? vm.sLastAccountPwd : "",
                    UserAccount = vm.sAccount
                };


                loginSetting.UpdateLoginRecord(lUid, sLoginType, loginRecord);

                // This runs on the wrapper's event thread, so the window work is pushed to the UI
                // thread. The order is close, which also clears the view model through
                // LoginService's Closed handler, then clear, then save the settings.
                UICore.UIHelper.InvokeOnUIAsync(() =>
                {
                    try
                    {
                        this.Close();

                        vm.Clear();

                        loginSetting.Save();
                    }
                    catch
                    { }

                });
            }
            catch
            { }



        }

        internal void SetWarningDesc(string sDesc)
        {
            try
            {
                // The message reaches the window through the shared view model's bound error
                // field.
                PelreDor.ViewModel.LoginVM.Instance.sErrorMsg = sDesc;
            }
            catch
            {

            }
        }
    }
}
