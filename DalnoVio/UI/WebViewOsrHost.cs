/*
 * Adds mouse, keyboard, cursor and frame traffic on top of the pipe host for the off-screen
 * browser. Init first runs the base pipe set-up and opens a shared-memory client only if that
 * succeeds. Input messages from the main application are registered on the same messenger and
 * raised again as events on the dispatcher thread. WebViewOsrBrowser handles those events and
 * passes the input to the view. In the other direction, cursor changes go out as pipe messages,
 * while painted pixel patches go through the memory-mapped client.
 */
using EvneVik.WebView.Args;
using EvneVik.WebView.Enums;
using EvneVik.WebView.MemoryMappedFiles;
using EvneVik.WebView.Rpc.EventHandlers;
using EvneVik.WebView.Jce;
using System;
using System.Diagnostics;
using EvneVik.WebView.Rpc;
using DalnoVio.Core;
using SimpleJceObject = EvneVik.WebView.Jce.SimpleJceObject<string>;

namespace DalnoVio.UI
{
    /// <summary>
    /// Off-screen host: it also forwards mouse and keyboard input and writes frames to shared
    /// memory.
    /// </summary>
    public class WebViewOsrHost : WebViewBaseHost
    {
        /// <summary>
        /// Raised for each FireMouseWheelEventToMb message; WebViewOsrBrowser subscribes in
        /// InitBrowserHost and drops the event while it has no view handle.
        /// </summary>
        public event EventHandler<FireMouseWheelEventToMbArgs> OnFireMouseWheelEventToMb;

        public event EventHandler<FireMouseEventToMbArgs> OnFireMouseEventToMb;

        /// <summary>
        /// Key-up and key-down share one args type and differ only by the message type they were
        /// registered under.
        /// </summary>
        public event EventHandler<FireKeyEventToMbArgs> OnFireKeyUpEventToMb;

        public event EventHandler<FireKeyEventToMbArgs> OnFireKeyDownEventToMb;

        public event EventHandler<FireKeyPressEventToMbArgs> OnFireKeyPressEventToMb;
        
        /// <summary>
        /// Created only by InitMMF, after base Init succeeds; it stays null otherwise, which is why
        /// UnintMMF checks it.
        /// </summary>
        private MemoryMappedFileClient _mmfClient;

        public WebViewOsrHost()
        {

        }

        public override bool Init(string communicatorId)
        {
            {
                try
                {
                    // Stays false when base.Init returns false, since the base catches its own
                    // exceptions and reports failure that way.
                    bool bRet = false;
                    // Shared memory is set up only after the pipe set-up succeeds.
                    if (base.Init(communicatorId))
                    {
                        InitMMF();
                        bRet = true;
                    }


                    return bRet;
                }
                catch (Exception err)
                {
                    // Catches failures from InitMMF, such as creating or starting the mapping; the
                    // pipe set up by base.Init is left as it is.
                    Logging.Exception("Init exception : " + err.Message);
                    Trace.WriteLine("[Nox] WebViewOsrHost Init：" + err.Message);

                    return false;
                }
            }
        }

        public override void Uninit()
        {
            try
            {
                base.Uninit();

                // Shared memory is stopped after the pipe shutdown; if that shutdown throws, this
                // step is skipped.
                UnintMMF();
            }
            catch (Exception err)
            {
                Logging.Exception("Uninit exception : " + err.Message);
                Trace.WriteLine("[Nox] WebViewOsrHost Uninit：" + err.Message);
            }
        }

        protected override void InitMessenger()
        {
            base.InitMessenger();

            // Each lambda forwards to a private handler that moves the call onto the dispatcher
            // thread before raising the public event.
            _messenger.Handler.OnHandle<FireMouseWheelEventToMbArgs>(MessageType.FireMouseWheelEventToMb, (args) => OnHandleFireMouseWheelEventToMb(args))
                 .OnHandle<FireMouseEventToMbArgs>(MessageType.FireMouseEventToMb, (args) => OnHandleFireMouseEventToMb(args))
                 .OnHandle<FireKeyEventToMbArgs>(MessageType.FireKeyUpEventToMb, (args) => OnHandleFireKeyUpEventToMb(args))
                 .OnHandle<FireKeyEventToMbArgs>(MessageType.FireKeyDownEventToMb, (args) => OnHandleFireKeyDownEventToMb(args))
                 .OnHandle<FireKeyPressEventToMbArgs>(MessageType.FireKeyPressEventToMb, (args) => OnHandleFireKeyPressEventToMb(args));
        }

        private void InitMMF()
        {
            // The mapping is named after the communicator id with a fixed size of 40,000,000 bytes;
            // a full 3840 by 2160 frame uses 33,177,600 bytes.
            _mmfClient = new MemoryMappedFileClient(_communicatorId + "_WVOffScreenData", 40000000L);
            _mmfClient.Start();
        }

        /// <summary>
        /// Swallows its own exceptions, so the catch in Uninit only sees failures from base.Uninit.
        /// </summary>
        private void UnintMMF()
        {
            try
            {
                if (_mmfClient != null)
                {
                    _mmfClient.Stop();
                }
            }
            catch (Exception err)
            {
                Logging.Exception("UnintMMF exception : " + err.Message);
                Trace.WriteLine("[Nox] WebViewOsrHost UnintMMF：" + err.Message);
            }
        }

        #region WPF接收处理

        private void OnHandleFireMouseWheelEventToMb(FireMouseWheelEventToMbArgs args)
        {
            // Invoke waits until every subscriber has run; with a null Dispatcher, the message
            // raises nothing.
            Dispatcher?.Invoke(() =>
            {
                OnFireMouseWheelEventToMb?.Invoke(this, args);
            });
        }

        private void OnHandleFireMouseEventToMb(FireMouseEventToMbArgs args)
        {
            Dispatcher?.Invoke(() =>
            {
                this.OnFireMouseEventToMb?.Invoke(this, args);
            });
        }

        private void OnHandleFireKeyUpEventToMb(FireKeyEventToMbArgs args)
        {
            Dispatcher?.Invoke(() =>
            {
                this.OnFireKeyUpEventToMb?.Invoke(this, args);
            });
        }

        private void OnHandleFireKeyDownEventToMb(FireKeyEventToMbArgs args)
        {
            Dispatcher?.Invoke(() =>
            {
                this.OnFireKeyDownEventToMb?.Invoke(this, args);
            });
        }

        private void OnHandleFireKeyPressEventToMb(FireKeyPressEventToMbArgs args)
        {
            Dispatcher?.Invoke(() =>
            {
                this.OnFireKeyPressEventToMb?.Invoke(this, args);
            });
        }

        #endregion


        /// <summary>
        /// The cursor enum is sent as its int value; the browser calls this only when the shape
        /// changes on a mouse move.
        /// </summary>
        public void OnChangeCursor(wkeCursorInfo newCursor)
        {
            _messenger.PostMessage(EventMessage.OfMessage(MessageType.CursorChanged, EvneVik.WebView.Jce.SimpleJceObject<int>.New((int)newCursor)));
        }

        /// <summary>
        /// Buf holds only the dirty rectangle, packed DirtyW by DirtyH, while Width and Height give
        /// the full frame so the receiver can place the patch; for example, a 100 by 50 area
        /// carries 20,000 bytes.
        /// </summary>
        public void OnPaintBitUpdated(PaintBitUpdatedArgs args)
        {
            {
                try
                {
                    // Frames go through shared memory rather than the pipe, so large pixel buffers
                    // stay off the message channel.
                    if (args.Buf == null)
                    {
                        Logging.Error("args.Buf == null");
                        return;
                    }

                    // The local args are copied field by field into the library type that
                    // MemoryMappedFileClient.Send accepts; Buf becomes Buffer.
                    EvneVik.WebView.Args.PaintBitUpdatedArgs newArgs = new EvneVik.WebView.Args.PaintBitUpdatedArgs();
                    newArgs.Buffer = args.Buf;
                    newArgs.Width = args.Width;
                    newArgs.Height = args.Height;
                    newArgs.DirtyX = args.DirtyX;
                    newArgs.DirtyY = args.DirtyY;
                    newArgs.DirtyW = args.DirtyW;
                    newArgs.DirtyH = args.DirtyH;
                    
                    // Send is called on the thread that raised the paint callback.
                    _mmfClient.Send(newArgs );
                }
                catch (Exception err)
                {
                    // A failed send is logged and that frame is dropped; no retry is made here.
                    Trace.WriteLine("[Nox] Rpc OnPaintBitUpdated exception : " + err.Message);

                    Logging.Exception("OnPaintBitUpdated Failed! exception=>" + err.Message);
                }
            }
        }
    }
}
