/*
 * Runs the main-process side of a browser that lives in a separate host process. Init takes the
 * calling thread's dispatcher, creates a messenger and a server pipe named after a new launch
 * guid, then starts the host with serialised launch arguments. InitMessenger maps incoming host
 * messages to the public events. Outgoing requests are either posted (navigate, reload, resize,
 * close) or sent with a reply read back (script calls, script objects). A navigation that cannot
 * be posted is held until the host reports its window handle.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using EvneVik.WebView.Args;
using EvneVik.WebView.Enums;
using EvneVik.WebView.Jce;
using EvneVik.WebView.Js;
using EvneVik.WebView.Pipe;
using EvneVik.WebView.Rpc;
using SelbeVel;
using SelbeVel.Enum;

namespace EvneVik.WebView
{
	/// <summary>
	/// 主进程端浏览器代理: starts the web host (DalnoVio.exe beside this program) for one browser
	/// and talks to it over the pipe "guid_pipe". The host's events are raised on the thread that
	/// called Init; those the host waits on (navigation, page calls, property queries) are raised
	/// before the reply goes back, so what the handlers set is the reply.
	/// </summary>
	public class WebViewBaseProxy
	{
		/// <summary>
		/// Looked up in the application's base directory.
		/// </summary>
		private const string HostProgramName = "DalnoVio.exe";

		public event EventHandler<int> OnAfterCreated;

		public event EventHandler OnCreateFailed;

		public event EventHandler<RpcCall> OnRpcCall;

		public event EventHandler<NavigateEventArgs> OnNavigateToUrl;

		public event EventHandler<string> OnDocumentReady;

		public event EventHandler<string> OnTitleChanged;

		public event EventHandler<GetJsObjectPropertyArgs> OnScriptGetProperty;

		public event EventHandler<WebViewErrorType> OnError;

		protected Messenger _messenger;

		protected string _launchGuid;

		private ServerPipe _pipe;

		private Dispatcher _dispatcher;

		/// <summary>
		/// A navigation asked for before the host could take it; sent once the browser exists.
		/// </summary>
		private NavigateToUrlArgs _pendingNavigate;

		/// <summary>
		/// 是否离屏渲染
		/// </summary>
		protected virtual bool EnableOffScreen => false;

		/// <summary>
		/// Returns true as soon as the process starts, not when it connects. OnAfterCreated,
		/// OnCreateFailed or OnError report what happens after that.
		/// </summary>
		public virtual bool Init(string url, int width, int height, string userAgent, string inspectorPath, Window owner)
		{
			// Events are raised on this dispatcher, so Init has to be called on the UI thread the
			// handlers expect.
			_dispatcher = Dispatcher.CurrentDispatcher;
			// The "N" format gives 32 hex digits with no dashes. The pipe name is this value plus
			// "_pipe".
			_launchGuid = Guid.NewGuid().ToString("N");
			// Drops a navigation held from an earlier launch.
			_pendingNavigate = null;

			_messenger = new Messenger();
			// Handlers are registered before _pipe.Start, so they are in place before the host can
			// send anything.
			InitMessenger();
			_pipe = new ServerPipe(_launchGuid + "_pipe");
			_pipe.EventPipeClosed += OnHandlePipeClosed;
			_messenger.Pipe = _pipe;
			_pipe.Start();

			// An empty url becomes "about:blank", and a null owner gives a zero parent handle.
			var launchArgs = new LaunchArgs
			{
				Url = string.IsNullOrEmpty(url) ? "about:blank" : url,
				ParentWindow = null == owner ? IntPtr.Zero : new WindowInteropHelper(owner).Handle,
				Width = width,
				Height = height,
				UserAgent = userAgent,
				InspectorPath = inspectorPath,
				EnableOffScreen = EnableOffScreen,
				LaunchGuid = _launchGuid,
				MainProcessId = Environment.ProcessId
			};

			try
			{
				var hostPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, HostProgramName);
				Logging.Info($"Start Web Host. path=>{hostPath}, args=>{launchArgs}");
				// Process.Start throws if the host file cannot be run, which leads to the catch
				// below.
				var host = Process.Start(new ProcessStartInfo(hostPath, JceSerializer.ToString(launchArgs)) { UseShellExecute = false });
				// A host that ends before it connects never closes the pipe: report it as the pipe's end.
				var pipe = _pipe;
				// Exited is raised only when EnableRaisingEvents is true.
				host.EnableRaisingEvents = true;
				// The local copy of the pipe is tested here. If a later Init has replaced _pipe,
				// OnHandlePipeClosed ignores this old one.
				host.Exited += (sender, e) => { if (!pipe.IsConnected) OnHandlePipeClosed(pipe, EventArgs.Empty); };

				return true;
			}
			catch (Exception e)
			{
				Logging.Exception($"Start Web Host Failed! exception=>{e}");
				// Uninit runs first, so OnError handlers see the proxy already closed.
				Uninit();
				OnError?.Invoke(this, WebViewErrorType.LaunchProcessFailure);
			}

			return false;
		}

		public virtual void Uninit()
		{
			if (null != _pipe)
			{
				// Unsubscribing before Close keeps this deliberate close from being reported as a
				// crash.
				_pipe.EventPipeClosed -= OnHandlePipeClosed;
				_pipe.Close();
				_pipe = null;
			}

			_messenger?.Shutdown();
			_messenger = null;
		}

		/// <summary>
		/// 关闭浏览器 (the host process ends with it)
		/// </summary>
		public void DestroyBrowser()
		{
			PostMessage(EventMessage.OfMessage(MessageType.CloseWindow, null));
		}

		protected virtual void InitMessenger()
		{
			_messenger.Handler
				.OnHandleSimple<int>(MessageType.SyncWindowHandle, OnHandleSyncWindowHandle)
				.OnHandle(MessageType.WindowCreateFailed, () => PostOnUI(() => OnCreateFailed?.Invoke(this, EventArgs.Empty)))
				.OnHandleSimple<string>(MessageType.TitleChanged, title => PostOnUI(() => OnTitleChanged?.Invoke(this, title)))
				.OnHandleSimple<string>(MessageType.DocumentReady, url => PostOnUI(() => OnDocumentReady?.Invoke(this, url)))
				.OnHandle<NavigateEventArgs>(MessageType.NavigateToUrl, args => InvokeOnUI(() => OnNavigateToUrl?.Invoke(this, args)))
				.OnHandle<RpcCall>(MessageType.RpcCall, rpcCall => InvokeOnUI(() => OnRpcCall?.Invoke(this, rpcCall)))
				.OnHandle<GetJsObjectPropertyArgs>(MessageType.ScriptGetProperty, args => InvokeOnUI(() => OnScriptGetProperty?.Invoke(this, args)));
		}

		/// <summary>
		/// The held navigation is sent before OnAfterCreated is raised, so it reaches the host
		/// ahead of anything the handlers send.
		/// </summary>
		private void OnHandleSyncWindowHandle(int windowHandle)
		{
			PostOnUI(() =>
			{
				if (null != _pendingNavigate)
				{
					PostMessage(EventMessage.OfMessage(MessageType.NavigateToUrl, _pendingNavigate));
					_pendingNavigate = null;
				}

				OnAfterCreated?.Invoke(this, windowHandle);
			});
		}

		private void OnHandlePipeClosed(object sender, EventArgs e)
		{
			// Only the pipe still in use: one closed by Uninit is no crash
			PostOnUI(() =>
			{
				if (sender == _pipe) OnError?.Invoke(this, WebViewErrorType.ProcessCrashed);
			});
		}

		/// <summary>
		/// 在UI线程执行并等待完成
		/// </summary>
		protected void InvokeOnUI(Action action)
		{
			// Blocks the calling thread until the action has run on the UI thread.
			_dispatcher.Invoke(action);
		}

		protected void PostOnUI(Action action)
		{
			_dispatcher.BeginInvoke(action);
		}

		protected bool PostMessage(EventMessage message)
		{
			// Returns false when there is no messenger or the messenger does not post. Navigate
			// uses false to hold the request.
			return _messenger?.PostMessage(message) ?? false;
		}

		public bool NotifyCreateScriptObject(ScriptingObjectInvoker.StatedScriptingObject scriptingObject)
		{
			var bSuccess = false;
			// bSuccess stays false when there is no messenger or the reply is null.
			_messenger?.SendEvent(MessageType.ScriptObject, ScriptObjectOperateArgs.CreateObject(scriptingObject.Name),
				args => bSuccess = args?.OperateSuccess ?? false);
			// The object's state is updated with the result, whether or not it succeeded.
			scriptingObject.UpdateState(bSuccess);

			return bSuccess;
		}

		public bool DeleteScriptObject(string objectName)
		{
			var bSuccess = false;
			_messenger?.SendEvent(MessageType.ScriptObject, ScriptObjectOperateArgs.DeleteObject(objectName),
				args => bSuccess = args?.OperateSuccess ?? false);

			return bSuccess;
		}

		/// <summary>
		/// 调用页面函数
		/// </summary>
		public object InvokeScript(string functionName, object[] args)
		{
			return CallScript(new RpcCall { Type = RpcCall.CallType.ByName, Name = functionName, Args = args });
		}

		/// <summary>
		/// 调用页面传来的函数
		/// </summary>
		public object CallFunction(JsFunction jsFunction, object[] args)
		{
			// A function passed in from the page is identified by its internal id, sent as text in
			// Name.
			return CallScript(new RpcCall { Type = RpcCall.CallType.ByIndex, Name = jsFunction.InternalFunctionId.ToString(), Args = args });
		}

		private object CallScript(RpcCall rpcCall)
		{
			// Null is returned when there is no messenger or no reply.
			object retValue = null;
			_messenger?.SendEvent(MessageType.RpcCall, rpcCall, reply =>
			{
				if (null == reply) return;

				if (!string.IsNullOrEmpty(reply.Exception))
					Logging.Error($"Call Script Failed! call=>{rpcCall}, exception=>{reply.Exception}");

				// RetValue is returned even when an exception was logged.
				retValue = reply.RetValue;
			});

			return retValue;
		}

		public void Navigate(string url, bool bForceLoad)
		{
			var args = new NavigateToUrlArgs { Url = url, IsForceLoad = bForceLoad };
			// Only the latest held request is kept. Two navigations before the host connects send
			// only the second.
			if (!PostMessage(EventMessage.OfMessage(MessageType.NavigateToUrl, args))) _pendingNavigate = args;
		}

		public void Reload()
		{
			PostMessage(EventMessage.OfMessage(MessageType.ReloadUrl, null));
		}

		public void FireResizeEvent(FireResizeToMbArgs args)
		{
			PostMessage(EventMessage.OfMessage(MessageType.FireResizeEventToMb, args));
		}
	}
}
