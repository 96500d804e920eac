/*
 * Reports the outcome of handling an event message as a Jce struct. It holds the handled flag, the
 * message itself, the result bytes and any exception text, at tags 0 to 3.
 */
using EvneVik.WebView.Rpc;
using Wup.Jce;

namespace EvneVik.WebView.Args
{
	/// <summary>
	/// 事件消息处理结果
	/// </summary>
	public class HandleResult : JceStruct
	{
		public EventMessage Message { get; set; }

		public bool IsHandled { get; set; }

		public byte[] Result { get; set; }

		public string Exception { get; set; }


		public override void WriteTo(JceOutputStream outputStream)
		{
			outputStream.Write(IsHandled, 0);
			outputStream.Write(Message, 1);

			// Result is written only when the message was handled. ReadFrom mirrors this by
			// reading tag 2 only in that case and otherwise leaving Result null.
			if (IsHandled)
				outputStream.Write(Result, 2);

			outputStream.Write(Exception, 3, false);
		}

		public override void ReadFrom(JceInputStream inputStream)
		{
			IsHandled = inputStream.Read(IsHandled, 0, true);
			Message = inputStream.Read(Message, 1, true);
			Result = IsHandled ? inputStream.Read(Result, 2, false) : null;
			// The exception text is optional on read, so a missing tag 3 is accepted.
			Exception = inputStream.Read(Exception, 3, false);
		}

		public override string ToString()
		{
			return $"type={Message.MessageType}, isHandled=>{IsHandled}";
		}
	}
}
