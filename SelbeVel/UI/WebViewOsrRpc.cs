/*
 * Web view whose proxy reports cursor changes and Mmf setup and teardown. This class re-raises
 * those reports as bubbling routed events on itself. It also forwards mouse, wheel, key, key-press
 * and resize input to the proxy. Create and Destroy wrap the base versions and call InitOsrControl
 * and UninitOsrControl around them.
 */
using System;
using System.Windows;
using System.Diagnostics;
using SelbeVel.Args;
using EvneVik;

namespace SelbeVel.UI
{
    public class WebViewOsrRpc : WebViewBase
    {
        /// <summary>
        /// Handlers receive WebViewRpcCursorChangedArgs carrying the cursor value from the proxy.
        /// </summary>
        public static RoutedEvent OnCursorChangedEvent = EventManager.RegisterRoutedEvent("OnCursorChanged", RoutingStrategy.Bubble,
                typeof(EventHandler<WebViewRpcCursorChangedArgs>), typeof(WebViewOsrRpc));
        /// <summary>
        /// One routed event covers both notifications. notifyType is 1 for init and 2 for uninit,
        /// and mmfGuid carries the Mmf string.
        /// </summary>
        public static RoutedEvent OnMmfNotifyEvent = EventManager.RegisterRoutedEvent("OnMmfNotify", RoutingStrategy.Bubble,
                typeof(EventHandler<WebViewRpcMmfNotifyArgs>), typeof(WebViewOsrRpc));

        /// <summary>
        /// The same object as the base _browserProxy, kept under its own type for the calls only
        /// this proxy offers.
        /// </summary>
        private WebViewOsrRpcProxy _osrBrowserProxy;

        // 光标样式改变事件
        public event RoutedEventHandler OnCursorChanged
        {
            add { AddHandler(OnCursorChangedEvent, value); }
            remove { RemoveHandler(OnCursorChangedEvent, value); }
        }

        public event RoutedEventHandler OnMmfNotify
        {
            add { AddHandler(OnMmfNotifyEvent, value); }
            remove { RemoveHandler(OnMmfNotifyEvent, value); }
        }

        // ======================公有方法======================

        // 构造
        public WebViewOsrRpc()
        {
            bindSzie = false;

            // The proxy is created and its callbacks are hooked in the constructor, so they are
            // live before Create runs.
            _browserProxy = new WebViewOsrRpcProxy();
            _osrBrowserProxy = _browserProxy as WebViewOsrRpcProxy;
            _osrBrowserProxy.OnCursorChanged += OnHandleCursorChanged;
            _osrBrowserProxy.OnInitMmf += OnHandleInitMmf;
            _osrBrowserProxy.OnUninitMMF += OnHandleUninitMMF;
        }

        // 复写，创建Browser
        public override bool Create()
        {
            Logging.Info("Enter");
            Trace.WriteLine("[Rmx] WebViewOsrRpc Create");

            bool bRet = false;
            try
            {
                // InitOsrControl runs only when the base creation succeeds. An exception in either
                // is logged and makes Create return false.
                if (base.Create())
                {
                    InitOsrControl();
                    bRet = true;
                }
            }
            catch (Exception ex)
            {
                Logging.Exception("Create exception : " + ex.Message);
                Trace.WriteLine("[Rmx] WebViewOsrRpc Create：" + ex.Message);
            }
            Logging.Info("Leave");
            return bRet;
        }


        public override bool Destroy()
        {
            Logging.Info("Enter");

            Trace.WriteLine("[Rmx] WebViewOsrRpc Destroy");


            // 关闭控件基础的东西
            base.Destroy();

            // Runs after the base teardown. Destroy returns true whatever the base result is.
            UninitOsrControl();

            Logging.Info("Leave");
            return true;
        }

        // ======================私有方法======================



        private void InitOsrControl()
        {

        }

        private void UninitOsrControl()
        {
         
        }

        // ======================处理回调======================
        private void OnHandleCursorChanged(object sender, int cursor)
        {
            var mouseArgs = new WebViewRpcCursorChangedArgs(OnCursorChangedEvent, this)
            {
                cursor = cursor
            };

            // The args are built on the calling thread, but the event is raised asynchronously on
            // the UI thread, so handlers may run after this callback returns.
            EvneVik.Helper.InvokeOnUIAsync(() =>
            {
                this.RaiseEvent(mouseArgs);
            });

        }

        private void OnHandleInitMmf(object sender, string mmf)
        {
            var notifyArgs = new WebViewRpcMmfNotifyArgs(OnMmfNotifyEvent, this)
            {
                mmfGuid = mmf,
                notifyType = 1
            };
            // Unlike the cursor event, this one is raised synchronously on whichever thread the
            // proxy calls back on.
            this.RaiseEvent(notifyArgs);
        }

        private void OnHandleUninitMMF(object sender, string mmf)
        {
            var notifyArgs = new WebViewRpcMmfNotifyArgs(OnMmfNotifyEvent, this)
            {
                mmfGuid = mmf,
                notifyType = 2
            };
            this.RaiseEvent(notifyArgs);
        }

        /// <summary>
        /// The ?. call skips the send when _osrBrowserProxy is null. The coordinates and flags go
        /// to the proxy unchanged.
        /// </summary>
        public void SendMouseEvent(uint message, int x, int y, uint flag)
        {
            _osrBrowserProxy?.FireMouseEvent(new EvneVik.WebView.Args.FireMouseEventToMbArgs()
            {
                Message = message,
                X = x,
                Y = y,
                Flags = flag
            });                
        }

        public void SendMouseWheelEvent(int x, int y, int delta, uint flag)
        {

            _osrBrowserProxy?.FireMouseWheelEvent(new EvneVik.WebView.Args.FireMouseWheelEventToMbArgs()
            {
                X = x,
                Y = y,
                Delta = delta,
                Flags = flag
            });
        }

        public void SendKeyDownEvent(int virtualKey, uint flags, bool systemKey)
        {

            // In the default unchecked context a negative key code wraps around, for example -1
            // becomes 4294967295.
            _osrBrowserProxy?.FireKeyDownEvent(new EvneVik.WebView.Args.FireKeyEventToMbArgs()
            {
                VirtualKey = (uint)virtualKey,
                Flags = flags,
                SystemKey = systemKey 
            });
        }

        public void SendKeyUpEvent(int virtualKey, uint flags, bool systemKey)
        {

            _osrBrowserProxy?.FireKeyUpEvent(new EvneVik.WebView.Args.FireKeyEventToMbArgs()
            {
                VirtualKey = (uint)virtualKey,
                Flags = flags,
                SystemKey = systemKey
            });
        }


        public void SendPressEvent(string code, uint flags, bool systemKey)
        {
            _osrBrowserProxy?.FireKeyPressEvent(new EvneVik.WebView.Args.FireKeyPressEventToMbArgs()
            {
                Code = code,
                Flags = flags,
                SystemKey = systemKey
            });
        }

        public void SendResize(int width, int height)
        {
            // Uses the base _browserProxy, which the constructor set to the same proxy object.
            _browserProxy.FireResizeEvent(new EvneVik.WebView.Args.FireResizeToMbArgs()
            {
                Width = width,
                Height = height
            });
        }
    }
}
