/*
 * Abstract base for the Jce structs that carry event message payloads.
 */
using EvneVik.WebView.Rpc;
using Wup.Jce;

namespace EvneVik.WebView.Args
{
	/// <summary>
	/// 事件消息参数
	/// </summary>
	public abstract class EventMessageArgs : JceStruct
	{
		protected EventMessageArgs() { }
	}
}
