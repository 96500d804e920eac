using EvneVik.WebView.Enums;
using EvneVik.WebView.Jce;
using Wup.Jce;

namespace EvneVik.WebView.Rpc
{
	/// <summary>
	/// 进程间事件消息
	/// </summary>
	public class EventMessage : JceStruct
	{
		public MessageType MessageType { get; set; }

		/// <summary>
		/// The message's arguments as JCE bytes; empty when the message has none.
		/// </summary>
		public byte[] Data { get; set; }

		/// <summary>
		/// Set by the sender so a reply (a HandleResult that carries this message back) can be
		/// matched to its request.
		/// </summary>
		public long MessageId { get; set; }

		/// <summary>
		/// True when the sender waits for a reply.
		/// </summary>
		public bool NeedReply { get; set; }


		public override void WriteTo(JceOutputStream outputStream)
		{
			outputStream.Write((int)MessageType, 0);
			outputStream.Write(Data ?? new byte[] { }, 1);
			outputStream.Write(MessageId, 2);
			outputStream.Write(NeedReply, 3);
		}

		public override void ReadFrom(JceInputStream inputStream)
		{
			MessageType = (MessageType)inputStream.Read((int)MessageType, 0, true);
			Data = inputStream.Read(Data, 1, false);
			MessageId = inputStream.Read(MessageId, 2, false);
			NeedReply = inputStream.Read(NeedReply, 3, false);
		}

		/// <summary>
		/// 读取消息参数; null when the message has none
		/// </summary>
		public T GetArgs<T>() where T : JceStruct, new()
		{
			return JceSerializer.FromBytes<T>(Data);
		}

		public static EventMessage OfMessage(MessageType messageType, JceStruct args)
		{
			return new EventMessage
			{
				MessageType = messageType,
				Data = JceSerializer.ToBytes(args)
			};
		}

		/// <summary>
		/// A single value, wrapped in a SimpleJceObject.
		/// </summary>
		public static EventMessage OfSimpleMessage<T>(MessageType messageType, T value)
		{
			return OfMessage(messageType, SimpleJceObject<T>.New(value));
		}

		public override string ToString()
		{
			return $"type={MessageType}, id={MessageId}, size={Data?.Length ?? 0}";
		}
	}
}
