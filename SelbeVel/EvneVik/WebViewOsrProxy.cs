/*
 * Runs the browser off-screen: the base Init starts the browser first, and only then is a
 * shared-memory server opened under a name built from the launch guid. Paint updates from that
 * server are re-raised by this proxy, while cursor changes from the messenger are posted to the UI
 * thread. Uninit shuts the base down before stopping the server.
 */
using System;
using System.Windows;
using EvneVik.WebView.Args;
using EvneVik.WebView.Enums;
using EvneVik.WebView.MemoryMappedFiles;
using EvneVik.WebView.Rpc;

namespace EvneVik.WebView
{
	/// <summary>
	/// 离屏模式浏览器代理: input goes to the host; frames come back through the shared memory
	/// "guid_WVOffScreenData" and OnPaintBitUpdated is raised on the reading thread.
	/// </summary>
	public class WebViewOsrProxy : WebViewBaseProxy
	{
		/// <summary>
		/// The size the web host gives the shared memory.
		/// </summary>
		protected const long OffScreenDataCapacity = 40000000L;

		public event EventHandler<int> OnCursorChanged;

		public event EventHandler<PaintBitUpdatedArgs> OnPaintBitUpdated;

		private MemoryMappedFileServer _mmfServer;

		protected override bool EnableOffScreen => true;

		protected string OffScreenDataName => _launchGuid + "_WVOffScreenData";

		public override bool Init(string url, int width, int height, string userAgent, string inspectorPath, Window owner)
		{
			// A failed base Init returns before any shared memory is opened, which leaves
			// _mmfServer null.
			if (!base.Init(url, width, height, userAgent, inspectorPath, owner)) return false;

			InitOffScreenData();
			return true;
		}

		public override void Uninit()
		{
			base.Uninit();
			UninitOffScreenData();
		}

		protected virtual void InitOffScreenData()
		{
			_mmfServer = new MemoryMappedFileServer(OffScreenDataName, OffScreenDataCapacity);
			// The event is re-raised with the proxy as sender, so subscribers never see the server
			// itself.
			_mmfServer.OnPaintBitUpdated += (sender, args) => OnPaintBitUpdated?.Invoke(this, args);
			_mmfServer.Start();
		}

		protected virtual void UninitOffScreenData()
		{
			_mmfServer?.Stop();
			// Clearing the field after Stop makes a repeated Uninit, or one after a failed Init,
			// do nothing.
			_mmfServer = null;
		}

		protected override void InitMessenger()
		{
			base.InitMessenger();

			// Only cursor changes are moved to the UI thread; paint updates are not.
			_messenger.Handler.OnHandleSimple<int>(MessageType.CursorChanged, cursor => PostOnUI(() => OnCursorChanged?.Invoke(this, cursor)));
		}

		/// <summary>
		/// Each input method posts one message of its own type and returns without waiting.
		/// </summary>
		public void FireMouseEvent(FireMouseEventToMbArgs args)
		{
			PostMessage(EventMessage.OfMessage(MessageType.FireMouseEventToMb, args));
		}

		public void FireMouseWheelEvent(FireMouseWheelEventToMbArgs args)
		{
			PostMessage(EventMessage.OfMessage(MessageType.FireMouseWheelEventToMb, args));
		}

		public void FireKeyDownEvent(FireKeyEventToMbArgs args)
		{
			PostMessage(EventMessage.OfMessage(MessageType.FireKeyDownEventToMb, args));
		}

		public void FireKeyUpEvent(FireKeyEventToMbArgs args)
		{
			PostMessage(EventMessage.OfMessage(MessageType.FireKeyUpEventToMb, args));
		}

		public void FireKeyPressEvent(FireKeyPressEventToMbArgs args)
		{
			PostMessage(EventMessage.OfMessage(MessageType.FireKeyPressEventToMb, args));
		}
	}
}
