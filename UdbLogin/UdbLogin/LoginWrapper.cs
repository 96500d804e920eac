/*
 * Exposes a native login component to .NET code as eleven events, each backed by one private
 * delegate field. Native callbacks arrive through LoginSdkSendToServer and OnSDKLogCallback, which
 * turn zero-terminated byte strings into strings and forward them to subscribers. The protected
 * raise_ methods do the same for arguments that are already managed. Every raise path copies the
 * delegate field into a local and invokes it only if it is non-null, so an event with no
 * subscribers is silently skipped. The three native pointers start out null, and Dispose(true)
 * hands teardown to Cleanup.
 */
namespace UdbLogin
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    public partial class LoginWrapper : IDisposable
    {
        // Fields
        private EventWSSeted m_onEventWSSeted;
        /// <summary>
        /// Each field holds the combined subscriber list of the event with the matching name; null
        /// means there are no subscribers.
        /// </summary>
        private EventLoginSendToServer m_onSendToServer;
        private EventAnonymousLoginFinish m_onAnonymousLoginFinish;
        private EventRegisterFailed m_onRegisterFailed;
        private EventRegisterSuccess m_onRegisterSuccess;
        private EventKickOff m_onKickOff;
        private EventLoginFailed m_onLoginFailed;
        private EventLoginSuccess m_onLoginSuccess;
        private EventSendSmsFailed m_onSendSmsFailed;
        private EventJumpUrl m_onJumpUrl;
        private EventSDKLogMsg m_onSDKLogMsg;
        /// <summary>
        /// Raw native pointers that the garbage collector does not track; the constructor sets all
        /// three to null.
        /// </summary>
        private unsafe HINSTANCE__* m_handle;
        private unsafe ILoginProxy* m_udbLogin;
        private unsafe ILoginProxyCallBack* m_watcher;

        // Methods
        public unsafe LoginWrapper() : base()
        {
            m_handle = null;
            m_udbLogin = null;
            m_watcher = null;
        }
        /// <summary>
        /// Entry point for the native side: reqId is forwarded unchanged, and data becomes the
        /// string argument of OnSendToServer.
        /// </summary>
        public unsafe void LoginSdkSendToServer(ulong reqId, sbyte* data)
        {
            EventLoginSendToServer onSendToServer;
            // Reads bytes from data up to the first zero byte, so data must be zero-terminated.
            string text = new string(data);
            // The field is read once into a local, so a concurrent remove that nulls the field
            // after the check cannot cause a call through null; the snapshot is what gets invoked.
            onSendToServer = m_onSendToServer;
            if (onSendToServer != null)
            {
                onSendToServer(reqId, text);
            }
        }
        /// <summary>
        /// Forwards a native log line to OnSDKLogMsg subscribers.
        /// </summary>
        public unsafe void OnSDKLogCallback(sbyte* data, uint length)
        {
            EventSDKLogMsg onSDKLogMsg;
            // As in LoginSdkSendToServer, the text ends at the first zero byte; length plays no
            // part in the conversion.
            string text = new string(data);
            onSDKLogMsg = m_onSDKLogMsg;
            if (onSDKLogMsg != null)
            {
                onSDKLogMsg(text);
            }
        }
        // Events
        public event EventWSSeted OnEventWSSeted
        {
            // Synchronized on an instance accessor locks this object, so two threads subscribing
            // at once cannot both read the old list and lose one of the additions.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Combine with a null field returns value itself. Subscribing the same handler
                // twice makes it run twice per raise, and one remove drops only its last
                // occurrence.
                m_onEventWSSeted = (EventWSSeted)Delegate.Combine(m_onEventWSSeted, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onEventWSSeted = (EventWSSeted)Delegate.Remove(m_onEventWSSeted, value);
            }
        }
        /// <summary>
        /// Raise methods call subscribers in subscription order, and an exception from one
        /// propagates and skips the rest; value0 maps to bConnected and is marshalled as a one-byte
        /// bool.
        /// </summary>
        [SpecialName]
        protected void raise_OnEventWSSeted([MarshalAs(UnmanagedType.U1)] bool value0)
        {
            EventWSSeted onEventWSSeted;
            onEventWSSeted = m_onEventWSSeted;
            if (onEventWSSeted != null)
            {
                onEventWSSeted(value0);
            }
        }
        public event EventLoginSendToServer OnSendToServer
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onSendToServer = (EventLoginSendToServer)Delegate.Combine(m_onSendToServer, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onSendToServer = (EventLoginSendToServer)Delegate.Remove(m_onSendToServer, value);
            }
        }
        /// <summary>
        /// value0 and value1 map to ReqId and Data; unlike LoginSdkSendToServer, no native string
        /// conversion is needed.
        /// </summary>
        [SpecialName]
        protected void raise_OnSendToServer(ulong value0, String value1)
        {
            EventLoginSendToServer onSendToServer;
            onSendToServer = m_onSendToServer;
            if (onSendToServer != null)
            {
                onSendToServer(value0, value1);
            }
        }
        public event EventAnonymousLoginFinish OnAnonymousLoginFinish
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onAnonymousLoginFinish = (EventAnonymousLoginFinish)Delegate.Combine(m_onAnonymousLoginFinish, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onAnonymousLoginFinish = (EventAnonymousLoginFinish)Delegate.Remove(m_onAnonymousLoginFinish, value);
            }
        }
        /// <summary>
        /// value0 is the uid passed to EventAnonymousLoginFinish subscribers.
        /// </summary>
        [SpecialName]
        protected void raise_OnAnonymousLoginFinish(String value0)
        {
            EventAnonymousLoginFinish onAnonymousLoginFinish;
            onAnonymousLoginFinish = m_onAnonymousLoginFinish;
            if (onAnonymousLoginFinish != null)
            {
                onAnonymousLoginFinish(value0);
            }
        }
        public event EventRegisterFailed OnRegisterFailed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onRegisterFailed = (EventRegisterFailed)Delegate.Combine(m_onRegisterFailed, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onRegisterFailed = (EventRegisterFailed)Delegate.Remove(m_onRegisterFailed, value);
            }
        }
        /// <summary>
        /// The arguments map to desc and lErrorCode of EventRegisterFailed.
        /// </summary>
        [SpecialName]
        protected void raise_OnRegisterFailed(String value0, int value1)
        {
            EventRegisterFailed onRegisterFailed;
            onRegisterFailed = m_onRegisterFailed;
            if (onRegisterFailed != null)
            {
                onRegisterFailed(value0, value1);
            }
        }
        public event EventRegisterSuccess OnRegisterSuccess
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onRegisterSuccess = (EventRegisterSuccess)Delegate.Combine(m_onRegisterSuccess, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onRegisterSuccess = (EventRegisterSuccess)Delegate.Remove(m_onRegisterSuccess, value);
            }
        }
        [SpecialName]
        protected void raise_OnRegisterSuccess(String value0)
        {
            EventRegisterSuccess onRegisterSuccess;
            onRegisterSuccess = m_onRegisterSuccess;
            if (onRegisterSuccess != null)
            {
                onRegisterSuccess(value0);
            }
        }
        public event EventKickOff OnKickOff
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onKickOff = (EventKickOff)Delegate.Combine(m_onKickOff, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onKickOff = (EventKickOff)Delegate.Remove(m_onKickOff, value);
            }
        }
        /// <summary>
        /// The arguments map in order to uid, type and tipText of EventKickOff.
        /// </summary>
        [SpecialName]
        protected void raise_OnKickOff(String value0, int value1, String value2)
        {
            EventKickOff onKickOff;
            onKickOff = m_onKickOff;
            if (onKickOff != null)
            {
                onKickOff(value0, value1, value2);
            }
        }
        public event EventLoginFailed OnLoginFailed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onLoginFailed = (EventLoginFailed)Delegate.Combine(m_onLoginFailed, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onLoginFailed = (EventLoginFailed)Delegate.Remove(m_onLoginFailed, value);
            }
        }
        /// <summary>
        /// The arguments map in order to loginType, description and lErrorCode.
        /// </summary>
        [SpecialName]
        protected void raise_OnLoginFailed(String value0, String value1, int value2)
        {
            EventLoginFailed onLoginFailed;
            onLoginFailed = m_onLoginFailed;
            if (onLoginFailed != null)
            {
                onLoginFailed(value0, value1, value2);
            }
        }
        public event EventLoginSuccess OnLoginSuccess
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onLoginSuccess = (EventLoginSuccess)Delegate.Combine(m_onLoginSuccess, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onLoginSuccess = (EventLoginSuccess)Delegate.Remove(m_onLoginSuccess, value);
            }
        }
        /// <summary>
        /// The arguments map in order to loginType, action, yyid, passport and uid, and all five
        /// pass through unchanged.
        /// </summary>
        [SpecialName]
        protected void raise_OnLoginSuccess(String value0, int value1, String value2, String value3, String value4)
        {
            EventLoginSuccess onLoginSuccess;
            onLoginSuccess = m_onLoginSuccess;
            if (onLoginSuccess != null)
            {
                onLoginSuccess(value0, value1, value2, value3, value4);
            }
        }
        public event EventSendSmsFailed OnSendSmsFailed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onSendSmsFailed = (EventSendSmsFailed)Delegate.Combine(m_onSendSmsFailed, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onSendSmsFailed = (EventSendSmsFailed)Delegate.Remove(m_onSendSmsFailed, value);
            }
        }
        /// <summary>
        /// Same argument shape as raise_OnRegisterFailed: a description followed by an error code.
        /// </summary>
        [SpecialName]
        protected void raise_OnSendSmsFailed(String value0, int value1)
        {
            EventSendSmsFailed onSendSmsFailed;
            onSendSmsFailed = m_onSendSmsFailed;
            if (onSendSmsFailed != null)
            {
                onSendSmsFailed(value0, value1);
            }
        }
        public event EventJumpUrl OnJumpUrl
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onJumpUrl = (EventJumpUrl)Delegate.Combine(m_onJumpUrl, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onJumpUrl = (EventJumpUrl)Delegate.Remove(m_onJumpUrl, value);
            }
        }
        /// <summary>
        /// value0 is the login type and value1 the URL handed to EventJumpUrl subscribers.
        /// </summary>
        [SpecialName]
        protected void raise_OnJumpUrl(String value0, String value1)
        {
            EventJumpUrl onJumpUrl;
            onJumpUrl = m_onJumpUrl;
            if (onJumpUrl != null)
            {
                onJumpUrl(value0, value1);
            }
        }
        public event EventSDKLogMsg OnSDKLogMsg
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_onSDKLogMsg = (EventSDKLogMsg)Delegate.Combine(m_onSDKLogMsg, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_onSDKLogMsg = (EventSDKLogMsg)Delegate.Remove(m_onSDKLogMsg, value);
            }
        }
        /// <summary>
        /// Same delivery as OnSDKLogCallback, but for a string that is already managed.
        /// </summary>
        [SpecialName]
        protected void raise_OnSDKLogMsg(String value0)
        {
            EventSDKLogMsg onSDKLogMsg;
            onSDKLogMsg = m_onSDKLogMsg;
            if (onSDKLogMsg != null)
            {
                onSDKLogMsg(value0);
            }
        }
        /// <summary>
        /// Only the public Dispose passes true; with false, nothing is released here.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Cleanup();
            }
        }
        /// <summary>
        /// Runs Cleanup through Dispose(true), then tells the garbage collector to skip
        /// finalization of this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
