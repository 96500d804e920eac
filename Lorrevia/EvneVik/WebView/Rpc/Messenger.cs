using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using EvneVik.WebView.Args;
using EvneVik.WebView.Enums;
using EvneVik.WebView.Jce;
using EvneVik.WebView.Pipe;
using EvneVik.WebView.Rpc.EventHandlers;
using Wup.Jce;

namespace EvneVik.WebView.Rpc
{
	/// <summary>
	/// 进程间消息收发: posts messages over the pipe, sends one and waits for its reply (a
	/// RpcCallSyncRet message carrying the HandleResult), and runs the handlers for what arrives.
	/// Arriving messages are handled one at a time on the messenger's thread; a request that
	/// arrives while a thread waits for a reply is handled on that waiting thread, so a call back
	/// into a waiting side (a page calling the client inside the client's script call) is answered.
	/// </summary>
	public class Messenger
	{
		private const int ReplyTimeout = 10000;

		/// <summary>
		/// Put in a waiter's queue when the pipe closes, to end the wait.
		/// </summary>
		private static readonly EventMessage PipeClosedMark = new EventMessage();

		private PipeBase _pipe;

		private long _lastMessageId;

		private readonly BlockingCollection<EventMessage> _messages = new BlockingCollection<EventMessage>();

		private readonly List<ReplyWaiter> _waiters = new List<ReplyWaiter>();

		public MessageHandler Handler { get; } = new MessageHandler();

		public Messenger()
		{
			var thread = new Thread(HandleMessages) { IsBackground = true };
			thread.Start();
		}

		public PipeBase Pipe
		{
			get { return _pipe; }
			set
			{
				if (null != _pipe)
				{
					_pipe.EventDataReceived -= OnPipeDataReceived;
					_pipe.EventPipeClosed -= OnPipeClosed;
				}

				_pipe = value;

				if (null != _pipe)
				{
					_pipe.EventDataReceived += OnPipeDataReceived;
					_pipe.EventPipeClosed += OnPipeClosed;
				}
			}
		}

		/// <summary>
		/// 投递消息, without waiting; false when it could not be written
		/// </summary>
		public bool PostMessage(EventMessage message)
		{
			var pipe = _pipe;
			if (null == pipe || null == message) return false;

			return pipe.Send(JceSerializer.ToBytes(message));
		}

		/// <summary>
		/// 发送事件并等待回复. onReply gets the arguments as the other side's handler left them, or
		/// null when it had no handler or its handler failed; it is not called when no reply came.
		/// </summary>
		public bool SendEvent<T>(MessageType messageType, T args, Action<T> onReply) where T : JceStruct, new()
		{
			var result = SendMessage(EventMessage.OfMessage(messageType, args));
			if (null == result) return false;

			onReply?.Invoke(result.IsHandled ? JceSerializer.FromBytes<T>(result.Result) : null);

			return result.IsHandled;
		}

		/// <summary>
		/// 发送消息并等待处理结果; null when the message could not be written, the pipe closed or
		/// no reply came in time
		/// </summary>
		public HandleResult SendMessage(EventMessage message)
		{
			message.MessageId = Interlocked.Increment(ref _lastMessageId);
			message.NeedReply = true;

			var waiter = new ReplyWaiter(message.MessageId);
			lock (_waiters) _waiters.Add(waiter);

			try
			{
				if (!PostMessage(message)) return null;

				var deadline = Environment.TickCount64 + ReplyTimeout;
				while (waiter.Queue.TryTake(out var received, (int)Math.Max(0, deadline - Environment.TickCount64)))
				{
					if (received == PipeClosedMark) return null;

					if (received.MessageType == MessageType.RpcCallSyncRet) return received.GetArgs<HandleResult>();

					Handle(received);
				}

				Logging.Error($"Wait Reply Timeout! message=>{message}");
				return null;
			}
			finally
			{
				lock (_waiters)
				{
					_waiters.Remove(waiter);
					// Requests given to this wait but not yet handled go to the next one
					while (waiter.Queue.TryTake(out var left))
						if (left != PipeClosedMark && left.MessageType != MessageType.RpcCallSyncRet)
							Dispatch(left);
				}
			}
		}

		/// <summary>
		/// 停止处理消息; the pipe is left to its owner
		/// </summary>
		public void Shutdown()
		{
			Pipe = null;
			_messages.CompleteAdding();
		}

		private void OnPipeDataReceived(object sender, byte[] data)
		{
			var message = JceSerializer.FromBytes<EventMessage>(data);
			if (null == message) return;

			if (message.MessageType == MessageType.RpcCallSyncRet)
			{
				var result = message.GetArgs<HandleResult>();
				lock (_waiters)
				{
					var waiter = _waiters.Find(item => item.MessageId == result?.Message?.MessageId);
					if (null == waiter)
						Logging.Error($"Reply Without Waiter! result=>{result}");
					else
						waiter.Queue.Add(message);
				}

				return;
			}

			lock (_waiters) Dispatch(message);
		}

		/// <summary>
		/// Called under the waiters lock: a request goes to the latest waiting thread, anything
		/// else to the messenger's thread.
		/// </summary>
		private void Dispatch(EventMessage message)
		{
			if (message.NeedReply && _waiters.Count > 0)
			{
				_waiters[_waiters.Count - 1].Queue.Add(message);
				return;
			}

			if (!_messages.IsAddingCompleted) _messages.Add(message);
		}

		private void OnPipeClosed(object sender, EventArgs e)
		{
			lock (_waiters)
				foreach (var waiter in _waiters)
					waiter.Queue.Add(PipeClosedMark);
		}

		private void HandleMessages()
		{
			foreach (var message in _messages.GetConsumingEnumerable()) Handle(message);
		}

		private void Handle(EventMessage message)
		{
			var result = Handler.Handle(message);

			if (message.NeedReply) PostMessage(EventMessage.OfMessage(MessageType.RpcCallSyncRet, result));
		}

		private class ReplyWaiter
		{
			public ReplyWaiter(long messageId)
			{
				MessageId = messageId;
			}

			public long MessageId { get; }

			public BlockingCollection<EventMessage> Queue { get; } = new BlockingCollection<EventMessage>();
		}
	}
}
