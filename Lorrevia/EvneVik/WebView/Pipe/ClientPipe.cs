using System.IO.Pipes;

namespace EvneVik.WebView.Pipe
{
	/// <summary>
	/// 管道客户端 (the web host's end): Connect returns at once, EventPipeConnect follows from the
	/// pipe thread, EventPipeClosed if no server answers in time.
	/// </summary>
	public class ClientPipe : PipeBase
	{
		private const int ConnectTimeout = 10000;

		private readonly NamedPipeClientStream _clientStream;

		public ClientPipe(string serverName, string pipeName)
		{
			_clientStream = new NamedPipeClientStream(serverName, pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
			_stream = _clientStream;
		}

		public void Connect()
		{
			StartThread();
		}

		protected override void WaitConnection()
		{
			_clientStream.Connect(ConnectTimeout);
		}
	}
}
