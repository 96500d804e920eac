/*
 * Declares the void callback signatures behind LoginWrapper's events, one per event, so
 * subscribers return nothing to the code that raises them.
 */
namespace UdbLogin
{
    using System;
    using System.Runtime.InteropServices;

    public delegate void EventAnonymousLoginFinish(String uid);
    public delegate void EventJumpUrl(String loginType, String url);
    public delegate void EventKickOff(String uid, int type, String tipText);
    public delegate void EventLoginFailed(String loginType, String description, int lErrorCode);
    /// <summary>
    /// ReqId is the unsigned 64-bit id that LoginSdkSendToServer receives from native code.
    /// </summary>
    public delegate void EventLoginSendToServer(ulong ReqId, String Data);
    public delegate void EventLoginSuccess(String loginType, int action, String yyid, String passport, String uid);
    public delegate void EventRegisterFailed(String desc, int lErrorCode);
    public delegate void EventRegisterSuccess(String uid);
    public delegate void EventSDKLogMsg(String msg);
    public delegate void EventSendSmsFailed(String desc, int lErrorCode);
    /// <summary>
    /// The bool crosses to native code as a single byte, matching the parameter of
    /// raise_OnEventWSSeted.
    /// </summary>
    public delegate void EventWSSeted([MarshalAs(UnmanagedType.U1)] bool bConnected);
}
