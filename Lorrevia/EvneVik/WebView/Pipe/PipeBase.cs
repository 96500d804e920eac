using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace EvneVik.WebView.Pipe
{
	/// <summary>
	/// 消息管道的一端: each message goes as its length (4 bytes) followed by its bytes. One
	/// background thread makes the connection and then reads until the pipe closes.
	/// </summary>
	public abstract class PipeBase
	{
		public event EventHandler EventPipeConnect;

		public event EventHandler EventPipeClosed;

		public event EventHandler<byte[]> EventDataReceived;

		protected PipeStream _stream;

		private readonly object _writeLock = new object();

		public bool IsConnected
		{
			get
			{
				var stream = _stream;
				return null != stream && stream.IsConnected;
			}
		}

		/// <summary>
		/// 等待连接建立 (runs on the pipe thread)
		/// </summary>
		protected abstract void WaitConnection();

		protected void StartThread()
		{
			var thread = new Thread(Run) { IsBackground = true };
			thread.Start();
		}

		private void Run()
		{
			try
			{
				WaitConnection();
				EventPipeConnect?.Invoke(this, EventArgs.Empty);

				var header = new byte[4];
				while (ReadFully(header))
				{
					var data = new byte[BitConverter.ToInt32(header, 0)];
					if (!ReadFully(data)) break;

					EventDataReceived?.Invoke(this, data);
				}
			}
			catch (Exception e)
			{
				Logging.Info($"Pipe Stopped. exception=>{e.Message}");
			}

			EventPipeClosed?.Invoke(this, EventArgs.Empty);
		}

		private bool ReadFully(byte[] buffer)
		{
			var offset = 0;
			while (offset < buffer.Length)
			{
				var count = _stream.Read(buffer, offset, buffer.Length - offset);
				if (count <= 0) return false;
				offset += count;
			}

			return true;
		}

		/// <summary>
		/// 发送一条消息; false when the pipe is not connected or the write fails
		/// </summary>
		public bool Send(byte[] data)
		{
			if (!IsConnected) return false;

			try
			{
				lock (_writeLock)
				{
					_stream.Write(BitConverter.GetBytes(data.Length), 0, 4);
					_stream.Write(data, 0, data.Length);
					_stream.Flush();
				}

				return true;
			}
			catch (Exception e)
			{
				Logging.Exception($"Pipe Send Failed! exception=>{e.Message}");
			}

			return false;
		}

		public void Close()
		{
			try
			{
				_stream?.Dispose();
			}
			catch (Exception e)
			{
				Logging.Exception($"Pipe Close Failed! exception=>{e.Message}");
			}
		}
	}
}
