/*
 * Static entry points that forward every call to the single LoginService instance. The setters
 * store host callbacks for the login result, pre-logout, kick-off notices, outgoing requests and
 * log lines, and the other methods pass host actions and server replies straight through. The host
 * registers its callbacks and calls Init before showing the login window. Server traffic is a
 * relay: a request leaves through the send callback with a request id, and the host returns the
 * reply through RecvServerRsp under that same id.
 */
using System;
using System.Collections.Generic;
using System.Timers;

using System.Windows;
using PelreDor.Setting;

namespace PelreDor
{
    /// <summary>
    /// 登录模块接口导出，注意: String类型的参数请传utf8编码
    /// </summary>
    public class LoginDLL
    {

        public static void ShowLogin(Window parent)
        {
            LoginService.Instance.ShowLogin(parent);

        }
        public static void SetFuncLogin(Action<bool, long> call)
        {
            LoginService.Instance.OnCallLogin = call;
        }

        public static void SetFuncPreLogout(Action call)
        {
            LoginService.Instance.OnCallPreLogout = call;
        }


        public static void SetKickOffCallBack(Action<long, int,string > call)
        {
            LoginService.Instance.OnKickOffCall = call;

        }


        /// <summary>
        /// Each call builds a new wrapper. With bAutoLogin true, one automatic login is attempted,
        /// either on the first connected report from WSConnectStateChagne or after a 3-second
        /// timer, whichever comes first.
        /// </summary>
        public static void Init(String sVersion, bool bDevEnv, bool bAutoLogin = true,int iCalledFrom=-1)
        {
            LoginService.Instance.DoInit(sVersion, bDevEnv, bAutoLogin, iCalledFrom);
        }

        /// <summary>
        /// Yields a default pair (0, null) when no login is active, no token is returned, or the
        /// call throws.
        /// </summary>
        public static KeyValuePair<int, String> GetOTP()
        {
            return LoginService.Instance.GetOTP();
        }

        public static void Logout()
        {
            LoginService.Instance.Logout();
        }

        /// <summary>
        /// uri,   wup请求的base64编码 str
        /// </summary>
        /// <param name="call"></param>
        public static void SetFuncSendToServer(Action<long, String> call)
        {
            LoginService.Instance.OnSendReqToServer = call;
        }
        /// <summary>
        /// uri, wup返回的base64编码   str
        /// </summary>
        /// <param name="lReqId"></param>
        /// <param name="sDataBase64"></param>
        public static void RecvServerRsp(long lReqId, String sDataBase64)
        {
            LoginService.Instance.OnRecvServerRsp(lReqId, sDataBase64);
        }


        public static String GetWebtokenUri(string sBaseUri)
        {
            return LoginService.Instance.GetWebtokenUri(sBaseUri);
        }

        public static void SetFuncLogInfo(Action<string, string> call)
        {
            LoginService.Instance.OnCallLogInfo = call;
        }
        public static void WSConnectStateChagne(bool bConnected)
        {
            LoginService.Instance.OnWSConnectStateChange(bConnected);
        }

        public static void KickOff(long Uri, string base64)
        {
            LoginService.Instance.KickOff(Uri, base64);

        }

    }
}
