/*
 * Bridges a host-controlled native web view. A subclass supplies _browserHost and overrides
 * CreateBrowser; Create stores the launch arguments and subscribes to the host's events, and the
 * host's create event then builds and configures the view and loads the start URL. Host events
 * afterwards drive navigation, JavaScript calls, script-object registration, reload and resize on
 * the view, while native callbacks are wrapped in event args and passed back to the host. Script
 * objects live in a dictionary changed through the Dispatcher and are attached again whenever the
 * view creates a script context. A creation failure, a host close or native window destruction
 * ends the whole process through Exit.
 */
using EvneVik.WebView.Args;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using DalnoVio.Core;
using DalnoVio.Js;
using DalnoVio.Util;

namespace DalnoVio.UI
{
    public abstract partial class WebViewBaseBrowser : DispatcherObject
    {
        /// <summary>
        /// Keyed by ObjectName, so there is one object per name, and a later add with the same name
        /// replaces the earlier one.
        /// </summary>
        private readonly IDictionary<string, JsExternalObject> _jsExternalObjects =
            new Dictionary<string, JsExternalObject>();

        /// <summary>
        /// Shared by all instances in the process: one cookie file path, fixed on first use of the
        /// type, or empty if none could be made.
        /// </summary>
        private static readonly string _cookiePath = GetCookieJarFullPath();

        protected IntPtr _parentWindow = IntPtr.Zero;
        protected IntPtr _wkeWebView = IntPtr.Zero;
        /// <summary>
        /// Each native callback delegate is kept in a field so it stays reachable for as long as
        /// the native view may call it.
        /// </summary>
        private wkeCreateViewCallback _wkeCreateViewCallback;
        private wkeNavigationCallback _wkeNavigationCallback;
        private wkeWindowDestroyCallback _wkeWindowDestroyCallback;
        private wkeTitleChangedCallback _wkeTitleChangedCallback;
        private wkeDocumentReady2Callback _wkeDocumentReadyCallback;
        private wkeLoadUrlBeginCallback _wkeLoadUrlBeginCallback;
        private wkeLoadUrlEndCallback _wkeLoadUrlEndCallback;
        private wkeLoadingFinishCallback _wkeLoadingFinishCallback;
        private wkeNetResponseCallback _wkeNetResponseCallback;
        private wkeConsoleCallback _wkeConsoleCallback;
        private wkeDidCreateScriptContextCallback _wkeDidCreateScriptContextCallback;
        private readonly List<PopupWebWindow> _popupWebWindows = new List<PopupWebWindow>();

        /// <summary>
        /// Set by the derived class before Create; if it is null, InitBrowserHost catches the
        /// resulting exception and returns false.
        /// </summary>
        protected WebViewBaseHost _browserHost;
        protected DebugConfigSetter _debugConfigSetter;
        protected EvneVik.WebView.Args.LaunchArgs _launchArgs;

        public WebViewBaseBrowser()
        {
            _debugConfigSetter = new DebugConfigSetter();
        }

        public virtual bool Create(EvneVik.WebView.Args.LaunchArgs args)
        {
            Logging.Info("Enter", TraceMark.GaldalioWeb);
            _launchArgs = args;
            bool result = InitBrowserHost();
            Logging.Info("Leave", TraceMark.GaldalioWeb);
            return result;
        }

        public virtual void Destroy()
        {
            Logging.Info("Enter", TraceMark.GaldalioWeb);
            UninitBrowserHost();
            Logging.Info("Leave", TraceMark.GaldalioWeb);
        }

        protected virtual bool InitBrowserHost()
        {
            try
            {
                // Host Init runs first and its result is returned, but the handlers below are
                // subscribed whether it succeeded or not.
                bool result = _browserHost.Init(_launchArgs.LaunchGuid);
                _browserHost.OnCreate += OnHandleCreate;
                _browserHost.OnClose += OnHandleClose;
                _browserHost.OnNavigate += OnHandleNavigate;
                _browserHost.OnExecuteJsFunction += OnHandleExecuteJsFunction;
                _browserHost.OnScriptObject += OnHandleScriptObject;
                _browserHost.OnReloadUrl += OnHandleReloadUrl;
                _browserHost.OnFireResizeEventToMb += OnHandleFireResizeEventToMb;
                return result;
            }
            catch (Exception e)
            {
                Logging.Exception(e.ToString(), TraceMark.GaldalioWeb);
            }
            return false;
        }

        protected virtual void UninitBrowserHost()
        {
            try
            {
                // An exception from Uninit skips every unsubscription below it and is only logged.
                _browserHost.Uninit();
                _browserHost.OnCreate -= OnHandleCreate;
                _browserHost.OnClose -= OnHandleClose;
                _browserHost.OnNavigate -= OnHandleNavigate;
                _browserHost.OnExecuteJsFunction -= OnHandleExecuteJsFunction;
                _browserHost.OnScriptObject -= OnHandleScriptObject;
                _browserHost.OnReloadUrl -= OnHandleReloadUrl;
                _browserHost.OnFireResizeEventToMb -= OnHandleFireResizeEventToMb;
            }
            catch (Exception e)
            {
                Logging.Exception(e.ToString(), TraceMark.GaldalioWeb);
            }
        }

        /// <summary>
        /// The base version creates nothing and returns false, so without an override
        /// OnHandleCreate reports failure and the process exits.
        /// </summary>
        protected virtual bool CreateBrowser(IntPtr hWndParent, int width, int height, wkeWindowType window_type)
        {
            return false;
        }

        protected virtual void OnHandleCreate(object sender, EventArgs e)
        {
            try
            {
                bool result = false;
                // Stored before creation so FireOnAfterCreatedEvent can report it to the host.
                _parentWindow = _launchArgs.ParentWindow;
                // The callbacks and settings below act on _wkeWebView, so they run only after
                // CreateBrowser succeeds.
                if (CreateBrowser(_launchArgs.ParentWindow, _launchArgs.Width, _launchArgs.Height,
                        wkeWindowType.WKE_WINDOW_TYPE_CONTROL))
                {
                    // Storage paths, user agent and view flags are applied before Navigate, so the
                    // first page load already uses them.
                    InitBrowserEventCallback();
                    SetBrowserCachePath();
                    SetUseragent(_launchArgs.UserAgent);
                    SetDebugConfig(_launchArgs.InspectorPath);
                    SetScrollbarEnable(false);
                    SetAllowNewWindowPopup(true);
                    SetCspCheckEnable(false);
                    // A missing or relative start URL is not loaded, but creation still counts as
                    // successful.
                    if (IsValidUrl(_launchArgs.Url))
                    {
                        // Not forced, so this first load goes through the equality check against a
                        // current URL that is still empty.
                        this.Navigate(_launchArgs.Url);
                    }
                    // The host hears of creation only after the initial navigation has been
                    // started.
                    FireOnAfterCreatedEvent();
                    result = true;
                }
                if (!result)
                {
                    // The host is told of the failure before Exit ends the process with code 0.
                    Logging.Error("Create Window Failed!", TraceMark.GaldalioWeb);
                    _browserHost.OnWindowCreateFailedEvent();
                    Exit();
                }
            }
            catch (Exception ex)
            {
                Logging.Exception($"Create Window Failed! exception=>{ex}", TraceMark.GaldalioWeb);
                _browserHost.OnWindowCreateFailedEvent();
                Exit();
            }
        }

        /// <summary>
        /// 设置浏览器缓存路径
        /// </summary>
        private void SetBrowserCachePath()
        {
            try
            {
                // An empty _cookiePath means no free file name was found or the path could not be
                // built; the cookie setting is then skipped.
                if (!string.IsNullOrEmpty(_cookiePath))
                {
                    Logging.Info("Set Cookie Jar Path. path=" + _cookiePath, TraceMark.GaldalioWeb);
                    MBApi.wkeSetCookieJarFullPath(_wkeWebView, _cookiePath);
                }
                // Local storage goes in a sibling folder of the cookie folder, under the same temp
                // subfolder.
                string localStoragePath = GetFileSystemFullPath("localStorage");
                if (!string.IsNullOrEmpty(localStoragePath))
                {
                    Logging.Info("Set Local Storage Path. path=" + localStoragePath, TraceMark.GaldalioWeb);
                    MBApi.wkeSetLocalStorageFullPath(_wkeWebView, localStoragePath);
                }
            }
            catch (Exception e)
            {
                Logging.Exception($"Set Cookie Path Failed! exception=>{e}", TraceMark.GaldalioWeb);
            }
        }

        /// <summary>
        /// 设置调试工具配置
        /// </summary>
        private void SetDebugConfig(string inspectorPath)
        {
            try
            {
                // Only an existing file is passed on; its path goes to the "showDevTools" setting
                // as UTF-8 bytes.
                if (string.IsNullOrEmpty(inspectorPath) == false && File.Exists(inspectorPath))
                {
                    MBApi.wkeSetDebugConfig(_wkeWebView, "showDevTools",
                        System.Text.Encoding.UTF8.GetBytes(inspectorPath));
                }
            }
            catch (Exception e)
            {
                Logging.Exception(e.ToString(), TraceMark.GaldalioWeb);
            }
        }

        /// <summary>
        /// 设置是否禁用滚动条
        /// </summary>
        private void SetScrollbarEnable(bool enable)
        {
            try
            {
                MBApi.wkeSetOverlayScrollbarsEnabled(_wkeWebView, enable);
            }
            catch (Exception e)
            {
                Logging.Exception("Disable Scrollbar Failed. exception=>" + e.Message, TraceMark.GaldalioWeb);
            }
        }

        /// <summary>
        /// 设置浏览器是否允许弹窗
        /// </summary>
        private void SetAllowNewWindowPopup(bool allow)
        {
            try
            {
                MBApi.wkeSetNavigationToNewWindowEnable(_wkeWebView, allow); //支持打开新窗口
            }
            catch (Exception e)
            {
                Logging.Exception(e.ToString(), TraceMark.GaldalioWeb);
            }
        }

        private void SetCspCheckEnable(bool enable)
        {
            try
            {
                MBApi.wkeSetCspCheckEnable(_wkeWebView, enable);
            }
            catch (Exception e)
            {
                Logging.Exception(e.ToString(), TraceMark.GaldalioWeb);
            }
        }

        public void Navigate(string url, bool forced = false)
        {
            // Calls made before the view exists are ignored.
            if (_wkeWebView != IntPtr.Zero)
            {
                string curUrl = GetUrl();
                if (forced)
                {
                    Logging.Info("Force or First Navigate to Url. url=>" + url, TraceMark.GaldalioWeb);
                    MBApi.wkeLoadURLW(_wkeWebView, url);
                }
                else
                {
                    // Unforced loads are skipped when the target equals the current URL under Uri
                    // equality. An empty current URL, as before the first load, always loads. A
                    // current or target URL that is not absolute makes the Uri constructor throw
                    // to the caller.
                    if (!string.IsNullOrEmpty(curUrl))
                    {
                        Uri curUri = new Uri(curUrl);
                        Uri uri = new Uri(url);
                        if (curUri == uri)
                        {
                            return;
                        }
                    }
                    Logging.Info("Navigate to Url. url=>" + url, TraceMark.GaldalioWeb);
                    MBApi.wkeLoadURLW(_wkeWebView, url);
                }
            }
        }

        protected virtual void FireOnAfterCreatedEvent()
        {
            try
            {
                // IntPtr.ToInt32 throws OverflowException in a 64-bit process when the handle does
                // not fit in 32 bits; the exception is then logged and the host gets no event.
                _browserHost.OnAfterCreatedEvent(_parentWindow.ToInt32());
            }
            catch (Exception e)
            {
                Logging.Exception(e.ToString(), TraceMark.GaldalioWeb);
            }
        }

        private static string GetCookieJarFullPath()
        {
            try
            {
                string folder = GetFileSystemFullPath("cookie");

                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // Up to 1000 GUID-named .tmp files are tried for one that does not exist yet; any
                // IO failure, including creating the folder, is logged and yields an empty path.
                for (int i = 0; i < 1000; i++)
                {
                    string guid = $"{Guid.NewGuid()}.tmp";
                    string cookieFullPath = Path.Combine(folder, guid);
                    if (!File.Exists(cookieFullPath))
                    {
                        return cookieFullPath;
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Exception(e.ToString(), TraceMark.GaldalioWeb);
            }
            return "";
        }

        private static string GetFileSystemFullPath(string name)
        {
            try
            {
                // The result is the temp directory, then a fixed subfolder, then name; "cookie"
                // and "localStorage" give two folders side by side.
                return Path.Combine(Path.Combine(Path.GetTempPath(), @"huyapc/webview"), name);
            }
            catch (Exception e)
            {
                Logging.Exception(e.ToString(), TraceMark.GaldalioWeb);
            }
            return "";
        }

        private void OnHandleClose(object sender, EventArgs e)
        {
            Logging.Info("Enter", TraceMark.GaldalioWeb);
            try
            {
                // Exit tears down the host and terminates the process, so nothing after it runs
                // when it succeeds.
                Exit();
            }
            catch (Exception ex)
            {
                Logging.Exception(ex.ToString(), TraceMark.GaldalioWeb);
            }
        }

        private void OnHandleNavigate(object sender, NavigateToUrlArgs args)
        {
            Logging.Info("Enter", TraceMark.GaldalioWeb);
            try
            {
                if (!IsValidUrl(args.Url))
                {
                    Logging.Error("invalid url = " + args.Url, TraceMark.GaldalioWeb);
                }
                else
                {
                    // IsForceLoad loads even when the URL matches the current one; exceptions such
                    // as a malformed current URL are logged here.
                    Navigate(args.Url, args.IsForceLoad);
                }
            }
            catch (Exception ex)
            {
                Logging.Exception("Navigate exception : " + ex.Message, TraceMark.GaldalioWeb);
                System.Diagnostics.Trace.WriteLine("[Tmw] WebViewBaseBrowser Navigate：" + ex.Message);
            }
            Logging.Info("Leave", TraceMark.GaldalioWeb);
        }

        private void OnHandleExecuteJsFunction(object sender, JavascriptRpcCall javascriptRpcCall)
        {
            if (javascriptRpcCall == null)
            {
                Logging.Error("Invoke Invalid JsFunction!", TraceMark.GaldalioWeb);
                return;
            }
            try
            {
                // With no view the call returns silently, leaving RetValue and Exception unset.
                if (_wkeWebView == IntPtr.Zero)
                {
                    return;
                }
                // The global execution state is used both to convert the return value and to build
                // the arguments.
                IntPtr execState = MBApi.wkeGlobalExec(_wkeWebView);
                switch (javascriptRpcCall.Type)
                {
                    case EvneVik.WebView.Js.RpcCall.CallType.ByName:
                    {
                        // ByName runs the call's generated code as a script and stores its
                        // converted result in RetValue.
                        string jsExpression = javascriptRpcCall.GetFunctionCode();
                        long retValue = MBApi.wkeRunJSW(_wkeWebView, jsExpression);
                        javascriptRpcCall.RetValue = JsValueTranslator.ToObject(execState, (JsValue)retValue);
                            break;
                        }
                    case EvneVik.WebView.Js.RpcCall.CallType.ByIndex:
                    {
                        // ByIndex treats Name as a numeric JsValue handle to a function, calls it
                        // with itself as this and the converted args, and discards the result; a
                        // non-numeric Name throws FormatException, which is caught below.
                        JsValue jsFunction = new JsValue(long.Parse(javascriptRpcCall.Name));
                        JsValue[] jsValues = JsValueTranslator.ToValues(execState, javascriptRpcCall.Args);
                        jsFunction.Call(execState, jsFunction, jsValues);
                            break;
                        }
                    default:
                        javascriptRpcCall.Exception = $"Invalid Rpc Call Type. type=>{javascriptRpcCall.Type}";
                        break;
                }
            }
            catch (Exception e)
            {
                // Errors reach the caller through Exception as well as the log.
                javascriptRpcCall.Exception = e.Message;
                Logging.Exception($"Execute Js Function Failed! jsFun=>{javascriptRpcCall}, exception=>{e}", TraceMark.GaldalioWeb);
                System.Diagnostics.Trace.WriteLine("[Tmw] WebViewBaseBrowser OnHandleExecuteJsFunction：" + e.Message);
            }
        }

        private void OnHandleScriptObject(object sender, ScriptObjectOperateArgs scriptObjectOperateArgs)
        {
            if (scriptObjectOperateArgs == null)
            {
                return;
            }
            try
            {
                // A create request adds an RpcJsExternalObject whose function calls go to the host
                // through OnJsFunctionCall; otherwise the named object is removed. OperateSuccess
                // is not assigned if an exception is thrown.
                scriptObjectOperateArgs.OperateSuccess = scriptObjectOperateArgs.IsCreateObject
                    ? AddExternalObject(new RpcJsExternalObject(_browserHost)
                    {
                        ObjectName = scriptObjectOperateArgs.ObjectName,
                        OnFunctionCallEvent = OnJsFunctionCall
                    })
                    : RemoveExternalObject(scriptObjectOperateArgs.ObjectName);
            }
            catch (Exception e)
            {
                Logging.Exception(e.ToString(), TraceMark.GaldalioWeb);
            }
        }

        private void OnHandleReloadUrl(object sender, EventArgs e)
        {
            // Reload is ignored until the view exists.
            if (_wkeWebView == IntPtr.Zero)
            {
                return;
            }
            MBApi.wkeReload(_wkeWebView);
        }

        private void OnHandleFireResizeEventToMb(object sender, FireResizeToMbArgs args)
        {
            if (_wkeWebView == IntPtr.Zero)
            {
                return;
            }
            Logging.Warning($"wkeResize width={args.Width} height={args.Height}", TraceMark.GaldalioWeb);
            MBApi.wkeResize(_wkeWebView, args.Width, args.Height);
        }

        private bool AddExternalObject(JsExternalObject jsExternalObject)
        {
            bool bAddExternalObjectSuccess = false;
            // Invoke runs the body synchronously on the Dispatcher thread, so the flag is set
            // before the method returns; with no Dispatcher nothing is added and false is
            // returned. Adding only records the object; SetGlobalObject is applied when the view
            // next reports a new script context.
            Dispatcher?.Invoke(() =>
            {
                if (_jsExternalObjects.ContainsKey(jsExternalObject.ObjectName))
                {
                    _jsExternalObjects[jsExternalObject.ObjectName] = jsExternalObject;
                    bAddExternalObjectSuccess = true;
                    return;
                }
                _jsExternalObjects.Add(jsExternalObject.ObjectName, jsExternalObject);
                bAddExternalObjectSuccess = true;
            });
            return bAddExternalObjectSuccess;
        }

        private bool RemoveExternalObject(string objectName)
        {
            bool bRemoteExternalObjectSuccess = false;
            // Runs synchronously on the Dispatcher thread like AddExternalObject; an unknown name,
            // or no Dispatcher, returns false.
            Dispatcher?.Invoke(() =>
            {
                if (!_jsExternalObjects.ContainsKey(objectName))
                {
                    bRemoteExternalObjectSuccess = false;
                    return;
                }
                // The object is detached from the view before it leaves the dictionary.
                _jsExternalObjects[objectName].UnsetGlobalObject(_wkeWebView);
                bRemoteExternalObjectSuccess = _jsExternalObjects.Remove(objectName);
            });
            return bRemoteExternalObjectSuccess;
        }

        private bool OnJsFunctionCall(JavascriptRpcCall javascriptRpcCall)
        {
            return _browserHost.OnJsFunctionCall(javascriptRpcCall);
        }

        protected virtual void InitBrowserEventCallback()
        {
            _wkeCreateViewCallback = OnWkeCreateViewHandler;
            _wkeNavigationCallback = OnWkeNavigationHandler;
            _wkeWindowDestroyCallback = OnWkeWindowDestroyHandler;
            _wkeTitleChangedCallback = OnWkeTitleChangedHandler;
            _wkeDocumentReadyCallback = OnWkeDocumentReadyHandler;
            _wkeLoadUrlBeginCallback = OnWkeLoadUrlBeginHandler;
            _wkeLoadUrlEndCallback = OnWkeLoadUrlEndCallback;
            _wkeLoadingFinishCallback = OnWkeLoadingFinishHandler;
            _wkeNetResponseCallback = OnWkeNetResponseHandler;
            // Console messages map to log levels: RevokedError logs as an exception and any
            // unlisted level as debug.
            _wkeConsoleCallback = (webView, param, level, message, sourceName, sourceLine, stackTrace) =>
            {
                // The message handle is turned into a UTF-16 string through wkeGetStringW before
                // logging.
                string strWkeString = Marshal.PtrToStringUni(MBApi.wkeGetStringW(message));
                switch (level)
                {
                    case wkeConsoleLevel.Info:
                        Logging.Info(strWkeString, TraceMark.GaldalioWeb);
                        break;
                    case wkeConsoleLevel.Warning:
                        Logging.Warning(strWkeString, TraceMark.GaldalioWeb);
                        break;
                    case wkeConsoleLevel.Error:
                        Logging.Error(strWkeString, TraceMark.GaldalioWeb);
                        break;
                    case wkeConsoleLevel.RevokedError:
                        Logging.Exception(strWkeString, TraceMark.GaldalioWeb);
                        break;
                    default:
                        Logging.Debug(strWkeString, TraceMark.GaldalioWeb);
                        break;
                }
            };
            _wkeDidCreateScriptContextCallback = OnWkeDidCreateScriptContextCallbackHandler;
            // Registration uses the delegates stored above, each with IntPtr.Zero as its user
            // parameter.
            MBApi.wkeOnCreateView(_wkeWebView, _wkeCreateViewCallback, IntPtr.Zero);
            MBApi.wkeOnNavigation(_wkeWebView, _wkeNavigationCallback, IntPtr.Zero);
            MBApi.wkeOnWindowDestroy(_wkeWebView, _wkeWindowDestroyCallback, IntPtr.Zero);
            MBApi.wkeOnTitleChanged(_wkeWebView, _wkeTitleChangedCallback, IntPtr.Zero);
            MBApi.wkeOnDocumentReady2(_wkeWebView, _wkeDocumentReadyCallback, IntPtr.Zero);
            MBApi.wkeOnLoadUrlBegin(_wkeWebView, _wkeLoadUrlBeginCallback, IntPtr.Zero);
            MBApi.wkeOnLoadUrlEnd(_wkeWebView, _wkeLoadUrlEndCallback, IntPtr.Zero);
            MBApi.wkeOnLoadingFinish(_wkeWebView, _wkeLoadingFinishCallback, IntPtr.Zero);
            MBApi.wkeNetOnResponse(_wkeWebView, _wkeNetResponseCallback, IntPtr.Zero);
            MBApi.wkeOnConsole(_wkeWebView, _wkeConsoleCallback, IntPtr.Zero);
            MBApi.wkeOnDidCreateScriptContext(_wkeWebView, _wkeDidCreateScriptContextCallback, IntPtr.Zero);
        }

        /// <summary>
        /// 退出webview宿主进程
        /// </summary>
        protected void Exit()
        {
            // Destroy is virtual, so a subclass override runs too; Environment.Exit(0) then ends
            // the process with code 0, even after a failure.
            Destroy();
            Environment.Exit(0);
        }

        private bool IsValidUrl(string url)
        {
            bool isValid = false;
            // Accepts only well-formed absolute URIs; a string without a scheme, such as a
            // relative path, is rejected.
            if (!string.IsNullOrEmpty(url) && Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                isValid = true;
            }
            return isValid;
        }

        private bool OnWkeWindowDestroyHandler(IntPtr webWindow, IntPtr args)
        {
            Logging.Info("Enter", TraceMark.GaldalioWeb);
            try
            {
                Exit();
            }
            catch (Exception ex)
            {
                Logging.Exception("_wkeWindowDestroyCallback exception: " + ex.Message, TraceMark.GaldalioWeb);
                System.Diagnostics.Trace.WriteLine("[Tmw] WebViewBaseBrowser _wkeWindowDestroyCallback exception：" + ex.Message);
            }
            // Reached only if Exit throws, since Exit otherwise ends the process.
            return true;
        }

        private void OnWkeTitleChangedHandler(IntPtr webView, IntPtr param, IntPtr title)
        {
            Logging.Info("Enter", TraceMark.GaldalioWeb);
            // The raw title handle is wrapped unchanged in TitleChangeEventArgs.
            _browserHost.OnTitleChange(new TitleChangeEventArgs(title));
            Logging.Info("Leave", TraceMark.GaldalioWeb);
        }

        private void OnWkeDocumentReadyHandler(IntPtr webView, IntPtr param, IntPtr frame)
        {
            Logging.Info("Enter", TraceMark.GaldalioWeb);
            // Reports the view's current URL rather than one read from the frame.
            _browserHost.OnDocumentReady(new DocumentReadyEventArgs(GetUrl(), frame));
            Logging.Info("Leave", TraceMark.GaldalioWeb);
        }

        private byte OnWkeLoadUrlBeginHandler(IntPtr webView, IntPtr param, IntPtr url, IntPtr job)
        {
            LoadUrlBeginEventArgs eventArgs = new LoadUrlBeginEventArgs(webView, url, job);
            _browserHost.OnLoadUrlBeginEvent(eventArgs);
            // The host's Cancel choice goes back to the native caller as 1 for true and 0 for
            // false.
            return (byte)(eventArgs.Cancel ? 1 : 0);
        }

        private void OnWkeLoadUrlEndCallback(IntPtr webView, IntPtr param, IntPtr url, IntPtr job, IntPtr buf, int len)
        {
            // The buffer pointer and length are passed on as received; nothing is returned to the
            // native side.
            LoadUrlEndEventArgs eventArgs = new LoadUrlEndEventArgs(url, job, buf, len);
            _browserHost.OnLoadUrlEndEvent(eventArgs);
        }

        private void OnWkeLoadingFinishHandler(IntPtr webView, IntPtr param, IntPtr url, wkeLoadingResult result, IntPtr failedReason)
        {
            _browserHost.OnLoadingFinishEvent(new LoadingFinishEventArgs(url, result, failedReason));
        }

        private byte OnWkeNetResponseHandler(IntPtr webView, IntPtr param, IntPtr url, IntPtr job)
        {
            NetResponseEventArgs eventArgs = new NetResponseEventArgs(url, job);
            _browserHost.OnHandleNetResponseEvent(eventArgs);
            // Same 1/0 mapping of Cancel as the load-begin handler.
            return (byte)(eventArgs.Cancel ? 1 : 0);
        }

        private void OnWkeDidCreateScriptContextCallbackHandler(IntPtr webView, IntPtr param, IntPtr frame,
            IntPtr context, int extensionGroup, int worldId)
        {
            // Each new script context, such as the one made after a navigation, gets every
            // registered external object attached again, so the objects stay available across page
            // loads.
            foreach (KeyValuePair<string, JsExternalObject> kv in _jsExternalObjects)
            {
                kv.Value.SetGlobalObject(webView);
            }
        }
    }
}
