/*
 * Runs the browser as its own native window through a WebViewWindowHost. CreateBrowser makes and
 * shows the window, storing both the view and its window handle. The host's ShowWindow events
 * toggle visibility. The closing callback asks the host whether closing is allowed and destroys
 * the window here when it is. FireOnAfterCreatedEvent reports the window handle to the host as an
 * int.
 */
using System;
using System.Diagnostics;
using DalnoVio.Core;
using DalnoVio.Js;

namespace DalnoVio.UI
{
    public class WebViewWindowBrowser : WebViewBaseBrowser
    {
        /// <summary>
        /// The native window handle from wkeGetWindowHandle, which stays zero until CreateBrowser
        /// succeeds.
        /// </summary>
        private IntPtr _wkeWindow = IntPtr.Zero;
        /// <summary>
        /// Kept in a field so the delegate handed to native code is not garbage-collected.
        /// </summary>
        private wkeWindowClosingCallback _wkeWindowClosingCallback;

        protected WebViewWindowHost _browserWindowHost;

        public WebViewWindowBrowser()
        {
            _browserHost = new WebViewWindowHost();
            _browserWindowHost = _browserHost as WebViewWindowHost;
        }

        protected override bool InitBrowserHost()
        {
            bool bRet = base.InitBrowserHost();

            _browserWindowHost.OnShowWindow += new EventHandler<bool>(OnHandleShowWindow);

            return bRet;
        }

        protected override void UninitBrowserHost()
        {
            base.UninitBrowserHost();

            // Removing a newly built delegate works because delegate equality compares the target
            // and the method.
            _browserWindowHost.OnShowWindow -= new EventHandler<bool>(OnHandleShowWindow);
        }

        private void OnHandleShowWindow(object sender, bool windowVisible)
        {
            Logging.Info("Enter");
            try
            {
                // Show and hide requests that arrive before the view exists are dropped.
                if (_wkeWebView != IntPtr.Zero)
                {
                    MBApi.wkeShowWindow(this._wkeWebView, windowVisible);
                }
            }
            catch (Exception err)
            {
                Logging.Exception("OnHandleShowWindow exception : " + err.Message);
                Trace.WriteLine("[Nox] WebViewWindowBrowser OnHandleShowWindow：" + err.Message);
            }
            Logging.Info("Leave");
        }

        protected override void InitBrowserEventCallback()
        {
            base.InitBrowserEventCallback();

            _wkeWindowClosingCallback = (webWindow, args) =>
            {
                WindowClosingEventArgs closingArgs = new WindowClosingEventArgs();
                _browserWindowHost.OnHandleWindowClosingEvent(closingArgs);

                if (closingArgs.WindowCloseAllowed)
                {
                    Help.DestroyWindow(_wkeWindow);
                }
                // Returns true whether or not the window was destroyed here; destruction depends
                // only on WindowCloseAllowed.
                return true;
            };

            MBApi.wkeOnWindowClosing(this._wkeWebView, _wkeWindowClosingCallback, IntPtr.Zero);
        }

        protected override bool CreateBrowser(IntPtr hWndParent, int width, int height, wkeWindowType window_type)
        {
            bool bRet = false;
            try
            {
                // window_type is passed as its integer value, and the window is placed at 0,0 with
                // the requested size.
                IntPtr webView = MBApi.wkeCreateWebWindow((int)window_type, hWndParent, 0, 0, width, height);

                if (webView == IntPtr.Zero)
                {
                    Logging.Error("Create WebWindow Failed!");
                    return false;
                }
                _debugConfigSetter.SetWebView(webView);

                _wkeWebView = webView;

                _wkeWindow = MBApi.wkeGetWindowHandle(webView);

                // 显示浏览器
                MBApi.wkeShowWindow(this._wkeWebView, true);

                bRet = true;
            }
            catch (Exception err)
            {
                Trace.WriteLine("[Nox] CreateWebViewWindow exception : " + err.Message);
                Logging.Exception("CreateWebViewWindow exception : " + err.Message);
            }

            return bRet;
        }

        protected override void FireOnAfterCreatedEvent()
        {
            // Reports the native window handle, not the view pointer, narrowed to 32 bits by
            // ToInt32.
            _browserWindowHost.OnAfterCreatedEvent(_wkeWindow.ToInt32());
        }
    }
}
