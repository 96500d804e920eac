using EvneVik.WebView;
using EvneVik.WebView.Enums;
using EvneVik.WebView.Rpc;

namespace EvneVik
{
	/// <summary>
	/// 窗口模式浏览器代理: the host's window is hosted in the control.
	/// </summary>
	public class WebViewWindowProxy : WebViewBaseProxy
	{
		public void ShowBrowserWindow(bool bWindowVisible)
		{
			PostMessage(EventMessage.OfSimpleMessage(MessageType.ShowWindow, bWindowVisible));
		}
	}
}
