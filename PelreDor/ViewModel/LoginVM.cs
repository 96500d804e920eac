/*
 * Holds the login window's input state and runs three sign-in paths: account and password, mobile
 * and SMS code, and register. Each path checks its fields in order, writes the first failure to
 * sErrorMsg and stops, or else fills sAccount and sLastAccountPwd and hands the request to
 * LoginService. The remember and auto-login flags are copied into LoginSetting.Instance as they
 * change, and the account box starts with the newest saved record. Two DispatcherTimers drive the
 * SMS resend countdowns. Clear stops both timers and restores the start state.
 */
using System;
using System.Windows.Input;
using System.Windows.Threading;
using UICore;
using PelreDor.Pages;
using PelreDor.Setting;
using PelreDor.Shared;

namespace PelreDor.ViewModel
{
    /// <summary>
    /// 登录窗口的数据：the DataContext of LoginWnd and its pages. One instance for the process; its
    /// actions go to LoginService.
    /// </summary>
    public class LoginVM : ViewModelBase
    {
        /// <summary>
        /// Built when the type is first used; its field initialisers read LoginSetting.Instance, so
        /// the settings file is loaded by then.
        /// </summary>
        public static LoginVM Instance { get; } = new LoginVM();

        /// <summary>
        /// Seconds before another SMS code may be asked for.
        /// </summary>
        private const int kSmsCountDown = 60;

        /// <summary>
        /// 0 account page, 1 mobile page, 2 register page.
        /// </summary>
        private int _iPageIndex = 0;
        /// <summary>
        /// CmdShowPage sets this from a string parameter, such as "1" for the mobile page.
        /// </summary>
        public int iPageIndex { get => _iPageIndex; set => SetProperty(ref _iPageIndex, value); }

        public int iCalledFrom { get; set; } = -1;

        private string _sErrorMsg = "";
        /// <summary>
        /// Emptied at the start of every action and page switch, so a shown message always belongs
        /// to the latest attempt.
        /// </summary>
        public string sErrorMsg { get => _sErrorMsg; set => SetProperty(ref _sErrorMsg, value); }

        private string _sAccount = "";
        /// <summary>
        /// Besides the typed account, the mobile and register paths overwrite this with the full
        /// number, and the third-party path empties it.
        /// </summary>
        public string sAccount { get => _sAccount; set => SetProperty(ref _sAccount, value); }

        /// <summary>
        /// Password of the last account sign-in, saved with the account when remember is on.
        /// </summary>
        public string sLastAccountPwd { get; set; } = "";

        private string _sMobileSmsCode = "";
        public string sMobileSmsCode { get => _sMobileSmsCode; set => SetProperty(ref _sMobileSmsCode, value); }

        /// <summary>
        /// Starts from the saved flag. The setter only writes to LoginSetting.Instance and does not
        /// call Save, so the change reaches the file only when Save runs.
        /// </summary>
        private bool _bIsRemember = LoginSetting.Instance.Remember;
        public bool bIsRemember
        {
            get => _bIsRemember;
            set
            {
                SetProperty(ref _bIsRemember, value);
                LoginSetting.Instance.Remember = value;
            }
        }

        /// <summary>
        /// Same write-through as bIsRemember. LoginSetting.CanAutoLogin also needs a non-zero
        /// AutoLoginUid, so this flag alone does not sign in at start.
        /// </summary>
        private bool _bIsAutoLogin = LoginSetting.Instance.AutoLogin;
        public bool bIsAutoLogin
        {
            get => _bIsAutoLogin;
            set
            {
                SetProperty(ref _bIsAutoLogin, value);
                LoginSetting.Instance.AutoLogin = value;
            }
        }

        private int _iMobileCountDown = 0;
        /// <summary>
        /// Seconds left before a new mobile SMS code may be asked for; bMobileSmsEnable is false
        /// while it runs.
        /// </summary>
        public int iMobileCountDown { get => _iMobileCountDown; set => SetProperty(ref _iMobileCountDown, value); }
        private bool _bMobileSmsEnable = true;
        public bool bMobileSmsEnable { get => _bMobileSmsEnable; set => SetProperty(ref _bMobileSmsEnable, value); }

        private int _iRegisterCountDown = 0;
        public int iRegisterCountDown { get => _iRegisterCountDown; set => SetProperty(ref _iRegisterCountDown, value); }
        private bool _bRegisterSmsEnable = true;
        public bool bRegisterSmsEnable { get => _bRegisterSmsEnable; set => SetProperty(ref _bRegisterSmsEnable, value); }

        /// <summary>
        /// None of these views or controls is set here. DoLogin reads the password straight from
        /// AccView's password box, not from a bound property.
        /// </summary>
        public AccountView AccView { get; set; }
        public MobileView MobileView { get; set; }
        public RegisterView RegView { get; set; }
        public MobileControl MMobileCtrl { get; set; }
        public MobileControl RMobileCtrl { get; set; }

        public ICommand CmdShowPage { get; }
        public ICommand CmdLogin { get; }
        public ICommand CmdMobileLogin { get; }
        public ICommand CmdRegister { get; }
        public ICommand CmdThirdLogin { get; }

        /// <summary>
        /// Kept so that a restart or Clear can stop the timer that is running.
        /// </summary>
        private DispatcherTimer m_mobileTimer;
        private DispatcherTimer m_registerTimer;

        private LoginVM()
        {
            CmdShowPage = new DelegateCommand(p =>
            {
                sErrorMsg = "";
                // int.Parse throws if the parameter is not a number string.
                iPageIndex = int.Parse(p as string);
            });
            CmdLogin = new DelegateCommand(p => DoLogin());
            CmdMobileLogin = new DelegateCommand(p => DoMobileLogin());
            CmdRegister = new DelegateCommand(p => DoRegister());
            CmdThirdLogin = new DelegateCommand(p =>
            {
                sErrorMsg = "";
                // a third-party sign-in has no account of its own: keep it off the saved accounts
                sAccount = "";
                sLastAccountPwd = "";
                // The parameter must match a ThirdType member name exactly, because Enum.Parse is
                // case-sensitive here and throws on anything else.
                LoginService.Instance.ShowThirdLoginWindow((LoginService.ThirdType)Enum.Parse(typeof(LoginService.ThirdType), p as string));
            });
            ResetAccount();
        }

        /// <summary>
        /// 账号密码登录
        /// </summary>
        public void DoLogin()
        {
            sErrorMsg = "";
            if (string.IsNullOrEmpty(sAccount))
            {
                sErrorMsg = "账号不能为空!";
                return;
            }
            // A null AccView gives a null password, which reports the empty-password message.
            string sPwd = AccView?.txPassword.Password;
            if (string.IsNullOrEmpty(sPwd))
            {
                sErrorMsg = "密码不能为空!";
                return;
            }
            sLastAccountPwd = sPwd;
            LoginService.Instance.LoginByPassword(sAccount, sPwd);
        }

        /// <summary>
        /// 手机短信登录
        /// </summary>
        private void DoMobileLogin()
        {
            sErrorMsg = "";
            // A null MMobileCtrl counts as an empty number.
            if (string.IsNullOrEmpty(MMobileCtrl?.sMobileText))
            {
                sErrorMsg = "手机号不能为空!";
                return;
            }
            if (string.IsNullOrEmpty(sMobileSmsCode))
            {
                sErrorMsg = "验证码不能为空!";
                return;
            }
            // The sign-in is saved under the mobile number, with no password.
            sAccount = MobileView.GetFullMobileNumber();
            sLastAccountPwd = "";
            LoginService.Instance.LoginMobileAsync(sAccount, sMobileSmsCode, "");
        }

        /// <summary>
        /// 注册
        /// </summary>
        private void DoRegister()
        {
            sErrorMsg = "";
            if (string.IsNullOrEmpty(RMobileCtrl?.sMobileText))
            {
                sErrorMsg = "手机号不能为空!";
                return;
            }
            if (string.IsNullOrEmpty(RegView.SmsCodeInput.Text))
            {
                sErrorMsg = "验证码不能为空!";
                return;
            }
            if (string.IsNullOrEmpty(RegView.txPassword.Password))
            {
                sErrorMsg = "密码不能为空!";
                return;
            }
            // IsChecked is a bool?, so both unchecked and indeterminate (null) are rejected.
            if (RegView.cbAgree.IsChecked != true)
            {
                sErrorMsg = "请先同意用户协议!";
                return;
            }
            sAccount = RegView.GetFullMobileNumber();
            sLastAccountPwd = RegView.txPassword.Password;
            LoginService.Instance.Register(sAccount, RegView.SmsCodeInput.Text, sLastAccountPwd);
        }

        public void StartMobileCountDownTimer()
        {
            // The accessors let one routine drive either countdown; ref makes the new timer
            // replace the stored field.
            StartCountDown(ref m_mobileTimer, v => iMobileCountDown = v, () => iMobileCountDown, v => bMobileSmsEnable = v);
        }

        public void StartRegisterCountDownTimer()
        {
            StartCountDown(ref m_registerTimer, v => iRegisterCountDown = v, () => iRegisterCountDown, v => bRegisterSmsEnable = v);
        }

        /// <summary>
        /// Counts down once a second from kSmsCountDown; the send button is off until it reaches 0.
        /// </summary>
        private void StartCountDown(ref DispatcherTimer timer, Action<int> setCount, Func<int> getCount, Action<bool> setEnable)
        {
            // Stops a countdown that is still running. Without this, two timers would tick
            // together and the count would fall twice a second.
            timer?.Stop();
            var t = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            t.Tick += (s, e) =>
            {
                // Example: from 60, the sixtieth tick brings the count to 0; the timer then stops
                // and the send button is enabled again.
                setCount(getCount() - 1);
                if (getCount() <= 0)
                {
                    t.Stop();
                    setEnable(true);
                }
            };
            timer = t;
            // The count is set before the timer starts, so the first tick shows 59.
            setCount(kSmsCountDown);
            setEnable(false);
            t.Start();
        }

        /// <summary>
        /// Back to the state of a fresh window once the window closes.
        /// </summary>
        public void Clear()
        {
            // Stopping the timers first keeps a late tick from changing the counts reset below.
            m_mobileTimer?.Stop();
            m_registerTimer?.Stop();
            iMobileCountDown = 0;
            iRegisterCountDown = 0;
            bMobileSmsEnable = true;
            bRegisterSmsEnable = true;
            sErrorMsg = "";
            sMobileSmsCode = "";
            sLastAccountPwd = "";
            iPageIndex = 0;
            ResetAccount();
        }

        /// <summary>
        /// The latest saved account is offered first.
        /// </summary>
        private void ResetAccount()
        {
            var records = LoginSetting.Instance.Records;
            // Records are newest first, so index 0 is the last account used; an empty list leaves
            // the box empty.
            sAccount = records.Count > 0 ? records[0].UserAccount : "";
        }
    }
}
