/*
 * Code-behind for the phone login view. It registers itself and its mobile input control with
 * LoginVM and toggles and saves auto-login. Its send-code button checks the number, starts the
 * countdown and sends an SMS to the number built by GetFullMobileNumber.
 */
using System;
using PelreDor;
using System.Windows;
using System.Windows.Controls;
using PelreDor.ViewModel;
using UICore.Buttons;
using PelreDor.Setting;

namespace PelreDor.Pages
{
    /// <summary>
    /// MobileView.xaml 的交互逻辑
    /// </summary>
    public partial class MobileView : UserControl
    {
        public MobileView()
        {
            InitializeComponent();
            LoginVM.Instance.MMobileCtrl = ctrlMobile;
            LoginVM.Instance.MobileView = this;
        }

        private void cbAutoLogin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LoginVM.Instance.bIsAutoLogin = !LoginVM.Instance.bIsAutoLogin;
                LoginSetting.Instance.Save();
            }
            catch { }
        }

        private void FXTextButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any earlier error is cleared before the check.
                LoginVM.Instance.sErrorMsg = "";

                if (string.IsNullOrEmpty(this.ctrlMobile.sMobileText))
                {
                    LoginVM.Instance.sErrorMsg = @"手机号不能为空!";
                    return;
                }

                // The countdown starts before the SMS request is made.
                LoginVM.Instance.StartMobileCountDownTimer();
                LoginService.Instance.SendSMS(GetFullMobileNumber());
            }
            catch { }
        }

        internal string GetFullMobileNumber()
        {
            // Leading '+' characters are trimmed: code "+086" with "13800000000" gives
            // "08613800000000".
            var mobile = (this.ctrlMobile.sCodeText + this.ctrlMobile.sMobileText).TrimStart('+');
            // The match is an exact string, so any other code, even "+86", gets "00" added: "+1"
            // with "5551234" gives "0015551234".
            if (this.ctrlMobile.sCodeText != "+086")
            {
                mobile = "00" + mobile;
            }
            return mobile;
        }
    }
}
