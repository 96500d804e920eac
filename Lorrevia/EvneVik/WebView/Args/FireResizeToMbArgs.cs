/*
 * Carries a forwarded size change as a Jce struct, with width at tag 0 and height at tag 1.
 */
using EvneVik.WebView.Rpc;
using Wup.Jce;

namespace EvneVik.WebView.Args
{
	/// <summary>
	/// 转发窗口尺寸变化事件参数
	/// </summary>
	public class FireResizeToMbArgs : EventMessageArgs
	{
		public int Width { get; set; }

		public int Height { get; set; }

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(Width, 0);
			_os.Write(Height, 1);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			// Both reads set the required flag and use the tags WriteTo wrote.
			Width = _is.Read(Width, 0, true);
			Height = _is.Read(Height, 1, true);
		}
	}
}
