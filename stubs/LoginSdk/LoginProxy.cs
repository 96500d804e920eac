// A stand-in for the native sign-in SDK (the login proxy that UdbLogin.LoginWrapper in UdbLogin drives),
// used by the login of PelreDor. No server is asked: it signs in any non-empty account and
// password (or mobile and code, third-party code, saved uid) with a uid it derives from them, and
// answers failures with a reason, all through the callback the wrapper gives it.
// It keeps in memory the password each account first signed in with: a password sign-in with another
// password asks for verification (OnJumpUrl with the verify page's URL, Base64 of its UTF-8) instead of
// signing in. The page belongs to the sign-in service and is not rebuilt; its address is the setting
// VOCO_VERIFY_URL (default http://127.0.0.1/verify). The login service replays the sign-in once the page
// has given an authId; that retry of the same account and password is accepted.
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace LoginSdk
{
    /// <summary>
    /// What the SDK reports back to the wrapper.
    /// </summary>
    public interface ILoginSdkCallBack
    {
        void OnLoginSuccess(string loginType, int action, string yyid, string passport, string uid);
        void OnLoginFailed(string loginType, string description, int errorCode);
        void OnRegisterSuccess(string uid);
        void OnRegisterFailed(string description, int errorCode);
        void OnSendSmsFailed(string description, int errorCode);
        void OnKickOff(string uid, int type, string tipText);
        void OnJumpUrl(string loginType, string url);
        void OnLog(string msg);
    }

    public class LoginProxy
    {
        public const string kTypePassword = "UP_Password";
        public const string kTypeMobile = "UP_Mobile";
        public const string kTypeRegister = "UP_Register";
        public const string kTypeThird = "UP_Third";
        public const string kTypeH5 = "UP_H5";

        public const int kErrEmptyAccount = 1;
        public const int kErrEmptyPassword = 2;
        public const int kErrEmptyMobile = 3;
        public const int kErrEmptySmsCode = 4;
        public const int kErrNoCredit = 5;
        public const int kErrEmptyThirdCode = 6;

        private readonly ILoginSdkCallBack m_callBack;
        private readonly bool m_bLog;
        private readonly object m_lock = new object();
        private string m_sUid = "";
        private readonly Dictionary<string, string> m_mpFirstPassword = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_mpVerifying = new Dictionary<string, string>();

        public LoginProxy(ILoginSdkCallBack callBack, string sVersion, string sAppId, bool bLog)
        {
            m_callBack = callBack;
            m_bLog = bLog;
            Log(string.Format("init version:{0} appid:{1}", sVersion, sAppId));
        }

        /// <summary>
        /// The uid a sign-in name stands for: 64-bit FNV-1a of its UTF-8 bytes, kept positive and non-zero.
        /// </summary>
        public static string DeriveUid(string sName)
        {
            ulong hash = 14695981039346656037UL;
            foreach (byte b in Encoding.UTF8.GetBytes(sName))
            {
                hash ^= b;
                hash *= 1099511628211UL;
            }
            return ((long)(hash & 0x7FFFFFFFFFFFUL) + 1).ToString();
        }

        public void SendLoginRequest(string sAccount, string sPassword)
        {
            if (string.IsNullOrEmpty(sAccount))
                Fail(kTypePassword, "账号不能为空", kErrEmptyAccount);
            else if (string.IsNullOrEmpty(sPassword))
                Fail(kTypePassword, "密码不能为空", kErrEmptyPassword);
            else if (NeedsVerify(sAccount, sPassword))
            {
                string sUrl = (Environment.GetEnvironmentVariable("VOCO_VERIFY_URL") ?? "http://127.0.0.1/verify") + "?account=" + HttpUtility.UrlEncode(sAccount);
                Log("verify " + sAccount);
                m_callBack.OnJumpUrl(kTypePassword, Convert.ToBase64String(Encoding.UTF8.GetBytes(sUrl)));
            }
            else
                Succeed(kTypePassword, sAccount, DeriveUid(sAccount));
        }

        /// <summary>
        /// True when the account first signed in with another password and this is not the retry that
        /// follows the verify page; that retry ends the verification.
        /// </summary>
        private bool NeedsVerify(string sAccount, string sPassword)
        {
            lock (m_lock)
            {
                if (!m_mpFirstPassword.TryGetValue(sAccount, out string sFirst))
                    m_mpFirstPassword[sAccount] = sFirst = sPassword;
                if (sFirst == sPassword || (m_mpVerifying.TryGetValue(sAccount, out string sAsked) && sAsked == sPassword && m_mpVerifying.Remove(sAccount)))
                    return false;
                m_mpVerifying[sAccount] = sPassword;
                return true;
            }
        }

        public void SendMobileSMS(string sMobile)
        {
            if (string.IsNullOrEmpty(sMobile))
                m_callBack.OnSendSmsFailed("手机号不能为空", kErrEmptyMobile);
            else
                Log("sms sent to " + sMobile);
        }

        public void SendMobileLoginReq(string sMobile, string sSmsCode, string sAuthCode)
        {
            if (string.IsNullOrEmpty(sMobile))
                Fail(kTypeMobile, "手机号不能为空", kErrEmptyMobile);
            else if (string.IsNullOrEmpty(sSmsCode))
                Fail(kTypeMobile, "验证码不能为空", kErrEmptySmsCode);
            else
                Succeed(kTypeMobile, sMobile, DeriveUid(sMobile));
        }

        public void RegisterSendSMS(string sMobile)
        {
            SendMobileSMS(sMobile);
        }

        /// <summary>
        /// A new account is signed in at once.
        /// </summary>
        public void Register(string sMobile, string sSmsCode, string sPassword)
        {
            if (string.IsNullOrEmpty(sMobile))
                m_callBack.OnRegisterFailed("手机号不能为空", kErrEmptyMobile);
            else if (string.IsNullOrEmpty(sSmsCode))
                m_callBack.OnRegisterFailed("验证码不能为空", kErrEmptySmsCode);
            else if (string.IsNullOrEmpty(sPassword))
                m_callBack.OnRegisterFailed("密码不能为空", kErrEmptyPassword);
            else
            {
                string sUid = DeriveUid(sMobile);
                m_callBack.OnRegisterSuccess(sUid);
                Succeed(kTypeRegister, sMobile, sUid);
            }
        }

        public void SendThirdLoginRequest(int iType, string sAccessCode, string sUdbCode)
        {
            if (string.IsNullOrEmpty(sAccessCode))
                Fail(kTypeThird, "授权码为空", kErrEmptyThirdCode);
            else
            {
                string sName = iType + ":" + sAccessCode;
                Succeed(kTypeThird, sName, DeriveUid(sName));
            }
        }

        /// <summary>
        /// Signs in again the uid a former sign-in saved, under the type it was saved with.
        /// </summary>
        public void SendCreditLoginReq(ulong uid, string sLoginType)
        {
            if (uid == 0)
                Fail(sLoginType, "没有可用的登录凭证", kErrNoCredit);
            else
                Succeed(sLoginType, uid.ToString(), uid.ToString());
        }

        public void LoginH5Data(string sData)
        {
            if (string.IsNullOrEmpty(sData))
                Fail(kTypeH5, "登录数据为空", kErrEmptyAccount);
            else
                Succeed(kTypeH5, sData, DeriveUid(sData));
        }

        public void Logout()
        {
            lock (m_lock)
                m_sUid = "";
            Log("logout");
        }

        /// <summary>
        /// A fresh one-time token for the signed-in uid; false when nobody is signed in.
        /// </summary>
        public bool GetOTP(out int iTokenType, out string sToken)
        {
            iTokenType = 0;
            sToken = null;
            lock (m_lock)
            {
                if (m_sUid.Length == 0)
                    return false;
                iTokenType = 1;
                sToken = Guid.NewGuid().ToString("N");
                return true;
            }
        }

        /// <summary>
        /// No sign-in server to set the web cookies: the page is opened as it is.
        /// </summary>
        public string GetWebTokenUrl(string sTarget, string sAppId, string sHosts)
        {
            return HttpUtility.UrlDecode(sTarget);
        }

        /// <summary>
        /// This SDK sends no requests to the server, so every reply is unmatched.
        /// </summary>
        public void ServerSendToLoginSdk(ulong reqId, string sData)
        {
            Log("no request waits for reply " + reqId);
        }

        /// <summary>
        /// A kick notice from the server ends the session; its payload is the tip shown to the user.
        /// </summary>
        public void KickOff(ulong uri, string sBase64)
        {
            string sTip = Encoding.UTF8.GetString(Convert.FromBase64String(sBase64));
            string sUid;
            lock (m_lock)
            {
                sUid = m_sUid;
                m_sUid = "";
            }
            if (sUid.Length > 0)
                m_callBack.OnKickOff(sUid, (int)uri, sTip);
        }

        private void Succeed(string sLoginType, string sPassport, string sUid)
        {
            lock (m_lock)
                m_sUid = sUid;
            Log(string.Format("login success, type:{0} uid:{1}", sLoginType, sUid));
            m_callBack.OnLoginSuccess(sLoginType, 0, sUid, sPassport, sUid);
        }

        private void Fail(string sLoginType, string sDesc, int iCode)
        {
            Log(string.Format("login failed, type:{0} code:{1}", sLoginType, iCode));
            m_callBack.OnLoginFailed(sLoginType, sDesc, iCode);
        }

        private void Log(string sMsg)
        {
            if (m_bLog)
                m_callBack.OnLog(sMsg);
        }
    }
}
