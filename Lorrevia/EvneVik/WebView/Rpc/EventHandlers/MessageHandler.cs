using System;
using System.Collections.Concurrent;
using EvneVik.WebView.Args;
using EvneVik.WebView.Enums;
using EvneVik.WebView.Jce;
using Wup.Jce;

namespace EvneVik.WebView.Rpc.EventHandlers
{
	/// <summary>
	/// 按消息类型登记的处理函数. A handler may change the arguments it is given; what they hold
	/// afterwards is the reply to a sender that waits.
	/// </summary>
	public class MessageHandler
	{
		private readonly ConcurrentDictionary<MessageType, Func<EventMessage, JceStruct>> _handlers =
			new ConcurrentDictionary<MessageType, Func<EventMessage, JceStruct>>();

		public MessageHandler OnHandle<T>(MessageType messageType, Action<T> handler) where T : JceStruct, new()
		{
			_handlers[messageType] = message =>
			{
				var args = message.GetArgs<T>();
				handler(args);
				return args;
			};
			return this;
		}

		public MessageHandler OnHandle(MessageType messageType, Action handler)
		{
			_handlers[messageType] = message =>
			{
				handler();
				return null;
			};
			return this;
		}

		/// <summary>
		/// 处理单值消息 (EventMessage.OfSimpleMessage)
		/// </summary>
		public MessageHandler OnHandleSimple<T>(MessageType messageType, Action<T> handler)
		{
			_handlers[messageType] = message =>
			{
				var args = message.GetArgs<SimpleJceObject<T>>() ?? new SimpleJceObject<T>();
				handler(args.Object);
				return args;
			};
			return this;
		}

		/// <summary>
		/// 处理一条消息; a type with no handler, or a handler that throws, is not handled
		/// </summary>
		public HandleResult Handle(EventMessage message)
		{
			var result = new HandleResult { Message = message };
			if (!_handlers.TryGetValue(message.MessageType, out var handler))
			{
				Logging.Error($"No Handler For Message! message=>{message}");
				return result;
			}

			try
			{
				result.Result = JceSerializer.ToBytes(handler(message));
				result.IsHandled = true;
			}
			catch (Exception e)
			{
				result.Exception = e.Message;
				Logging.Exception($"Handle Message Failed! message=>{message}, exception=>{e}");
			}

			return result;
		}
	}
}
