/*
 * Sends named debug settings to a native webview through MBApi.wkeSetDebugConfig. SetWebView must
 * store a handle first. Each public setter encodes its value as bytes, either a UTF-8 path or a
 * four-byte integer, and passes them to UpdateDebugConfig, which logs and drops the request while
 * the handle is zero. WindowDefaultAttributes holds a default window size of 640 by 480.
 */
using System;
using System.IO;
using System.Text;
using DalnoVio.Core;

namespace DalnoVio.Util
{
	public class DebugConfigSetter
	{
		private IntPtr _webView;
		public void SetWebView(IntPtr webView)
		{
			this._webView = webView;
		}
		public void ShowDevTools(string inspectorPath)
		{
			// The file check runs before the handle check, so a missing inspector file is reported
			// even when no webview is set.
			if (!File.Exists(inspectorPath))
			{
				Logging.Error("Invalid Inspector File Path! path=>" + inspectorPath);
				return;
			}

			UpdateDebugConfig("showDevTools", Encoding.UTF8.GetBytes(inspectorPath));
		}

		public void WakeMinInterval(int wakeInterval)
		{
			UpdateDebugIntConfig("wakeMinInterval", wakeInterval);
		}
		

		public void DrawMinInterval(int drawInterval)
		{
			UpdateDebugIntConfig("drawMinInterval", drawInterval);
		}

		public void AntiAlias(bool bActivate)
		{
			// Booleans travel as integers: true sends 1 and false sends 0.
			UpdateDebugIntConfig("antiAlias", bActivate ? 1 : 0);
		}

		public void MinimumFontSize(int fontSize)
		{
			UpdateDebugIntConfig("minimumFontSize", fontSize);
		}

		public void MinimumLogicalFontSize(int fontSize)
		{
			UpdateDebugIntConfig("minimumLogicalFontSize", fontSize);
		}

		public void DefaultFontSize(int fontSize)
		{
			UpdateDebugIntConfig("defaultFontSize", fontSize);
		}

		public void DefaultFixedFontSize(int fontSize)
		{
			UpdateDebugIntConfig("defaultFixedFontSize", fontSize);
		}

		private void UpdateDebugConfig(string configName, byte[] configParams)
		{
			if(_webView == IntPtr.Zero)
			{
				Logging.Error("Invalid WebView Instance!");
				return;
			}
			MBApi.wkeSetDebugConfig(this._webView, configName, configParams);
		}

		private void UpdateDebugIntConfig(string configName, int configValue)
		{
			// BitConverter uses machine byte order, so on little-endian x86 a value of 12 is sent
			// as bytes 0C 00 00 00.
			UpdateDebugConfig(configName, BitConverter.GetBytes(configValue));
		}
	}

	class WindowDefaultAttributes
	{
        /// <summary>
        /// These are static fields rather than constants, so any code can change the defaults at
        /// run time.
        /// </summary>
        public static int DefaultWindowWidth = 640;
        public static int DefaultWindowHeight = 480;
	}
}
