using System.IO.Pipes;

namespace EvneVik.WebView.Pipe
{
	/// <summary>
	/// 管道服务端 (the main process's end), opened before the web host starts; one client.
	/// </summary>
	public class ServerPipe : PipeBase
	{
		private readonly NamedPipeServerStream _serverStream;

		public ServerPipe(string pipeName)
		{
			_serverStream = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
			_stream = _serverStream;
		}

		/// <summary>
		/// 开始等待客户端连接; returns at once
		/// </summary>
		public void Start()
		{
			StartThread();
		}

		protected override void WaitConnection()
		{
			_serverStream.WaitForConnection();
		}
	}
}
