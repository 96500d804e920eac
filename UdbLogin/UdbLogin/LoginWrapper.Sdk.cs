/*
 * Forwards each sign-in, SMS, registration, token and kick-off call from the app to one
 * LoginProxy, and turns the proxy's answers, which come back through the ILoginSdkCallBack
 * methods, into the wrapper's events. InitWrapperEx must run first, because every forwarding
 * method reaches the SDK through m_sdk, which it creates. Cleanup clears m_sdk together with the
 * handle fields, so after it no call can go through until InitWrapperEx runs again. GetOTP is the
 * one call that reshapes the proxy's result.
 */
namespace UdbLogin
{
    using System;
    using LoginSdk;

    // Native types behind the wrapper's handle fields; only pointers to them are held.
    internal struct HINSTANCE__ { }
    internal struct ILoginProxy { }
    internal struct ILoginProxyCallBack { }

    /// <summary>
    /// One-time token of the signed-in user.
    /// </summary>
    public class OtpToken
    {
        /// <summary>
        /// The token kind exactly as the SDK reports it; no values are interpreted here.
        /// </summary>
        public int TokenType;
        public String sToken;
    }

    /// <summary>
    /// Calls into the sign-in SDK; its answers come back through ILoginSdkCallBack and are raised
    /// as the wrapper's events on the SDK's thread.
    /// </summary>
    public partial class LoginWrapper : ILoginSdkCallBack
    {
        /// <summary>
        /// Null until InitWrapperEx runs and again after Cleanup.
        /// </summary>
        private LoginProxy m_sdk;

        public void InitWrapperEx(String sVersion, String sAppId, String sAppSecret, bool bEnableLog, bool bDevEnv, bool bUseWS)
        {
            // The wrapper passes itself as the callback, so the SDK's answers arrive at the
            // explicit interface methods below. Calling this again replaces the proxy.
            m_sdk = new LoginProxy(this, sVersion, sAppId, bEnableLog);
        }
        public void SendLoginRequest(String sAccount, String sPassword)
        {
            m_sdk.SendLoginRequest(sAccount, sPassword);
        }
        public void SendMobileLoginReq(String sMobile, String sSmsCode, String sAuthCode)
        {
            m_sdk.SendMobileLoginReq(sMobile, sSmsCode, sAuthCode);
        }
        public void SendMobileSMS(String sMobile)
        {
            m_sdk.SendMobileSMS(sMobile);
        }
        public void Register(String sMobile, String sSmsCode, String sPassword)
        {
            m_sdk.Register(sMobile, sSmsCode, sPassword);
        }
        public void RegisterSendSMS(String sMobile)
        {
            m_sdk.RegisterSendSMS(sMobile);
        }
        public void SendThirdLoginRequest(int iType, String sAccessCode, String sUdbCode)
        {
            m_sdk.SendThirdLoginRequest(iType, sAccessCode, sUdbCode);
        }
        public void SendCreditLoginReq(ulong uid, String sLoginType)
        {
            m_sdk.SendCreditLoginReq(uid, sLoginType);
        }
        public void LoginH5Data(String sData)
        {
            m_sdk.LoginH5Data(sData);
        }
        public void Logout()
        {
            m_sdk.Logout();
        }
        /// <summary>
        /// Null when nobody is signed in.
        /// </summary>
        public OtpToken GetOTP()
        {
            int iTokenType;
            String sToken;
            // A false result from the proxy becomes null. On true, both out values are copied into
            // a new token.
            if (!m_sdk.GetOTP(out iTokenType, out sToken))
                return null;
            return new OtpToken { TokenType = iTokenType, sToken = sToken };
        }
        public void ServerSendToLoginSdk(ulong reqId, String sData)
        {
            m_sdk.ServerSendToLoginSdk(reqId, sData);
        }
        public String GetWebTokenUrl(String sTarget, String sAppId, String sHosts)
        {
            return m_sdk.GetWebTokenUrl(sTarget, sAppId, sHosts);
        }
        public void KickOff(ulong uri, String sBase64)
        {
            m_sdk.KickOff(uri, sBase64);
        }
        /// <summary>
        /// Only sets the references to null. Any call made afterwards through m_sdk has no proxy
        /// behind it until InitWrapperEx runs again.
        /// </summary>
        private unsafe void Cleanup()
        {
            m_sdk = null;
            m_watcher = null;
            m_udbLogin = null;
            m_handle = null;
        }

        /// <summary>
        /// Each callback passes its arguments unchanged to the matching raise_ method, on whatever
        /// thread the SDK calls from. Handlers that touch the UI must marshal themselves.
        /// </summary>
        void ILoginSdkCallBack.OnLoginSuccess(String loginType, int action, String yyid, String passport, String uid)
        {
            raise_OnLoginSuccess(loginType, action, yyid, passport, uid);
        }
        void ILoginSdkCallBack.OnLoginFailed(String loginType, String description, int errorCode)
        {
            raise_OnLoginFailed(loginType, description, errorCode);
        }
        void ILoginSdkCallBack.OnRegisterSuccess(String uid)
        {
            raise_OnRegisterSuccess(uid);
        }
        void ILoginSdkCallBack.OnRegisterFailed(String description, int errorCode)
        {
            raise_OnRegisterFailed(description, errorCode);
        }
        void ILoginSdkCallBack.OnSendSmsFailed(String description, int errorCode)
        {
            raise_OnSendSmsFailed(description, errorCode);
        }
        void ILoginSdkCallBack.OnKickOff(String uid, int type, String tipText)
        {
            raise_OnKickOff(uid, type, tipText);
        }
        void ILoginSdkCallBack.OnJumpUrl(String loginType, String url)
        {
            raise_OnJumpUrl(loginType, url);
        }
        void ILoginSdkCallBack.OnLog(String msg)
        {
            // Log lines are the one case where the event name differs from the callback, raised as
            // OnSDKLogMsg.
            raise_OnSDKLogMsg(msg);
        }
    }
}
