/*
 * Drives an offscreen web view and relays its input and painting through a WebViewOsrHost. The
 * constructor creates that host, and InitBrowserHost subscribes to its mouse, wheel and key
 * events. Each of those handlers forwards to the matching MBApi fire call on _wkeWebView and does
 * nothing while the view handle is zero. CreateBrowser builds the view, and
 * InitBrowserEventCallback registers a paint callback. Each paint then copies the frame, cuts out
 * the dirty rectangle and hands it to the host. After mouse message 512 the cursor type is read
 * back, and the host is told only when it changed.
 */
using EvneVik.WebView.Args;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DalnoVio.Core;

namespace DalnoVio.UI
{
    public class WebViewOsrBrowser : WebViewBaseBrowser
    {
        /// <summary>
        /// The same object as the base _browserHost, held with its WebViewOsrHost type so its
        /// members are reachable without casting.
        /// </summary>
        protected WebViewOsrHost _browserOsrHost;

        /// <summary>
        /// The last cursor reported to the host. It starts at Pointer, so the host hears nothing
        /// until the cursor first differs from that.
        /// </summary>
        private wkeCursorInfo _cursorCache;

        private bool _bIsDebugOutputFile;

        /// <summary>
        /// Held in a field so the delegate stays alive while native code keeps the callback
        /// registered in InitBrowserEventCallback.
        /// </summary>
        private wkePaintBitUpdatedCallback _wkePaintBitUpdatedCallback;
        
        public WebViewOsrBrowser()
        {
            _browserHost = new WebViewOsrHost();
            _browserOsrHost = _browserHost as WebViewOsrHost;
            _cursorCache = wkeCursorInfo.Pointer;
        }

        protected override bool InitBrowserHost()
        {
            bool bRet = base.InitBrowserHost();

            // Subscribes after base initialisation, and returns the base result unchanged even
            // when it is false.
            _browserOsrHost.OnFireMouseWheelEventToMb += OnHandleFireMouseWheelEventToMb;
            _browserOsrHost.OnFireMouseEventToMb += OnHandleFireMouseEventToMb;
            _browserOsrHost.OnFireKeyUpEventToMb += OnHandleFireKeyUpEventToMb;
            _browserOsrHost.OnFireKeyDownEventToMb += OnHandleFireKeyDownEventToMb;
            _browserOsrHost.OnFireKeyPressEventToMb += OnHandleFireKeyPressEventToMb;

            return bRet;
        }

        protected override void UninitBrowserHost()
        {
            base.UninitBrowserHost();

            // Removes the same five handlers added in InitBrowserHost, after the base teardown has
            // run.
            _browserOsrHost.OnFireMouseWheelEventToMb -= OnHandleFireMouseWheelEventToMb;
            _browserOsrHost.OnFireMouseEventToMb -= OnHandleFireMouseEventToMb;
            _browserOsrHost.OnFireKeyUpEventToMb -= OnHandleFireKeyUpEventToMb;
            _browserOsrHost.OnFireKeyDownEventToMb -= OnHandleFireKeyDownEventToMb;
            _browserOsrHost.OnFireKeyPressEventToMb -= OnHandleFireKeyPressEventToMb;
        }

        private void OnHandleFireMouseWheelEventToMb(object sender, FireMouseWheelEventToMbArgs args)
        {
            if (_wkeWebView == IntPtr.Zero) return;
            MBApi.wkeFireMouseWheelEvent(this._wkeWebView, args.X, args.Y, args.Delta, args.Flags);
        }

        private void OnHandleFireMouseEventToMb(object sender, FireMouseEventToMbArgs args)
        {
            if (_wkeWebView == IntPtr.Zero) return;
            MBApi.wkeFireMouseEvent(this._wkeWebView, args.Message, args.X, args.Y, args.Flags);
            // For message 512 only, the cursor type is read after the event is delivered and
            // compared with the cache. Repeated events over the same cursor therefore send no
            // change.
            if (args.Message == 512u)
            {
                wkeCursorInfo newCursor = CursorInfoType;

                if (_cursorCache != newCursor)
                {
                    _cursorCache = newCursor;
                    _browserOsrHost.OnChangeCursor(newCursor);
                }
            }
        }

        private void OnHandleFireKeyUpEventToMb(object sender, FireKeyEventToMbArgs args)
        {
            if (_wkeWebView == IntPtr.Zero) return;
            MBApi.wkeFireKeyUpEvent(this._wkeWebView, args.VirtualKey, args.Flags, args.SystemKey);
        }

        private void OnHandleFireKeyDownEventToMb(object sender, FireKeyEventToMbArgs args)
        {
            if (_wkeWebView == IntPtr.Zero) return;
            MBApi.wkeFireKeyDownEvent(this._wkeWebView, args.VirtualKey, args.Flags, args.SystemKey);

        }

        private void OnHandleFireKeyPressEventToMb(object sender, FireKeyPressEventToMbArgs args)
        {
            if (_wkeWebView == IntPtr.Zero) return;
            // Fires one key-press per element of Code, in order. For example, a Code of length 2
            // makes two calls with the same Flags and SystemKey, and an empty Code makes none.
            for (int i = 0; i < args.Code.Length; i++)
            {
                MBApi.wkeFireKeyPressEvent(this._wkeWebView, args.Code[i], args.Flags, args.SystemKey);

            }

        }

        private wkeCursorInfo CursorInfoType
        {
            get
            {
                return MBApi.wkeGetCursorInfoType(this._wkeWebView);
            }
            set
            {
                MBApi.wkeSetCursorInfoType(this._wkeWebView, value);
            }
        }

        protected override void InitBrowserEventCallback()
        {
            base.InitBrowserEventCallback();

            _wkePaintBitUpdatedCallback = new wkePaintBitUpdatedCallback(OnPaintBitUpdated);
            // Registered with a zero user parameter, which OnPaintBitUpdated does not read.
            MBApi.wkeOnPaintBitUpdated(_wkeWebView, _wkePaintBitUpdatedCallback, IntPtr.Zero);
        }

        protected override bool CreateBrowser(IntPtr hWndParent, int width, int height, wkeWindowType window_type)
        {
            bool bRet = false;

            try
            {
                IntPtr webView = MBApi.wkeCreateWebView();
                if (webView == IntPtr.Zero)
                {
                    Logging.Error("Create WebView Failed!");
                    // Returns false and leaves _wkeWebView unchanged.
                    return bRet;
                }

                // The view is configured fully before it is stored in _wkeWebView, so input
                // handlers guarded on a zero handle skip it until setup is done.
                MBApi.wkeSetHandle(webView, hWndParent);
                MBApi.wkeSetTransparent(webView, true);

                MBApi.wkeSetDragEnable(webView, false);
                MBApi.wkeSetDragDropEnable(webView, false);                

                Logging.Warning(string.Format("wkeResize width={0} height={1}", width, height));
                MBApi.wkeResize(webView, width, height);

                _debugConfigSetter.SetWebView(webView);

                _wkeWebView = webView;

                bRet = true;
            }
            catch (Exception err)
            {
                Trace.WriteLine("[Nox] CreateWebView exception : " + err.Message);
                Logging.Exception("CreateWebView exception : " + err.Message);
            }

            return bRet;
        }


        private void OnPaintBitUpdated(IntPtr webView, IntPtr param, IntPtr buf, IntPtr rectPtr, int width, int height)
        {
            try
            {
                // Logged on every paint callback.
                Logging.Info("Kernel paint update");

                // A zero buffer gives nothing to copy, and the host gets no update.
                if (buf == IntPtr.Zero)
                {
                    return;
                }

                wkeRect rect = (wkeRect)Marshal.PtrToStructure(rectPtr, typeof(wkeRect));

                int rgbaSize = 4;
                // Four bytes per pixel, and the whole frame is copied, not just the dirty area; an
                // 800x600 frame copies 1,920,000 bytes.
                int size = width * height * rgbaSize;
                byte[] rgba = new byte[size];
                Marshal.Copy(buf, rgba, 0, size);

                byte[] dirtyData = null;
                // When the dirty rectangle spans the full frame, the copied buffer is reused as
                // is. Otherwise the dirty pixels are gathered row by row into a packed buffer of
                // rect.w*rect.h*4 bytes.
                if (rect.w == width && rect.h == height)
                {
                    dirtyData = rgba;
                }
                else
                {
                    dirtyData = new byte[rect.w * rect.h * rgbaSize];
                    // The frame index of the rectangle's top-left pixel. For example, width 100
                    // with the rectangle at x=10, y=5 gives 5*100+10 = 510.
                    int dirtyStartPixel = rect.y * width + rect.x;
                    int dirtyOffset = 0;

                    for (int i = 0; i < rect.h; i++)
                    {
                        for (int j = 0; j < rect.w; j++)
                        {
                            // Each row i starts width pixels further on; with the numbers above,
                            // i=1 and j=2 read from byte (510+100+2)*4 = 2448.
                            int frameOffset = (dirtyStartPixel + width * i + j) * rgbaSize;
                            for (int k = 0; k < rgbaSize; k++)
                            {
                                dirtyData[dirtyOffset++] = rgba[frameOffset + k];
                            }
                        }
                    }
                }

                if (dirtyData != null)
                {
                    // The host receives the packed dirty bytes together with the full frame size
                    // and the rectangle, enough to place them within the frame.
                    _browserOsrHost.OnPaintBitUpdated(new PaintBitUpdatedArgs(dirtyData, width, height, rect.x, rect.y, rect.w, rect.h));
                }
            }
            catch (Exception err)
            {
                Trace.WriteLine("[Nox] m_wkePaintBitUpdatedCallback exception : " + err.Message);
                Logging.Exception("m_wkePaintBitUpdatedCallback exception : " + err.Message);
            }
        }
    }
}
