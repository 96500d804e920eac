/*
 * Holds the login state and drives a LoginWrapper: DoInit creates the wrapper and subscribes to
 * its events, the login window calls the password, mobile, third-party, SMS and register methods,
 * and the wrapper's events report results back to host callbacks and the open window. The wrapper
 * never talks to the network itself: it raises OnSendToServer with a request id and base64
 * payload, the host sends that, and the reply returns through OnRecvServerRsp. bLogin, guarded by
 * objLockLoginState, is set on success, cleared on failure or logout, and gates GetOTP. Automatic
 * login races a timer against a connect notice, and bAutoLoginFlag under objAutoLoginLock lets
 * only one of them proceed. Almost every method swallows its exceptions, so failures are silent to
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using UdbLogin;
using PelreDor.Setting;
using PelreDor.ViewModel;
using PelreDor.H5;
using System.Timers;
using System.Text.RegularExpressions;

using System.ComponentModel;

using Wup;

namespace PelreDor
{
    /// <summary>
    /// 登录服务类
    /// </summary>
    internal class LoginService
    {
        /// <summary>
        /// 第三方登录类型
        /// </summary>
        public enum ThirdType
        {
            ThirdLoginNone = -1,
            ThirdLoginGG = 0,
            ThirdLoginFB = 1,
            ThirdLoginTW = 2,
            ThirdLoginWX = 3,
            ThirdLoginQQ = 4,
            ThirdLoginWB = 5,
            ThridLoginYY = 20,
        }

        #region 全局操作静态量
        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode creates exactly one instance, on first
        /// access to Instance.
        /// </summary>
        private static readonly Lazy<LoginService> lazy = new Lazy<LoginService>(() => new LoginService());

        internal static LoginService Instance
        {
            get
            {
                return lazy.Value;
            }
        }
        /// <summary>
        /// Called with (true, uid) after a successful login and with (false, 0) on logout; a failed
        /// login does not call it.
        /// </summary>
        internal Action<bool, long> OnCallLogin { get; set; }

        internal Action OnCallPreLogout { get; set; }

        /// <summary>
        /// Receives the wrapper's request id cast to long, plus the unchanged base64 payload that
        /// the host must deliver.
        /// </summary>
        internal Action<long, string> OnSendReqToServer { get; set; }

        internal Action<string, string> OnCallLogInfo { get; set; }
        /// <summary>
        /// Receives (uid, type, tip); uid is 0 when the wrapper's string is not numeric.
        /// </summary>
        internal Action<long, int, string> OnKickOffCall { get; set; }


        #endregion
        #region 私有变量

        /// <summary>
        /// Each window field holds at most one open window, is reset to null by that window's
        /// Closed handler, and is checked before creating another.
        /// </summary>
        private ThirdLoginWnd m_thirdWnd = null;
        /// <summary>
        /// 登陆逻辑启动接口，
        /// </summary>
        private LoginWrapper loginWrapper = null;

        /// <summary>
        /// 登录窗口
        /// </summary>
        private LoginWnd m_loginWnd = null;


        /// <summary>
        /// QQ登录页地址
        /// </summary>
        public String QQNavigeUrl { get; set; } = "https://www.stream.example/act/thirdLogin/qqLogin/?type=code";

        public String WXNavigeUrl { get; set; } = "https://www.stream.example/act/pcThirdLogin/weixinLogin/index.html";

        /// <summary>
        /// Closure that repeats the most recent password or third-party login; OnEventNext replays
        /// it with an auth id from a verification step, and mobile login clears it.
        /// </summary>
        private Action<string, string> ActLastLogin;

        private VerifyWindow m_verifyWnd = null;

        private bool bLogin { get; set; } = false;

        private object objLockLoginState = new object();
        private static readonly string kNormalLogModule = "Login";
        #endregion


        #region 公开接口
       
        /// <summary>
        /// 初始化wrapper
        /// </summary>
        /// <param name="sVersion">对外版本号， 如3.1.1.0</param>
        /// <param name="bAutLogin">是否自动登录</param>
        public void DoInit(string sVersion, bool bDevEnv, bool bAutLogin = true,int iCalledFrom=-1)
        {
            try
            {

                // Event handlers attach to the new instance only; a wrapper from an earlier call
                // is simply replaced in the field.
                loginWrapper = new LoginWrapper();

                //注册回调
                loginWrapper.OnLoginSuccess += LoginWrapper_OnLoginSuccess;
                loginWrapper.OnLoginFailed += LoginWrapper_OnLoginFailed;
                loginWrapper.OnJumpUrl += LoginWrapper_OnJumpUrl;
                loginWrapper.OnRegisterFailed += LoginWrapper_OnRegisterFailed;
                loginWrapper.OnSendSmsFailed += LoginWrapper_OnSendSmsFailed;

                loginWrapper.OnSendToServer += LoginWrapper_OnSendToServer;

                loginWrapper.OnSDKLogMsg += LoginWrapper_OnSDKLogMsg;

                loginWrapper.OnKickOff += OnKickOff;
                loginWrapper.InitWrapperEx(sVersion, "YOUR_APP_ID", "YOUR_APP_SECRET", true, bDevEnv, true);

                // With auto-login on, the timer is the fallback if no connected report arrives
                // within 3 seconds.
                if (bAutLogin)
                {
                    //开启自动登录
                    this.delayAutoLoginTimer.Elapsed += OnAutoLoginTimer;
                    this.delayAutoLoginTimer.Start();
                }
                else
                    this.bAutoLoginFlag = true;

                PelreDor.ViewModel.LoginVM.Instance.iCalledFrom = iCalledFrom;

            }
            catch
            {

            }
        }

        private void OnKickOff(string sUid, int iType, string sTip)
        {
            try
            {
                long lUid = 0;
                // A non-numeric uid such as "abc" leaves lUid at 0, which is what the host
                // receives.
                long.TryParse(sUid, out lUid);

                OnKickOffCall?.Invoke(lUid, iType, sTip);
            }
            catch
            { }

        }

        private object objAutoLoginLock = new object();
        /// <summary>
        /// Interval is 3000 ms; Elapsed is raised on a thread-pool thread, not the UI thread.
        /// </summary>
        private System.Timers.Timer delayAutoLoginTimer = new System.Timers.Timer(3000);
        private void OnAutoLoginTimer(object sender, ElapsedEventArgs e)
        {
            try
            {

                // Stopping first keeps the timer, which repeats by default, from firing again.
                delayAutoLoginTimer.Stop();

                // Check-and-set under the lock makes this the only attempt if the connect path has
                // not already claimed the flag.
                lock (objAutoLoginLock)
                {
                    if (this.bAutoLoginFlag == true)
                        return;
                    else
                        this.bAutoLoginFlag = true;
                }


                this.TryAutoLogin();

                this.OnCallLogInfo?.Invoke(kNormalLogModule, "try  login on timer!");
            }
            catch
            {

            }

        }
        private bool bAutoLoginFlag = false;



        internal void OnWSConnectStateChange(bool bConnected)
        {
            try
            {
                lock (objAutoLoginLock)
                {
                    // Once either path has set the flag, every later report, connected or not, is
                    // ignored.
                    if (this.bAutoLoginFlag == true)
                        return;

                    if (bConnected)
                    {
                        this.bAutoLoginFlag = true;

                        // Stopping the pending timer keeps it from waking up for nothing after the
                        // connect path has won.
                        if (this.delayAutoLoginTimer.Enabled)
                            delayAutoLoginTimer.Stop();
                    }
                }

                // A disconnected report changes nothing and leaves the flag false, so the timer
                // can still make the attempt.
                if (bConnected)
                {
                    //触发自动登录
                    this.TryAutoLogin();

                    this.OnCallLogInfo?.Invoke(kNormalLogModule, "try  login on ws connect!");
                }


            }
            catch
            {

            }

        }
        /// <summary>
        /// Does nothing once logged in. The window is created on the UI dispatcher, so any thread
        /// may call this, and a second call while a window is open shows nothing new.
        /// </summary>
        internal void ShowLogin(System.Windows.Window parent)
        {
            try
            {
                if (bLogin)
                    return;

                System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    try
                    {
                        if (this.m_loginWnd == null)
                        {
                            m_loginWnd = new LoginWnd();
                            if (parent != null)
                                m_loginWnd.Owner = parent;

                            // The Closed handler clears m_loginWnd and the shared view model; the
                            // Closing handler hands focus back to the owner.
                            m_loginWnd.Closed += loginWnd_Closed;
                            m_loginWnd.Closing += M_loginWnd_Closing;
                            m_loginWnd.Show();
                        }

                    }
                    catch
                    {
                    }
                });

            }
            catch
            {

            }
        }

        private void M_loginWnd_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Focus goes back to the owner before this window disappears, so the parent is
                // active again.
                if (m_loginWnd.Owner != null)
                    m_loginWnd.Owner.Focus();
            }
            catch
            { }
        }

        private void loginWnd_Closed(object sender, EventArgs e)
        {
            try
            {
                m_loginWnd = null;
                // LoginVM is a shared singleton, so clearing it keeps typed values from showing up
                // in the next window.
                PelreDor.ViewModel.LoginVM.Instance.Clear();
            }
            catch
            {

            }
        }

        internal void ShowThirdLoginWindow(LoginService.ThirdType eType)
        {
            try
            {
                // Only the WX and QQ types have a page address; every other value leaves sUrl
                // empty and returns without a window.
                if (eType == LoginService.ThirdType.ThirdLoginNone)
                    return;
                string sUrl = "";
                if (eType == LoginService.ThirdType.ThirdLoginWX)
                    sUrl = this.WXNavigeUrl;
                else if (eType == LoginService.ThirdType.ThirdLoginQQ)
                    sUrl = this.QQNavigeUrl;
                if (string.IsNullOrEmpty(sUrl))
                    return;


                System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    try
                    {
                        if (this.m_thirdWnd == null)
                        {
                            m_thirdWnd = new ThirdLoginWnd();
                            m_thirdWnd.sNavigateUrl = sUrl;

                            this.m_thirdWnd.Closed += ThirdWindow_Closed;
                            if (m_loginWnd != null && m_loginWnd.Owner != null)
                                m_thirdWnd.Owner = m_loginWnd.Owner;

                            // ShowDialog is modal and does not return inside this dispatcher
                            // callback until the window closes.
                            m_thirdWnd?.ShowDialog();
                        }
                    }
                    catch
                    {
                    }
                });

            }
            catch
            {

            }
        }

        private void ThirdWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                m_thirdWnd = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 异步第三方登录
        /// </summary>
        /// <param name="type"></param>
        /// <param name="accessCode"></param>
        /// <param name="udbCode"></param>
        internal void LoginThirdAsync(ThirdType type, string accessCode, string udbCode)
        {
            Task.Run(() =>
            {
                try
                {

                    // The closure captures type and accessCode; a replay sends the new auth id
                    // where the first request sent udbCode.
                    this.ActLastLogin = (authid, pagetype) =>
                    {
                        loginWrapper?.SendThirdLoginRequest((int)type, accessCode, authid);
                    };
                    loginWrapper?.SendThirdLoginRequest((int)type, accessCode, udbCode);
                }
                catch
                {

                }
            });
        }

        /// <summary>
        /// Sends a credential login for the stored uid and login type only when the settings allow
        /// it. The send runs on a pool thread, and its outcome arrives later through the success or
        /// failure handler.
        /// </summary>
        internal void TryAutoLogin()
        {
            try
            {

                var loginSetting = LoginSetting.Instance;
                //检查登录信息
                if (loginSetting.CanAutoLogin())
                {
                    //异步执行
                    Task.Run(() =>
                    {

                        try
                        {
                            loginWrapper?.SendCreditLoginReq((ulong)loginSetting.AutoLoginUid, loginSetting.LoginType);
                        }
                        catch
                        {

                        }
                    });
                }
            }
            catch
            {

            }


        }

        internal void Logout()
        {
            try
            {
                // The pre-logout callback runs first, while the state still reads as logged in, so
                // the host can act before anything is torn down.
                this.OnCallPreLogout?.Invoke();


                lock (objLockLoginState)
                {
                    bLogin = false;
                }

                // The wrapper logout is queued on a pool thread, so the host callback and the
                // settings reset below do not wait for it.
                Task.Run(() =>
                {
                    try
                    {

                        loginWrapper?.Logout();
                    }
                    catch
                    {

                    }
                });

                this.OnCallLogin?.Invoke(false, 0);

                Setting.LoginSetting.Instance.ResetAutoLogin();


            }
            catch
            { }
        }

        public KeyValuePair<int, string> GetOTP()
        {

            try
            {
                // The lock covers only the state check; the token request itself runs outside it.
                lock (objLockLoginState)
                    if (bLogin == false)
                        return new KeyValuePair<int, string>();

                // A null wrapper throws here; the catch turns that into the default pair.
                var token = loginWrapper.GetOTP();
                if (token != null)
                    return new KeyValuePair<int, string>(token.TokenType, token.sToken);
            }
            catch
            {
            }
            return new KeyValuePair<int, string>();
        }



        #endregion

        #region 登录界面调入

        /// <summary>
        /// Replays the stored login closure on a pool thread with the auth id from a follow-up
        /// step; does nothing if no closure is stored.
        /// </summary>
        internal void OnEventNext(string authId, string pageType)
        {
            try
            {
                Task.Run(() =>
                {
                    try
                    {
                        ActLastLogin?.Invoke(authId, pageType);
                    }
                    catch
                    {

                    }
                });
            }
            catch
            {

            }
        }


        /// <summary>
        /// 账户密码登录
        /// </summary>
        /// <param name="sAcc"></param>
        /// <param name="sPwd"></param>
        internal void LoginByPassword(string sAcc, string sPwd)
        {
            try
            {
                // The replay reuses the same account and password and ignores both arguments.
                ActLastLogin = (authid, pagetype) =>
                {
                    loginWrapper?.SendLoginRequest(sAcc, sPwd);
                };
                loginWrapper?.SendLoginRequest(sAcc, sPwd);
            }
            catch
            {

            }
        }

        /// <summary>
        /// 短信，手机登录
        /// </summary>
        /// <param name="mobile"></param>
        /// <param name="smscode"></param>
        /// <param name="authcode"></param>
        internal void LoginMobileAsync(string mobile, string smscode, string authcode)
        {

            try
            {
                Task.Run(() =>
                {
                    try
                    {
                        OnCallLogInfo?.Invoke(kNormalLogModule, "mobile login :" + mobile.ToString());
                        // Cleared so that a later follow-up step cannot resend an earlier password
                        // or third-party login.
                        ActLastLogin = null;

                        loginWrapper?.SendMobileLoginReq(mobile, smscode, authcode);
                    }
                    catch
                    {

                    }
                });

            }
            catch
            {
            }
        }

        internal void LoginH5Data(string data)
        {
            try
            {
                // Null or empty data is dropped before it reaches the wrapper.
                if (data == null || data.Length == 0)
                    return;


                loginWrapper?.LoginH5Data(data);

            }
            catch
            {
            }
        }

        /// <summary>
        /// 账号注册
        /// </summary>
        /// <param name="sMob"></param>
        /// <param name="sSms"></param>
        /// <param name="sPwd"></param>
        internal void Register(string sMob, string sSms, string sPwd)
        {
            try
            {
                Task.Run(() =>
                {
                    try
                    {
                        OnCallLogInfo?.Invoke(kNormalLogModule, "register, mobile:" + sMob);
                        loginWrapper?.Register(sMob, sSms, sPwd);
                    }
                    catch
                    {

                    }
                });


            }
            catch
            {

            }
        }
        /// <summary>
        /// 登录界面直接获取短信
        /// </summary>
        /// <param name="sMobile"></param>
        internal void SendSMS(string sMobile)
        {
            try
            {
                loginWrapper?.SendMobileSMS(sMobile);
            }
            catch
            {

            }
        }

        /// <summary>
        /// 注册获取短信
        /// </summary>
        /// <param name="sMob"></param>
        internal void RegisterSendSMS(string sMob)
        {
            try
            {
                loginWrapper?.RegisterSendSMS(sMob);
            }
            catch
            {

            }

        }
        #endregion
        #region 登录SDK回调

        /// <summary>
        /// Runs on the wrapper's thread; empty data is dropped.
        /// </summary>
        private void LoginWrapper_OnSendToServer(ulong ReqId, string Data)
        {
            try
            {
                if (Data == null || Data.Length == 0)
                    return;


                //解析出cmdid
                byte[] buffer = System.Convert.FromBase64String(Data);
                var upkg = new Wup.UniPacket();
                upkg.Decode(buffer, 0);

                // The ulong id becomes a long, and values above long.MaxValue turn negative, e.g.
                // 2^63 becomes -9223372036854775808. OnRecvServerRsp casts it back to the same
                // ulong, so the round trip keeps the id.
                OnSendReqToServer?.Invoke((long)ReqId, Data);
            }
            catch
            {

            }
        }

        internal void OnRecvServerRsp(long lReqId, string sDataBase64)
        {
            try
            {
                // The reply goes to the wrapper under the id the host received earlier; the
                // wrapper pairs the two.
                loginWrapper?.ServerSendToLoginSdk((ulong)lReqId, sDataBase64);
            }
            catch
            {

            }
        }

        private void LoginWrapper_OnJumpUrl(string loginType, string url)
        {
            try
            {
                string UrlGet = "";

                // The url argument arrives as base64 of UTF-8 text and is decoded before display.
                byte[] buffer = System.Convert.FromBase64String(url);
                UrlGet = Encoding.GetEncoding("utf-8").GetString(buffer);

                System.Windows.Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    try
                    {
                        // The verification window is modal and owned by the application's main
                        // window, not by the login window.
                        m_verifyWnd = new VerifyWindow();
                        m_verifyWnd.Owner = System.Windows.Application.Current.MainWindow;


                        m_verifyWnd.sVerifyUrl = UrlGet;
                        this.m_verifyWnd.Closed += VerifyWindow_Closed;
                        this.m_verifyWnd.ShowDialog();
                    }
                    catch
                    {

                    }

                });
                // This log line is written as soon as the window is queued, before it is shown.
                string sMsg = string.Format("jump url:{0}", UrlGet);
                OnCallLogInfo?.Invoke(kNormalLogModule, sMsg);

            }
            catch
            {


            }
        }


        private void VerifyWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                this.m_verifyWnd = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on the wrapper's thread. The order is log, parse uid (0 if not numeric), set the
        /// state, notify the host, then let the open login window save settings and close itself.
        /// </summary>
        private void LoginWrapper_OnLoginSuccess(string loginType, int action, string yyid, string passport, string uid)
        {
            try
            {
                var sMsg = string.Format("login success, type:{0}, uid:{1}", loginType, uid);
                OnCallLogInfo?.Invoke(kNormalLogModule, sMsg);

                long lUid = 0;
                Int64.TryParse(uid, out lUid);

                lock (objLockLoginState)
                {
                    bLogin = true;
                }


                this.OnCallLogin?.Invoke(true, lUid);


                this.m_loginWnd?.HandleLoginSuccess(lUid, loginType);


            }
            catch
            {

            }
        }

        private void LoginWrapper_OnLoginFailed(string loginType, string description, int lErrorCode)
        {
            try
            {
                var sMsg = string.Format("type={0} desc={1}", loginType, description);
                OnCallLogInfo?.Invoke(kNormalLogModule, sMsg);


                // Clearing the state means GetOTP yields the default pair until a later success.
                lock (objLockLoginState)
                {
                    bLogin = false;
                }
                DoOnLoginFailed(loginType, description, lErrorCode);
            }
            catch
            {

            }
        }



        private void LoginWrapper_OnRegisterFailed(string desc, int lErrorCode)
        {
            try
            {
                OnCallLogInfo?.Invoke(kNormalLogModule, desc);
                // Register and SMS failures take the same path as login failures, so their message
                // shows in the login window's warning area.
                DoOnLoginFailed("UP_Register", desc, lErrorCode);
            }
            catch
            {

            }
        }

        private void LoginWrapper_OnSendSmsFailed(string desc, int lErrorCode)
        {
            try
            {
                DoOnLoginFailed("UP_Register", desc, lErrorCode);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Shows the description with any link stripped, or the raw description when nothing can be
        /// stripped; with no login window open, the message is dropped.
        /// </summary>
        private void DoOnLoginFailed(string sLoginType, string sDesc, int lErrorCode)
        {
            try
            {

                var sNewDesc = AnalyzeFailDesc(sDesc);
                if (string.IsNullOrEmpty(sNewDesc))
                    sNewDesc = sDesc;
                this.m_loginWnd?.SetWarningDesc(sNewDesc);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Removes the first anchor element from the description. For example, with X an absolute
        /// URI, "Locked &lt;a href=\"X\"&gt;unlock&lt;/a&gt; now" gives "Locked " + " now" =
        /// "Locked  now". The pattern is anchored at both ends, so it matches the whole string at
        /// most once. An empty link text, empty href, non-absolute href, or no anchor at all yields
        /// "", and the caller then falls back to the raw text.
        /// </summary>
        private string AnalyzeFailDesc(string description)
        {
            try
            {
                if (string.IsNullOrEmpty(description))
                    return "";

                var es = Regex.Matches(description, "^([\\s\\S]*?)<a[\\s\\S]*?href=\"([\\s\\S]*?)\"[\\s\\S]*?>([\\s\\S]*?)</a>([\\s\\S]*?)$", RegexOptions.IgnoreCase);
                if (es == null || es.Count == 0)
                    return "";
                foreach (Match match in es)
                {
                    var pre = match.Groups[1].Value;
                    var href = match.Groups[2].Value;
                    var txt = match.Groups[3].Value;
                    var ex = match.Groups[4].Value;
                    if (string.IsNullOrEmpty(txt)
                        || string.IsNullOrEmpty(href)
                        || Uri.IsWellFormedUriString(href, UriKind.Absolute) == false)
                        continue;
                    return pre + ex;
                }

            }
            catch
            {

            }
            return "";
        }

        private void LoginWrapper_OnSDKLogMsg(string sMsg)
        {
            try
            {
                // Wrapper log messages go to the host under module "UDB", apart from this class's
                // own "Login" lines.
                OnCallLogInfo?.Invoke("UDB", sMsg);

            }
            catch
            {


            }
        }

        #endregion

        #region getwebtoken


        /// <summary>
        /// URL-encodes the base address and a comma-joined host list and asks the wrapper to build
        /// the token address. It returns "" on any exception, including when DoInit has not yet
        /// created the wrapper.
        /// </summary>
        public String GetWebtokenUri(string sBaseUri)
        {
            try
            {
                var tar = System.Web.HttpUtility.UrlEncode(sBaseUri);
                //使用的登录域名(https形式)
                var host = System.Web.HttpUtility.UrlEncode("lgn.stream.example,lgn.video-a.example,lgn.video-b.example,lgn.portal.example");

                return this.loginWrapper.GetWebTokenUrl(tar, "YOUR_WEBTOKEN_APP_ID", host);
            }
            catch
            {

            }
            return "";
        }
        #endregion
        public void KickOff(long uri, string base64)
        {
            try
            {
                // The id is cast back to ulong, the reverse of the cast made before it reached the
                // host.
                this.loginWrapper?.KickOff((ulong)uri,base64);
            }
            catch
            { }
        }
    }
}
