using System;
using Wup.Jce;

namespace EvneVik.WebView.Args
{
	/// <summary>
	/// 子web引擎进程启动参数
	/// </summary>
	public class LaunchArgs : JceStruct
	{
		public string Url { get; set; }

		public IntPtr ParentWindow { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public string UserAgent { get; set; }

		public string InspectorPath { get; set; }

		public bool EnableOffScreen { get; set; }

		public string LaunchGuid { get; set; }

		public int MainProcessId { get; set; }

		/// <summary>
		/// The host needs a url to open, the launch guid that names its pipe and the main process to
		/// watch. A view created before it has a page is launched with about:blank by the proxy.
		/// </summary>
		public bool IsValid => !string.IsNullOrEmpty(Url) && !string.IsNullOrEmpty(LaunchGuid) && MainProcessId > 0;


		public override void WriteTo(JceOutputStream outputStream)
		{
			outputStream.Write(Url, 0, false);
			// ToInt32 throws on a 64-bit handle value that does not fit in 32 bits.
			outputStream.Write(ParentWindow.ToInt32(), 1);
			outputStream.Write(Width, 2);
			outputStream.Write(Height, 3);
			outputStream.Write(UserAgent, 4, false);
			outputStream.Write(InspectorPath, 5, false);
			outputStream.Write(EnableOffScreen, 6);
			outputStream.Write(LaunchGuid, 7, false);
			outputStream.Write(MainProcessId, 8);
		}

		public override void ReadFrom(JceInputStream inputStream)
		{
			// Url, parent handle and size are required; later tags are optional, so an older
			// writer that stops at tag 5 can still be read.
			Url = inputStream.Read(Url, 0, true);
			var windowHandle = 0;
			ParentWindow = new IntPtr(inputStream.Read(windowHandle, 1, true));
			Width = inputStream.Read(Width, 2, true);
			Height = inputStream.Read(Height, 3, true);
			UserAgent = inputStream.Read(UserAgent, 4, false);
			InspectorPath = inputStream.Read(InspectorPath, 5, false);
			// When a tag is missing, the current property value stays as the default.
			EnableOffScreen = inputStream.Read(EnableOffScreen, 6, false);
			LaunchGuid = inputStream.Read(LaunchGuid, 7, false);
			// If tag 8 is missing, MainProcessId stays 0.
			MainProcessId = inputStream.Read(MainProcessId, 8, false);
		}

		public override string ToString()
		{
			return $"parent={ParentWindow.ToInt32()}, size=[{Width}, {Height}], url={Url}";
		}
	}
}
