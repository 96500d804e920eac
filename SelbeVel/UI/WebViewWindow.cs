/*
 * Web view that embeds the browser as a native child window. When the proxy reports the created
 * window handle, the handle is wrapped in a WebViewHostWin, assigned as Child and shown. With
 * ActiveControlLifespan false, the default, Loaded calls Create and Unloaded calls Destroy. With
 * it true, the caller drives both.
 */
using EvneVik;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using SelbeVel.Args;
using SelbeVel.Enum;
using System.Windows.Interop;

namespace SelbeVel.UI
{
    public class WebViewWindow : WebViewBase
    {

        private WebViewWindowProxy _windowBrowserProxy;
        /// <summary>
        /// Defaults to false, so the control creates and destroys its browser by itself on load and
        /// unload.
        /// </summary>
        public static readonly DependencyProperty ActiveControlLifespanProperty = DependencyProperty.Register("ActiveControlLifespan", typeof(bool),
                typeof(WebViewWindow), new PropertyMetadata(false));

        public bool ActiveControlLifespan
        {
            get { return (bool)GetValue(ActiveControlLifespanProperty); }
            set { SetValue(ActiveControlLifespanProperty, value); }
        }

        // ======================公有方法======================

        // 构造
        public WebViewWindow()
        {
            _browserProxy = new WebViewWindowProxy();
            _windowBrowserProxy = _browserProxy as WebViewWindowProxy;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }


        protected override void OnHandleAfterCreated(object sender, int windowHandleVal)
        {
            try
            {
                // The handle arrives as an int and is widened to IntPtr for the host.
                var windowHandle = new IntPtr(windowHandleVal);
                Child = new WebViewHostWin(windowHandle);

                // 显示内嵌窗口
                ShowBrowserWindow(true);
                // The base handler runs only after the host window is attached and shown. If any
                // step throws, the base handler is skipped and the failure goes to OnHandleError
                // as a GUI failure.
                base.OnHandleAfterCreated(sender, windowHandleVal);
            }
            catch (Exception ex)
            {
                OnHandleError(WebViewErrorType.GuiFailure, "连接窗口失败", ex);
            }
        }


        // ======================事件处理======================


        // FrameworkElement.Loaded
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Logging.Info("Enter");
            Trace.WriteLine("[Rmx] WebViewWindow Loaded");
            // 若指定控件的生存周期跟随WebViewCtrl，则不用自行手动调用Create和Destroy了；否则，需要在这里手动创建
            if (ActiveControlLifespan == false)
            {
                // Create runs on every Loaded, so a control removed from the tree and added back
                // is created again after the Destroy from Unloaded.
                Create();
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            Logging.Info("Enter");
            Trace.WriteLine("[Rmx] WebViewWindow OnUnloaded");
            // 若指定控件的生存周期跟随WebViewCtrl，则不用自行手动调用Create和Destroy了；否则，需要在这里手动销毁
            if (ActiveControlLifespan == false)
            {
                Destroy();
            }
        }

        public void ShowBrowserWindow(bool bWindowVisible)
        {
            // Forwards to the proxy kept from the constructor.
            _windowBrowserProxy.ShowBrowserWindow(bWindowVisible);
        }

    }
}
