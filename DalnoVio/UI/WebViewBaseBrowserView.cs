using System;
using System.Runtime.InteropServices;
using DalnoVio.Core;
using DalnoVio.Util;

namespace DalnoVio.UI
{
    public abstract partial class WebViewBaseBrowser
    {
        public string GetUrl()
        {
            if (_wkeWebView == IntPtr.Zero)
            {
                return "";
            }
            return Marshal.PtrToStringUTF8(MBApi.wkeGetURL(_wkeWebView));
        }

        /// <summary>
        /// An empty user agent keeps the engine's own.
        /// </summary>
        private void SetUseragent(string userAgent)
        {
            if (string.IsNullOrEmpty(userAgent))
            {
                return;
            }
            MBApi.wkeSetUserAgentW(_wkeWebView, userAgent);
        }

        /// <summary>
        /// A page that opens a new window gets it in a popup window of its own; if that cannot be
        /// made, the page's own view takes it.
        /// </summary>
        private IntPtr OnWkeCreateViewHandler(IntPtr webView, IntPtr param, wkeNavigationType navigationType, IntPtr url, IntPtr windowFeatures)
        {
            CreateViewEventArgs args = new CreateViewEventArgs(webView, navigationType, url, windowFeatures);
            PopupWebWindow popupWebWindow = new PopupWebWindow();
            _popupWebWindows.Add(popupWebWindow);
            if (popupWebWindow.Create(IntPtr.Zero, WindowDefaultAttributes.DefaultWindowWidth,
                    WindowDefaultAttributes.DefaultWindowHeight))
            {
                args.NewWebViewHandle = popupWebWindow._wkeView;
            }
            return args.NewWebViewHandle;
        }

        /// <summary>
        /// The main process may cancel the navigation in its reply.
        /// </summary>
        private byte OnWkeNavigationHandler(IntPtr webView, IntPtr param, wkeNavigationType navigationType, IntPtr url)
        {
            NavigateEventArgs args = new NavigateEventArgs(navigationType, url);
            _browserHost.OnNavigation(args);
            return (byte)(args.Cancel ? 0 : 1);
        }
    }
}
