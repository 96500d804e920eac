/*
 * Carries a navigation event as a Jce struct: the target url at tag 0 and a cancel flag at tag 1.
 */
using EvneVik.WebView.Rpc;
using Wup.Jce;

namespace EvneVik.WebView.Args
{
	/// <summary>
	/// 导航切换事件参数
	/// </summary>
	public class NavigateEventArgs : EventMessageArgs
	{
		public string Url { get; set; }

		public bool CancelNavigate { get; set; }

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(Url, 0, false);
			_os.Write(CancelNavigate, 1);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			// Both fields are read with the required flag set, at the tags WriteTo used.
			Url = _is.Read(Url, 0, true);
			CancelNavigate = _is.Read(CancelNavigate, 1, true);
		}
	}
}
