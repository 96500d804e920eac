/*
 * Adds a ShowWindow message to the base host's handlers and re-raises it as OnShowWindow on the
 * dispatcher thread. Window closing requests come in from the window browser through
 * OnHandleWindowClosingEvent.
 */
using System;

using EvneVik.WebView.Enums;
using EvneVik.WebView.Rpc;

namespace DalnoVio.UI
{
    public class WebViewWindowHost : WebViewBaseHost
    {
        public event EventHandler<bool> OnShowWindow;

        public WebViewWindowHost()
        {

        }

        protected override void InitMessenger()
        {
            base.InitMessenger();

            // Registered after base.InitMessenger, which has already called Connect.
            _messenger.Handler.OnHandleSimple<bool>(MessageType.ShowWindow, OnHandleShowWindow);
        }

        #region 消息处理

        void OnHandleShowWindow(bool show)
        {
            Dispatcher?.Invoke(() =>
            {
                OnShowWindow?.Invoke(this, show);
            });
        }

        public void OnHandleWindowClosingEvent(WindowClosingEventArgs args)
        {
        }

        #endregion
    }
}
