/*
 * Bridges a browser object and a peer process over a local named client pipe. Init stores the
 * communicator id and builds the pipe through InitMessenger, which registers one handler per
 * incoming message type on the shared Messenger before connecting. Each handler re-raises its
 * message as a .NET event on this object's Dispatcher thread. The public On... methods carry
 * browser callbacks the other way: they either post messages or call SendEvent, whose reply
 * callback writes results back into the caller's argument objects. Uninit closes the pipe and
 * shuts down the messenger, so it needs Init to have run first.
 */
using EvneVik.WebView.Args;
using EvneVik.WebView.Enums;
using EvneVik.WebView.Jce;
using EvneVik.WebView.Rpc;
using EvneVik.WebView.Rpc.EventHandlers;
using EvneVik.WebView.Pipe;
using System;
using System.Diagnostics;
using System.Windows.Threading;
using EvneVik.WebView.Js;
using DalnoVio.Js;
using System.Runtime.CompilerServices;

namespace DalnoVio.UI
{
    public abstract class WebViewBaseHost : DispatcherObject
    {
        public event EventHandler OnCreate;

        public event EventHandler OnClose;

        public event EventHandler<NavigateToUrlArgs> OnNavigate;

        public event EventHandler<JavascriptRpcCall> OnExecuteJsFunction;

        public event EventHandler<ScriptObjectOperateArgs> OnScriptObject;

        public event EventHandler OnReloadUrl;

        public event EventHandler<FireResizeToMbArgs> OnFireResizeEventToMb;

        protected WebViewBaseBrowser _browser;

        /// <summary>
        /// Created in the constructor and kept for the object's whole lifetime; InitMessenger later
        /// attaches the pipe and the handler table to it.
        /// </summary>
        protected Messenger _messenger;

        /// <summary>
        /// The pipe name is built from this value, so Init sets it before InitMessenger runs.
        /// </summary>
        protected string _communicatorId = "";

        /// <summary>
        /// Null until InitMessenger runs, so UninitMessenger throws if Init never reached it.
        /// </summary>
        protected ClientPipe _pipe;

        public WebViewBaseHost()
        {
            _messenger = new Messenger();
        }

        /// <summary>
        /// Returns true only when InitMessenger finishes without throwing. Any exception is logged
        /// and yields false, and _communicatorId stays set.
        /// </summary>
        public virtual bool Init(string communicatorId)
        {
            bool bRet = false;
            try
            {
                _communicatorId = communicatorId;

                InitMessenger();
                
                return true;
            }
            catch (Exception err)
            {
                Logging.Exception("Init exception : " + err.Message);
                Trace.WriteLine("[Nox] WebViewBaseHost Init exception：" + err.Message);
            }
            return bRet;
        }

        public virtual void Uninit()
        {
            UninitMessenger();
        }

        protected virtual void InitMessenger()
        {
            // The server name "." means the local machine, and the pipe name is the id plus
            // "_pipe"; for example, id "abc" gives pipe "abc_pipe".
            _pipe = new ClientPipe(".", _communicatorId + "_pipe");
            // Pipe connect and close become the OnCreate and OnClose events through the two
            // handlers below.
            _pipe.EventPipeConnect += OnHandlePipeConnected;
            _pipe.EventPipeClosed += OnHandlePipeClosed;
            _messenger.Pipe = _pipe;
            _messenger.Handler
                .OnHandle<NavigateToUrlArgs>(MessageType.NavigateToUrl, OnHandleNavigate)
                .OnHandle(MessageType.CloseWindow, OnHandleClose)
                .OnHandle<JavascriptRpcCall>(MessageType.RpcCall, OnHandleExecuteJsFunction)
                .OnHandle<ScriptObjectOperateArgs>(MessageType.ScriptObject, OnHandleScriptObject)
                .OnHandle(MessageType.ReloadUrl, OnHandleReloadUrl)
                .OnHandle<FireResizeToMbArgs>(MessageType.FireResizeEventToMb, OnHandleFireResizeEventToMb)
                ;
            // Connect runs after the handlers are registered, so every incoming message has a
            // handler.
            _pipe.Connect();
        }

        protected virtual void UninitMessenger()
        {
            // The pipe is closed before the messenger that was using it is shut down.
            _pipe.Close();
            _messenger.Shutdown();
        }

        #region 消息处理

        private void OnHandlePipeConnected(object sender, EventArgs e)
        {
            // Dispatcher.Invoke runs the event synchronously on the thread that owns this object,
            // so subscribers can touch UI objects and the calling thread waits until they finish.
            // Event args are passed as null.
            Dispatcher?.Invoke(() =>
            {
                OnCreate?.Invoke(this, null);
            });
        }

        private void OnHandlePipeClosed(object sender, EventArgs e)
        {
            Dispatcher?.Invoke(() =>
            {
                OnClose?.Invoke(this, null);
            });
        }

        private void OnHandleNavigate(NavigateToUrlArgs args)
        {
            Dispatcher?.Invoke(() =>
            {
                OnNavigate?.Invoke(this, args);
            });
        }

        /// <summary>
        /// A CloseWindow message raises the same OnClose event as a pipe close, so a subscriber may
        /// see OnClose for both.
        /// </summary>
        private void OnHandleClose()
        {
            Dispatcher?.Invoke(() =>
            {
                OnClose?.Invoke(this, null);
            });
        }

        private void OnHandleExecuteJsFunction(JavascriptRpcCall javascriptRpcCall)
        {
           Dispatcher?.Invoke(() =>
           {
               OnExecuteJsFunction?.Invoke(this, javascriptRpcCall);
           });
        }

        private void OnHandleScriptObject(ScriptObjectOperateArgs scriptObjectOperateArgs)
        {
            Dispatcher?.Invoke(() =>
            {
                OnScriptObject?.Invoke(this, scriptObjectOperateArgs);
            });
        }

        private void OnHandleReloadUrl()
        {
            Dispatcher?.Invoke(() =>
            {
                OnReloadUrl?.Invoke(this, null);
            });
        }

        private void OnHandleFireResizeEventToMb(FireResizeToMbArgs args)
        {
            Dispatcher?.Invoke(() =>
            {
                this.OnFireResizeEventToMb?.Invoke(this, args);
            });
        }

        /// <summary>
        /// Sends the URL and the current Cancel flag, and the peer's reply may overwrite
        /// args.Cancel. With a null reply the flag keeps its incoming value.
        /// </summary>
        public void OnNavigation(NavigateEventArgs args)
        {
            _messenger.SendEvent(MessageType.NavigateToUrl,
                new EvneVik.WebView.Args.NavigateEventArgs()
                {
                    Url = args.URL,
                    CancelNavigate = args.Cancel
                },
                (navArgs) =>
                {
                    if (navArgs != null)
                    {
                        args.Cancel = navArgs.CancelNavigate;
                    }
                }
            );
        }

        public void OnTitleChange(TitleChangeEventArgs args)
        {
            // Posted with no reply callback; the title travels as a single-string payload.
            _messenger.PostMessage(EventMessage.OfMessage(MessageType.TitleChanged, SimpleJceObject<string>.New(args.Title)));
        }

        public void OnDocumentReady(DocumentReadyEventArgs args)
        {
            _messenger.PostMessage(EventMessage.OfMessage(MessageType.DocumentReady, SimpleJceObject<string>.New(args.Url)));
        }

        public void OnLoadUrlBeginEvent(LoadUrlBeginEventArgs args)
        {
        }

        public void OnLoadUrlEndEvent(LoadUrlEndEventArgs args)
        {
        }

        public void OnLoadingFinishEvent(LoadingFinishEventArgs args)
        {
        }

        public void OnHandleNetResponseEvent(NetResponseEventArgs args)
        {
        }

        public void OnAfterCreatedEvent(int browserWindow)
        {
            // Posts the handle value it receives as an int payload.
            _messenger.PostMessage(EventMessage.OfSimpleMessage<int>(MessageType.SyncWindowHandle, browserWindow));
        }

        public void OnWindowCreateFailedEvent()
        {
            // The failure message carries no payload.
            _messenger.PostMessage(EventMessage.OfMessage(MessageType.WindowCreateFailed, null));
        }

        /// <summary>
        /// Returns SendEvent's own result. A reply, when present, is written back onto
        /// javascriptRpcCall itself as either Exception (also logged) or RetValue, never both.
        /// </summary>
        public bool OnJsFunctionCall(JavascriptRpcCall javascriptRpcCall)
        {
            return _messenger.SendEvent(MessageType.RpcCall, javascriptRpcCall, (fun) =>
            {
                // A null reply is logged and leaves both RetValue and Exception untouched.
                if (fun == null)
                {
                    Logging.Error(String.Format("RpcCall Event Error! send=>{0}, received=>null", javascriptRpcCall));
                    return;
                }
                if (!String.IsNullOrEmpty(fun.Exception))
                {
                    Logging.Error(String.Format("RpcCall Event Exception! send=>{0}, exception=>{1}", javascriptRpcCall, fun.Exception));
                    javascriptRpcCall.Exception = fun.Exception;
                }
                else
                {
                    javascriptRpcCall.RetValue = fun.RetValue;
                }
            });
        }

        public JsObjectPropertyInfo OnScriptGetProperty(GetJsObjectPropertyArgs args)
        {
            // Starts as the undefined property, so the method always has a value to return.
            JsObjectPropertyInfo rtn = JsObjectPropertyInfo.UndefinedProperty;
            _messenger.SendEvent(MessageType.ScriptGetProperty,
                args,
                (ar) =>
                {
                    // With a null reply, rtn stays undefined.
                    if (ar != null)
                    {
                        rtn = ar.PropertyInfo;
                    }
                }
            );

            // rtn is read once SendEvent returns, so the result reflects only a reply callback
            // that has run by then.
            return rtn;
        }

        #endregion
    }
}
