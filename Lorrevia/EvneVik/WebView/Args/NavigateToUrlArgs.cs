/*
 * Carries a navigate-to-url request as a Jce struct: the force-load flag at tag 0 and the url at
 * tag 1.
 */
using EvneVik.WebView.Rpc;
using Wup.Jce;

namespace EvneVik.WebView.Args
{
	/// <summary>
	/// 导航到指定地址参数
	/// </summary>
	public class NavigateToUrlArgs : EventMessageArgs
	{
		public bool IsForceLoad { get; set; }

		public string Url { get; set; }

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(IsForceLoad, 0);
			_os.Write(Url, 1, false);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			// The read order and tags follow WriteTo, and both fields are required.
			IsForceLoad = _is.Read(IsForceLoad, 0, true);
			Url = _is.Read(Url, 1, true);
		}
	}
}
