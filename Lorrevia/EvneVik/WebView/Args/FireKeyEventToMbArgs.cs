/*
 * Carries a forwarded key event as a Jce struct: virtual key, flags and system-key bit at tags 0,
 * 1 and 2.
 */
using EvneVik.WebView.Rpc;
using Wup.Jce;

namespace EvneVik.WebView.Args
{
	/// <summary>
	/// 转发键盘按键事件参数
	/// </summary>
	public class FireKeyEventToMbArgs : EventMessageArgs
	{
		public uint VirtualKey { get; set; }

		public uint Flags { get; set; }

		public bool SystemKey { get; set; }

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(VirtualKey, 0);
			_os.Write(Flags, 1);
			_os.Write(SystemKey, 2);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			// Each field is read at the tag WriteTo used and with the required flag set, so the
			// tag order in both methods must stay the same.
			VirtualKey = _is.Read(VirtualKey, 0, true);
			Flags = _is.Read(Flags, 1, true);
			SystemKey = _is.Read(SystemKey, 2, true);
		}
	}
}
