/*
 * Carries a forwarded mouse-wheel event as a Jce struct: X, Y, wheel delta and flags at tags 0 to
 * 3.
 */
using EvneVik.WebView.Rpc;
using Wup.Jce;

namespace EvneVik.WebView.Args
{
	/// <summary>
	/// 转发鼠标滚轮事件参数
	/// </summary>
	public class FireMouseWheelEventToMbArgs : EventMessageArgs
	{
		public int X { get; set; }

		public int Y { get; set; }

		public int Delta { get; set; }

		public uint Flags { get; set; }


		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(X, 0);
			_os.Write(Y, 1);
			_os.Write(Delta, 2);
			_os.Write(Flags, 3);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			// Read order and tags match WriteTo, and each field is read with the required flag
			// set.
			X = _is.Read(X, 0, true);
			Y = _is.Read(Y, 1, true);
			Delta = _is.Read(Delta, 2, true);
			Flags = _is.Read(Flags, 3, true);
		}
	}
}
