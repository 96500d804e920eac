/*
 * Exercises two Messenger objects joined by a real pipe, one on a ServerPipe as the main process
 * and one on a ClientPipe as the web host. The constructor opens both ends under a new name and
 * waits until each reports its connection. The tests then register handlers on one side and post
 * or send from the other, checking what comes back: return values, errors, missing handlers, calls
 * made back while a reply is pending, and a closed pipe. Dispose shuts down both messengers, then
 * closes both pipes.
 */
using System;
using System.Threading;
using EvneVik.WebView.Args;
using EvneVik.WebView.Enums;
using EvneVik.WebView.Jce;
using EvneVik.WebView.Js;
using EvneVik.WebView.Pipe;
using EvneVik.WebView.Rpc;
using Xunit;

namespace Voco.Tests
{
    /// <summary>
    /// The main process (ServerPipe) and the web host (ClientPipe) talking over a real pipe on this machine.
    /// </summary>
    public class WebViewIpcTests : IDisposable
    {
        private readonly ServerPipe _serverPipe;
        private readonly ClientPipe _clientPipe;
        private readonly Messenger _main = new Messenger();
        private readonly Messenger _host = new Messenger();

        public WebViewIpcTests()
        {
            // Each test instance gets its own pipe name, so it never connects to another
            // instance's pipe.
            var name = Guid.NewGuid().ToString("N") + "_pipe";
            _serverPipe = new ServerPipe(name);
            _clientPipe = new ClientPipe(".", name);
            _main.Pipe = _serverPipe;
            _host.Pipe = _clientPipe;

            // Both ends must signal before any test sends anything; after 5 s without both
            // signals, the constructor's assert fails.
            var connected = new CountdownEvent(2);
            _serverPipe.EventPipeConnect += (s, e) => connected.Signal();
            _clientPipe.EventPipeConnect += (s, e) => connected.Signal();
            _serverPipe.Start();
            _clientPipe.Connect();
            Assert.True(connected.Wait(5000));
        }

        public void Dispose()
        {
            _main.Shutdown();
            _host.Shutdown();
            _clientPipe.Close();
            _serverPipe.Close();
        }

        [Fact]
        public void PostedMessageIsHandledOnTheOtherSide()
        {
            string title = null;
            var handled = new ManualResetEventSlim();
            _main.Handler.OnHandleSimple<string>(MessageType.TitleChanged, value => { title = value; handled.Set(); });

            // PostMessage only sends the message, and the handler may run after it returns, so the
            // test waits on the event instead of reading title at once.
            Assert.True(_host.PostMessage(EventMessage.OfMessage(MessageType.TitleChanged, SimpleJceObject<string>.New("Verify"))));

            Assert.True(handled.Wait(5000));
            Assert.Equal("Verify", title);
        }

        [Fact]
        public void RpcCallGetsTheReturnValueTheHandlerSet()
        {
            // The handler writes RetValue into the call, and the reply carries it back: 2 + 3
            // gives "external.add:5:x".
            _main.Handler.OnHandle<RpcCall>(MessageType.RpcCall, call =>
                call.RetValue = $"{call.Caller}.{call.Name}:{(int)call.Args[0] + (int)call.Args[1]}:{call.Args[2]}");
            var call = new RpcCall { Caller = "external", Name = "add", Args = new object[] { 2, 3, "x" } };
            object retValue = null;

            // The reply callback has already run when SendEvent returns, since the next line reads
            // retValue without waiting.
            Assert.True(_host.SendEvent(MessageType.RpcCall, call, reply => retValue = reply.RetValue));

            Assert.Equal("external.add:5:x", retValue);
            // GetFunctionCode renders the call as a script return statement, with the string
            // argument quoted.
            Assert.Equal("return external.add(2,3,\"x\");", call.GetFunctionCode());
        }

        /// <summary>
        /// The two Add overloads share one name, so a call by name alone cannot pick one of them.
        /// </summary>
        public class ScriptTarget
        {
            public int Add(int a, int b) => a + b;
            public int Add(int a, int b, int c) => a + b + c;
        }

        [Fact]
        public void OverloadedScriptMethodComesBackAsTheCallsError()
        {
            // As WebViewBase joins them: the page's call goes to the script object through the invoker
            var invoker = new SelbeVel.ScriptingObjectInvoker();
            invoker.CreateScriptObject("external", new ScriptTarget());
            _main.Handler.OnHandle<RpcCall>(MessageType.RpcCall, invoker.Invoke)
                .OnHandle<GetJsObjectPropertyArgs>(MessageType.ScriptGetProperty, args => args.PropertyInfo = invoker.GetPropertyInfo(args.ObjectName, args.PropertyName));
            GetJsObjectPropertyArgs property = null;
            RpcCall reply = null;

            Assert.True(_host.SendEvent(MessageType.ScriptGetProperty, new GetJsObjectPropertyArgs { ObjectName = "external", PropertyName = "Add" }, r => property = r));
            Assert.Equal(JsObjectPropertyType.Function, property.PropertyInfo.PropertyType);
            Assert.True(_host.SendEvent(MessageType.RpcCall, new RpcCall { Caller = "external", Name = "Add", Args = new object[] { 2, 3 } }, r => reply = r));

            // The two-argument call is not matched to the two-parameter overload: the reply has no
            // value, and the exception text names the ambiguity.
            Assert.Null(reply.RetValue);
            Assert.Contains("Ambiguous", reply.Exception);
        }

        [Fact]
        public void RequestWithoutHandlerGetsNullReply()
        {
            var replied = false;
            ScriptObjectOperateArgs received = new ScriptObjectOperateArgs();

            // The host has no handler for ScriptObject, so SendEvent returns false but still calls
            // the callback, with a null reply.
            Assert.False(_main.SendEvent(MessageType.ScriptObject, ScriptObjectOperateArgs.CreateObject("external"), reply => { replied = true; received = reply; }));

            Assert.True(replied);
            Assert.Null(received);
        }

        [Fact]
        public void HandlerExceptionIsReportedInTheResult()
        {
            _host.Handler.OnHandle(MessageType.ReloadUrl, () => throw new InvalidOperationException("no view"));

            // The exception thrown in the host's handler does not reach the caller; it comes back
            // as the result's Exception text, with IsHandled false.
            var result = _main.SendMessage(EventMessage.OfMessage(MessageType.ReloadUrl, null));

            Assert.False(result.IsHandled);
            Assert.Equal("no view", result.Exception);
        }

        [Fact]
        public void CallBackIntoTheWaitingSideIsAnswered()
        {
            // The page's call into the client makes the client call a page function before replying
            _host.Handler.OnHandle<RpcCall>(MessageType.RpcCall, call => call.RetValue = "callback " + call.Name);
            // While the host waits for this reply, the main side sends its own call to the host,
            // and the host must answer it. Only then is the outer reply set to "callback 7".
            _main.Handler.OnHandle<RpcCall>(MessageType.RpcCall, call =>
                _main.SendEvent(MessageType.RpcCall, new RpcCall { Type = RpcCall.CallType.ByIndex, Name = "7", Args = new object[] { } },
                    reply => call.RetValue = reply.RetValue));
            object retValue = null;

            Assert.True(_host.SendEvent(MessageType.RpcCall, new RpcCall { Caller = "sdk", Name = "call", Args = new object[] { } }, reply => retValue = reply.RetValue));

            Assert.Equal("callback 7", retValue);
        }

        [Fact]
        public void WaitEndsWhenThePipeCloses()
        {
            _host.Handler.OnHandle(MessageType.CloseWindow, () => _clientPipe.Close());
            var watch = System.Diagnostics.Stopwatch.StartNew();

            // The host closes its pipe inside the handler, so no reply arrives; SendMessage gives
            // null instead of waiting forever, and posting afterwards fails.
            Assert.Null(_main.SendMessage(EventMessage.OfMessage(MessageType.CloseWindow, null)));

            Assert.True(watch.ElapsedMilliseconds < 5000);
            Assert.False(_main.PostMessage(EventMessage.OfMessage(MessageType.ReloadUrl, null)));
        }
    }
}
