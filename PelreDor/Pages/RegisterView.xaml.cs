/*
 * Code-behind for the registration view. On construction it hands its mobile input control and
 * itself to the shared LoginVM. Its send-code button checks that a number was entered, starts the
 * resend countdown and asks LoginService to send the registration SMS.
 */
using System.Windows.Controls;
using PelreDor.ViewModel;

namespace PelreDor.Pages
{
    /// <summary>
    /// RegisterView.xaml 的交互逻辑
    /// </summary>
    public partial class RegisterView : UserControl
    {
        public RegisterView()
        {
            InitializeComponent();

            {/* 注册 */
                var ViewModel = LoginVM.Instance;
                ViewModel.RMobileCtrl = ctrlMobile;
                ViewModel.RegView = this;
            }
        }

        private void FXTextButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                var ViewModel = LoginVM.Instance;
                ViewModel.sErrorMsg = "";

                if (string.IsNullOrEmpty(ctrlMobile.sMobileText))
                {
                    ViewModel.sErrorMsg = "手机号不能为空!";
                    return;
                }

                // The countdown starts before the send, so it keeps running even if the send call
                // throws.
                ViewModel.StartRegisterCountDownTimer();
                LoginService.Instance.RegisterSendSMS(GetFullMobileNumber());
            }
            catch (System.Exception) { }
        }

        internal string GetFullMobileNumber()  // 注册 注册  
        {
            // The leading "+" is stripped, and codes other than "+086" get "00" in front. For
            // example, "+086" with "12345" gives "08612345", while "+44" with "12345" gives
            // "004412345".
            string sNumber = (ctrlMobile.sCodeText + ctrlMobile.sMobileText).TrimStart('+');
            if (ctrlMobile.sCodeText != "+086")
            {
                sNumber = "00" + sNumber;
            }
            return sNumber;
        }
    }
}
