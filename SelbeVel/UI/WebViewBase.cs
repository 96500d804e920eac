/*
 * A WPF Decorator that drives a browser through a WebViewBaseProxy and exposes it as dependency
 * properties, routed events and script-object methods. Create runs once per initialized state: it
 * points the scripting invoker back at this control, calls the proxy's Init with the current Url,
 * size, UserAgent, InspectorPath and owning window, and then subscribes to the proxy's events.
 * Destroy clears that state and unsubscribes, so Create can run again. Proxy callbacks become
 * bubbling routed events or Title updates, and script calls are routed through the shared
 * ScriptingObjectInvoker. Size changes reach the proxy while bindSzie is true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using EvneVik.WebView;
using SelbeVel.JS;
using SelbeVel.Args;
using SelbeVel.Enum;
using System.Diagnostics;

namespace SelbeVel.UI
{
    public abstract class WebViewBase : Decorator, IJavascriptObjectHost
    {
        /// <summary>
        /// UserAgent and InspectorPath are read here only when InitBrowserProxy runs, so later
        /// changes do not reach an already created browser; Url is also written by Navigate and
        /// Destroy, and Title by proxy title changes.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(WebViewBase), new PropertyMetadata(null));
        public static readonly DependencyProperty UrlProperty =
            DependencyProperty.Register("Url", typeof(string), typeof(WebViewBase), new PropertyMetadata(null));
        public static readonly DependencyProperty UserAgentProperty =
            DependencyProperty.Register("UserAgent", typeof(string), typeof(WebViewBase), new PropertyMetadata(null));
        public static readonly DependencyProperty InspectorPathProperty =
            DependencyProperty.Register("InspectorPath", typeof(string), typeof(WebViewBase), new PropertyMetadata(null));

        /// <summary>
        /// Name under which ObjectForScripting registers and looks up its object in the invoker.
        /// </summary>
        private static String DEFAULT_SCRIPTING_OBJECT_NAME = "external";

        public string Title
        {
            set
            {
                SetValue(TitleProperty, value);
            }
            get
            {
                return (string)GetValue(TitleProperty);
            }
        }
        public string Url
        {
            set
            {
                SetValue(UrlProperty, value);
            }
            get
            {
                return (string)GetValue(UrlProperty);
            }
        }

        public string UserAgent
        {
            set
            {
                SetValue(UserAgentProperty, value);
            }
            get
            {
                return (string)GetValue(UserAgentProperty);
            }
        }

        public string InspectorPath
        {
            set
            {
                SetValue(InspectorPathProperty, value);
            }
            get
            {
                return (string)GetValue(InspectorPathProperty);
            }
        }

        public static RoutedEvent NavigateToUrlEvent = EventManager.RegisterRoutedEvent("NavigateToUrl",
                                                                        RoutingStrategy.Bubble,
                                                                        typeof(EventHandler<NavigateToUrlEventArgs>),
                                                                        typeof(WebViewBase));
        /// <summary>
        /// Handlers may set CancelNavigate on the args; OnHandleNavigateToUrl copies that flag back
        /// into the proxy's navigate args after raising.
        /// </summary>
        public event RoutedEventHandler NavigateToUrl
        {
            add
            {
                AddHandler(NavigateToUrlEvent, value);
            }

            remove
            {
                RemoveHandler(NavigateToUrlEvent, value);
            }
        }

        public static RoutedEvent WebViewErrorEvent = EventManager.RegisterRoutedEvent("WebViewError",
                                                                        RoutingStrategy.Bubble,
                                                                        typeof(EventHandler<WebViewErrorEventArgs>),
                                                                        typeof(WebViewBase));
        public event RoutedEventHandler WebViewError
        {
            add
            {
                AddHandler(WebViewErrorEvent, value);
            }

            remove
            {
                RemoveHandler(WebViewErrorEvent, value);
            }
        }

        public static RoutedEvent DocumentReadyEvent = EventManager.RegisterRoutedEvent("DocumentReady",
                                                                        RoutingStrategy.Bubble,
                                                                        typeof(EventHandler<DocumentReadyEventArgs>),
                                                                        typeof(WebViewBase));

        public event RoutedEventHandler DocumentReady
        {
            add
            {
                AddHandler(DocumentReadyEvent, value);
            }

            remove
            {
                RemoveHandler(DocumentReadyEvent, value);
            }
        }

        public static RoutedEvent WindowCreateEvent = EventManager.RegisterRoutedEvent("WindowCreate",
                                                                        RoutingStrategy.Bubble,
                                                                        typeof(EventHandler<WindowCreateEventArgs>),
                                                                        typeof(WebViewBase));

        public event RoutedEventHandler WindowCreate
        {
            add
            {
                AddHandler(WindowCreateEvent, value);
            }

            remove
            {
                RemoveHandler(WindowCreateEvent, value);
            }
        }

        /// <summary>
        /// Not assigned in this class, yet Create, Destroy, Navigate, FireResize and the script
        /// methods all dereference it, so it must be set before any of them run.
        /// </summary>
        protected WebViewBaseProxy _browserProxy;
        /// <summary>
        /// Holds the named script objects and answers page RPC calls and property lookups; Destroy
        /// does not reset it.
        /// </summary>
        private ScriptingObjectInvoker _scriptingObjectInvoker;
        /// <summary>
        /// True only after a successful InitBrowserProxy; Destroy clears it.
        /// </summary>
        private bool inited;

        //是否绑定尺寸变化
        protected bool bindSzie = true;

        /// <summary>
        /// Loaded and Unloaded only log here, so loading the control does not create the browser;
        /// Create has to be called.
        /// </summary>
        public WebViewBase()
        {
            _scriptingObjectInvoker = new ScriptingObjectInvoker();
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
            this.SizeChanged += OnSizeChanged;
        }

        /// <summary>
        /// Returns true only when this call initialized the proxy: a second call while initialized
        /// does nothing and returns false, as do a failed Init and any exception, which is logged
        /// and not rethrown.
        /// </summary>
        public virtual bool Create()
        {
            Logging.Info("Enter");

            Trace.WriteLine("[Dbg] WebViewBase Create");
            
            bool bRet = false; 
            try
            {
                if (!inited)
                {
                    // Set before InitBrowserProxy so the invoker already refers to this control
                    // when proxy events start arriving.
                    _scriptingObjectInvoker.JavascriptObjectHost = this;
                    bRet = InitBrowserProxy();
                    if (bRet)
                    {
                        inited = true;
                    }
                }    

            }
            catch (Exception e)
            {
                Logging.Exception("Create exception : " + e.Message);

                Trace.WriteLine("[Dbg] WebViewBase Create：" + e.Message);
            }

            Logging.Info("Leave");

            return bRet;
        }

        /// <summary>
        /// Clears inited first so a later Create can initialize again, and blanks Url, so that
        /// Create passes an empty Url to Init unless Url is set again. Exceptions from the proxy
        /// are not caught here, and the result is true whenever it returns.
        /// </summary>
        public virtual bool Destroy()
        {
            Logging.Info("Enter");

            Trace.WriteLine("[Dbg] WebViewBase Destroy");

            inited = false;

            Url = "";

            // The browser is destroyed before Uninit runs and the event handlers are detached.
            _browserProxy.DestroyBrowser();
            UninitBrowserProxy();

            Logging.Info("Leave");

            return true;
        }

        /// <summary>
        /// Sizes are truncated to int, so an ActualWidth of 300.7 reaches Init as 300, and before
        /// layout both are 0. Window.GetWindow yields null when the control is not inside a Window,
        /// and that null is passed on. Exceptions are logged and give false.
        /// </summary>
        private bool InitBrowserProxy()
        {
            Logging.Info("Enter");

            Trace.WriteLine("[Dbg] WebViewBase InitBrowserProxy");

            bool bRet = false;
            try
            {
                // Create the WebView
                System.Windows.Window wnd = Window.GetWindow(this);
                bRet = _browserProxy.Init(Url, (int)ActualWidth, (int)ActualHeight, UserAgent, InspectorPath, wnd);

                // These eight subscriptions must stay matched one for one with the removals in
                // UninitBrowserProxy.
                _browserProxy.OnAfterCreated += OnHandleAfterCreated;
                _browserProxy.OnCreateFailed += OnHandleCreateFailed;
                _browserProxy.OnRpcCall += OnHandleRpcCall;
                _browserProxy.OnNavigateToUrl += OnHandleNavigateToUrl;
                _browserProxy.OnDocumentReady += OnHandleDocumentReady;
                _browserProxy.OnTitleChanged += OnHandleTitleChanged;
                _browserProxy.OnScriptGetProperty += OnScriptGetProperty;
                _browserProxy.OnError += OnHandleProxyError;

            }
            catch (Exception e)
            {
                Logging.Exception("InitBrowserProxy exception : " + e.Message);

                Trace.WriteLine("[Dbg] WebViewBase InitBrowserProxy：" + e.Message);
            }

            Logging.Info("Leave");

            return bRet;
        }

        /// <summary>
        /// Removes the same eight handlers that InitBrowserProxy added, after telling the proxy to
        /// uninitialize.
        /// </summary>
        private void UninitBrowserProxy()
        {
            _browserProxy.Uninit();

            _browserProxy.OnAfterCreated -= OnHandleAfterCreated;
            _browserProxy.OnCreateFailed -= OnHandleCreateFailed;
            _browserProxy.OnRpcCall -= OnHandleRpcCall;
            _browserProxy.OnNavigateToUrl -= OnHandleNavigateToUrl;
            _browserProxy.OnDocumentReady -= OnHandleDocumentReady;
            _browserProxy.OnTitleChanged -= OnHandleTitleChanged;
            _browserProxy.OnScriptGetProperty -= OnScriptGetProperty;
            _browserProxy.OnError -= OnHandleProxyError;
        }

        /// <summary>
        /// Runs once the proxy reports its native window. It first sends each still-unconnected
        /// script object to the proxy, so objects registered earlier are announced, then wraps the
        /// int handle in an IntPtr (for example 0x000A0B2C keeps that value) and raises
        /// WindowCreate with it. Any exception is reported as a GuiFailure WebViewError carrying
        /// the exception.
        /// </summary>
        protected virtual void OnHandleAfterCreated(Object sender, int windowHandleVal)
        {
            try
            {
                foreach (ScriptingObjectInvoker.StatedScriptingObject state in _scriptingObjectInvoker.GetUnConnectedObjects())
                {
                    _browserProxy.NotifyCreateScriptObject(state);
                }

                IntPtr windowHandle = new IntPtr(windowHandleVal);

                var args = new WindowCreateEventArgs(WindowCreateEvent, this)
                {
                    WebViewWindowHandle = windowHandle
                };

                RaiseEvent(args);
            }
            catch (Exception e)
            {
                OnHandleError(WebViewErrorType.GuiFailure, "连接窗口失败", e);
            }
        }

        /// <summary>
        /// Reported as CreateWindowFailure with an empty message and no exception.
        /// </summary>
        private void OnHandleCreateFailed(Object sender, EventArgs e)
        {
            OnHandleError(WebViewErrorType.CreateWindowFailure);
        }

        /// <summary>
        /// Page-side calls go straight to the invoker; exceptions are not caught here.
        /// </summary>
        private void OnHandleRpcCall(Object sender, EvneVik.WebView.Js.RpcCall rpcCall)
        {
            _scriptingObjectInvoker.Invoke(rpcCall);
        }

        /// <summary>
        /// Copies the URL and the current cancel flag into routed args, raises them, and writes the
        /// possibly changed flag back. If raising throws, the exception is logged and swallowed and
        /// the flag is left as the proxy set it.
        /// </summary>
        private void OnHandleNavigateToUrl(Object sender, EvneVik.WebView.Args.NavigateEventArgs args)
        {
            try
            {
                var eventArgs = new NavigateToUrlEventArgs(NavigateToUrlEvent, this)
                {
                    Url = args.Url,
                    CancelNavigate = args.CancelNavigate
                };

                RaiseEvent(eventArgs);

                args.CancelNavigate = eventArgs.CancelNavigate;
            }
            catch (Exception e)
            {
                Trace.WriteLine("[Dbg] OnHandleNavigateToUrl exception : " + e.Message);

                Logging.Exception("Exception: " + e.Message);
            }
        }

        private void OnHandleDocumentReady(Object sender, String url)
        {
            var eventArgs = new DocumentReadyEventArgs(DocumentReadyEvent, this)
            {
                Url = url
            };

            RaiseEvent(eventArgs);
        }

        private void OnHandleTitleChanged(Object sender, String newTitle)
        {
            // A null title becomes an empty string, so Title is never set to null from here.
            Title = newTitle ?? "";
        }

        /// <summary>
        /// Answers the proxy's property query by filling PropertyInfo from the invoker's lookup by
        /// object and property name.
        /// </summary>
        private void OnScriptGetProperty(object sender, EvneVik.WebView.Args.GetJsObjectPropertyArgs args)
        {
            args.PropertyInfo = _scriptingObjectInvoker.GetPropertyInfo(args.ObjectName, args.PropertyName);
        }

        /// <summary>
        /// LaunchProcessFailure and ProcessCrashed each get a fixed message; any other type leaves
        /// the message empty.
        /// </summary>
        private void OnHandleProxyError(object sender, WebViewErrorType erroeType)
        {
            String message = "";
            switch (erroeType)
            {
                case WebViewErrorType.LaunchProcessFailure:
                    message = "创建进程失败！";
                    break;
                case WebViewErrorType.ProcessCrashed:
                    message = "管道关闭！";
                    break;
            }
            OnHandleError(WebViewErrorType.ProcessCrashed, message);
        }

        /// <summary>
        /// Url is updated before the proxy call, so the property shows the requested address even
        /// if the proxy throws; bForceLoad is passed through unchanged.
        /// </summary>
        public void Navigate(string url, bool bForceLoad = false)
        {
            Url = url;

            _browserProxy.Navigate(url, bForceLoad);
        }

        public void Reload()
        {
            _browserProxy.Reload();
        }

        /// <summary>
        /// Setting registers the value as a script object under the default name and announces it
        /// to the proxy; getting reads it back from the invoker.
        /// </summary>
        public object ObjectForScripting
        {
            set
            {
                CreateScriptObject(DEFAULT_SCRIPTING_OBJECT_NAME, value);
            }
            get
            {
                return _scriptingObjectInvoker.GetScriptObject(DEFAULT_SCRIPTING_OBJECT_NAME);
            }
        }

        /// <summary>
        /// The invoker records the object first, and the returned value is the proxy's answer to
        /// the announcement.
        /// </summary>
        public bool CreateScriptObject(String objectName, Object scriptObject)
        {
            ScriptingObjectInvoker.StatedScriptingObject state =
                                _scriptingObjectInvoker.CreateScriptObject(objectName, scriptObject);
            return _browserProxy.NotifyCreateScriptObject(state);
        }

        /// <summary>
        /// The proxy is told only when the invoker actually removed the name, so an unknown name
        /// gives false without a proxy call.
        /// </summary>
        public bool DeleteScriptObject(String objectName)
        {
            bool bRet = false;
            if (_scriptingObjectInvoker.DeleteScriptObject(objectName))
            {
                bRet = _browserProxy.DeleteScriptObject(objectName);
            }
            return bRet;
        }

        /// <summary>
        /// Passed straight through to the proxy, with its result returned unchanged.
        /// </summary>
        public Object InvokeScript(String functionName, Object[] args)
        {
            return _browserProxy.InvokeScript(functionName, args);
        }

        public Object CallFunction(EvneVik.WebView.Js.JsFunction jsFunction, Object[] parameters)
        {
            return _browserProxy.CallFunction(jsFunction, parameters);
        }

        /// <summary>
        /// Every exception raised while building or raising the event, including one thrown by a
        /// handler, is swallowed, so reporting an error never throws back into the proxy callback
        /// that called it.
        /// </summary>
        protected void OnHandleError(WebViewErrorType errorType,
                                         string errorMessage = "",
                                         Exception exception = null)
        {
            try
            {
                var eventArgs = new WebViewErrorEventArgs(WebViewErrorEvent, this)
                {
                    ErrorType = errorType,
                    ErrorMessage = errorMessage,
                    Exception = exception
                };

                RaiseEvent(eventArgs);
            }
            catch { }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("[Dbg] WebViewBase Loaded");

            Logging.Info("Enter");
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {       
            Logging.Info("Enter");

            Trace.WriteLine("[Dbg] WebViewBase OnUnloaded");
        }

        /// <summary>
        /// The new size is truncated to int before forwarding; exceptions, including one thrown
        /// while the proxy is not yet usable, are logged and not rethrown, so layout carries on.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                if (bindSzie)
                {
                    FireResize((int)e.NewSize.Width, (int)e.NewSize.Height);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[Dbg] OnSizeChanged exception : " + ex.Message);

                Logging.Exception("Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Public and not gated by bindSzie, so callers can push a size explicitly.
        /// </summary>
        public void FireResize(int width, int height)
        {
            _browserProxy.FireResizeEvent(new EvneVik.WebView.Args.FireResizeToMbArgs()
            {
                Width = width,
                Height = height
            });
        }
    }
}
