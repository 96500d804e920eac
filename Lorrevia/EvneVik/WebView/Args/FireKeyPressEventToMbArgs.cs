/*
 * Carries a forwarded character-input event as a Jce struct: the character code text, flags and
 * system-key bit at tags 0, 1 and 2.
 */
using EvneVik.WebView.Rpc;
using Wup.Jce;

namespace EvneVik.WebView.Args
{
	/// <summary>
	/// 转发键盘字符输入事件参数
	/// </summary>
	public class FireKeyPressEventToMbArgs : EventMessageArgs
	{
		public string Code { get; set; }

		public uint Flags { get; set; }

		public bool SystemKey { get; set; }

		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(Code, 0, false);
			_os.Write(Flags, 1);
			_os.Write(SystemKey, 2);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			// The reads use the same tags as WriteTo and set the required flag, so both methods
			// must change together.
			Code = _is.Read(Code, 0, true);
			Flags = _is.Read(Flags, 1, true);
			SystemKey = _is.Read(SystemKey, 2, true);
		}
	}
}
