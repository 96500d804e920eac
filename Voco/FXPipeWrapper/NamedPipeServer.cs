using System;
using EvneVik.WebView.Pipe;

namespace FXPipeWrapper
{
    public class DataArgs : EventArgs
    {
        /// <summary>
        /// One whole message as the client sent it.
        /// </summary>
        public byte[] byteBuf { get; set; }
    }

    /// <summary>
    /// The server end of a named pipe for one client at a time (messages framed as in
    /// EvneVik.WebView.Pipe). When the client goes, the name is listened on again at once, so a
    /// restarted client process can connect to the same pipe.
    /// </summary>
    public class NamedPipeServer
    {
        private readonly string sPipeName;
        private ServerPipe pipe;

        public event EventHandler ClientConnected;
        public event EventHandler ClientDisconnected;
        public event EventHandler<DataArgs> ServerMessage;

        public NamedPipeServer(string pipeName)
        {
            sPipeName = pipeName;
        }

        /// <summary>
        /// Starts listening; returns at once, the events come from the pipe's thread.
        /// </summary>
        public void Start()
        {
            var server = new ServerPipe(sPipeName);
            bool bConnected = false;
            server.EventPipeConnect += (s, e) =>
            {
                bConnected = true;
                ClientConnected?.Invoke(this, EventArgs.Empty);
            };
            server.EventDataReceived += (s, data) => ServerMessage?.Invoke(this, new DataArgs { byteBuf = data });
            server.EventPipeClosed += (s, e) =>
            {
                try
                {
                    server.Close();
                    if (bConnected)
                    {
                        Start();
                        ClientDisconnected?.Invoke(this, EventArgs.Empty);
                    }
                }
                catch
                {
                }
            };
            pipe = server;
            server.Start();
        }

        /// <summary>
        /// Sends one message to the connected client; dropped when none is connected.
        /// </summary>
        public void PushMessage(ref byte[] data)
        {
            pipe?.Send(data);
        }
    }
}
