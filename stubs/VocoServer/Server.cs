// A stand-in for the product's backend, used by DalraTra.NetworkServer (Lorrevia) and its tests: the transport.
// It speaks what DalraTra.WebSocketWrapper and DalraTra.HttpWrapper write and read: binary websocket frames
// holding one ZENTERIX.WebSocketCommand each, and a WUP UniPacket posted over HTTP, answered in the body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using DalraTra;
using LORREVIA;
using Wup;
using Wup.Jce;
using ZENTERIX;

namespace VocoServer
{
    /// <summary>
    /// One connected websocket client: the uid it verified with and the groups it registered.
    /// </summary>
    public class Client
    {
        public WebSocket Ws;
        public long lUid;
        public HashSet<string> vGroups = new HashSet<string>();
        public SemaphoreSlim SendLock = new SemaphoreSlim(1, 1);
    }

    public partial class Server : IDisposable
    {
        private HttpListener m_listener;
        private readonly List<Client> m_vClients = new List<Client>();
        private long m_lLastId = 1000;
        private int m_iPort;
        private readonly Dictionary<string, byte[]> m_mpFile = new Dictionary<string, byte[]>();

        public Action<string> LogFunc { get; set; }

        /// <summary>
        /// While false, websocket upgrades are refused (503), so clients fall back to HTTP.
        /// </summary>
        public bool AcceptSockets { get; set; } = true;

        public int ClientCount
        {
            get { lock (m_vClients) { return m_vClients.Count; } }
        }

        private void Log(string s)
        {
            LogFunc?.Invoke(s);
        }

        public long NextId()
        {
            return Interlocked.Increment(ref m_lLastId);
        }

        public void Start(int port)
        {
            m_iPort = port;
            m_listener = new HttpListener();
            m_listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            m_listener.Start();
            Task.Run(AcceptLoop);
        }

        public void Dispose()
        {
            DropSockets();
            try { m_listener?.Close(); } catch { }
        }

        /// <summary>
        /// Closes every websocket connection, as a backend restart would.
        /// </summary>
        public void DropSockets()
        {
            List<Client> clients;
            lock (m_vClients)
            {
                clients = m_vClients.ToList();
                m_vClients.Clear();
            }
            foreach (var c in clients)
            {
                try { c.Ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait(1000); } catch { }
                c.Ws.Abort();
            }
        }

        private async Task AcceptLoop()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await m_listener.GetContextAsync();
                }
                catch
                {
                    return;
                }
                _ = Task.Run(() => Serve(ctx));
            }
        }

        private async Task Serve(HttpListenerContext ctx)
        {
            try
            {
                if (ctx.Request.IsWebSocketRequest)
                {
                    if (!AcceptSockets)
                    {
                        ctx.Response.StatusCode = 503;
                        ctx.Response.Close();
                        return;
                    }
                    var wsCtx = await ctx.AcceptWebSocketAsync(null);
                    var client = new Client { Ws = wsCtx.WebSocket };
                    lock (m_vClients)
                    {
                        m_vClients.Add(client);
                    }
                    Log("ws connected");
                    await ReceiveLoop(client);
                    return;
                }
                string path = ctx.Request.Url.AbsolutePath;
                if (path.StartsWith(OssPath))
                {
                    await ServeFile(ctx, path);
                    return;
                }
                if (path.StartsWith(FeedbackPath))
                {
                    await ServeFeedback(ctx, path);
                    return;
                }
                if (ctx.Request.HttpMethod == "POST")
                {
                    var body = new MemoryStream();
                    await ctx.Request.InputStream.CopyToAsync(body);
                    byte[] rsp = Dispatch(WupHelper.MakeupPacket(body.ToArray()), "http").Encode();
                    ctx.Response.ContentType = "application/octet-stream";
                    await ctx.Response.OutputStream.WriteAsync(rsp, 0, rsp.Length);
                    ctx.Response.Close();
                    return;
                }
                ctx.Response.StatusCode = 404;
                ctx.Response.Close();
            }
            catch (Exception e)
            {
                Log("serve error " + e.Message);
                try
                {
                    ctx.Response.StatusCode = 400;
                    ctx.Response.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// File storage behind the getOssToken answer: a PUT or POST of a body to
        /// {sEndpoint}/{sBucket}/{name} stores it, and a GET of the same URL serves it back, or with the query
        /// x-oss-process=video/snapshot,... a blank picture (see SnapshotPng).
        /// </summary>
        private async Task ServeFile(HttpListenerContext ctx, string path)
        {
            if (ctx.Request.HttpMethod == "PUT" || ctx.Request.HttpMethod == "POST")
            {
                var body = new MemoryStream();
                await ctx.Request.InputStream.CopyToAsync(body);
                lock (m_mpFile)
                {
                    m_mpFile[path] = body.ToArray();
                }
                Log($"file stored {path} ({body.Length} bytes)");
                ctx.Response.Close();
                return;
            }
            byte[] data;
            lock (m_mpFile)
            {
                m_mpFile.TryGetValue(path, out data);
            }
            if (data == null)
            {
                ctx.Response.StatusCode = 404;
                ctx.Response.Close();
                return;
            }
            bool bSnapshot = (ctx.Request.QueryString["x-oss-process"] ?? "").StartsWith("video/snapshot");
            if (bSnapshot)
            {
                data = SnapshotPng;
            }
            ctx.Response.ContentType = bSnapshot ? "image/png" : "application/octet-stream";
            ctx.Response.ContentLength64 = data.Length;
            await ctx.Response.OutputStream.WriteAsync(data, 0, data.Length);
            ctx.Response.Close();
        }

        private async Task ReceiveLoop(Client client)
        {
            var buffer = new byte[64 * 1024];
            try
            {
                while (client.Ws.State == WebSocketState.Open)
                {
                    var msg = new MemoryStream();
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await client.Ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        msg.Write(buffer, 0, result.Count);
                    }
                    while (!result.EndOfMessage);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        break;
                    }
                    var cmd = new WebSocketCommand();
                    cmd.ReadFrom(new JceInputStream(msg.ToArray()));
                    await OnCommand(client, cmd);
                }
            }
            catch (Exception e)
            {
                Log("ws error " + e.Message);
            }
            lock (m_vClients)
            {
                m_vClients.Remove(client);
            }
            client.Ws.Abort();
            Log("ws closed");
        }

        /// <summary>
        /// The commands WebSocketWrapper sends. Verify and heartbeat have no reply command.
        /// </summary>
        private async Task OnCommand(Client client, WebSocketCommand cmd)
        {
            byte[] data = cmd.vData?.ToArray() ?? new byte[0];
            switch ((EWebSocketCommandType)cmd.iCmdType)
            {
                case EWebSocketCommandType.EWSCmd_GetMsgReq:
                    {
                        UniPacket rsp = Dispatch(WupHelper.MakeupPacket(data), "ws");
                        await SendCommand(client, EWebSocketCommandType.EWSCmd_GetMsgRsp, cmd.lRequestId, rsp.Encode());
                    }
                    break;
                case EWebSocketCommandType.EWSCmdC2S_VerifyZenterixTokenReq:
                    client.lUid = WupHelper.ByteToResp<WSVerifyZenterixTokenReq>(data)?.tId?.lUid ?? 0;
                    Log("ws verify uid=" + client.lUid);
                    break;
                case EWebSocketCommandType.EWSCmdC2S_VerifyCookieReq:
                    client.lUid = WupHelper.ByteToResp<WSVerifyCookieReq>(data)?.lUid ?? 0;
                    Log("ws verify cookie uid=" + client.lUid);
                    break;
                case EWebSocketCommandType.EWSCmdC2S_UNVerifyReq:
                    client.lUid = 0;
                    break;
                case EWebSocketCommandType.EWSCmdC2S_RegisterGroupReq:
                    {
                        var req = WupHelper.ByteToResp<WSRegisterGroupReq>(data);
                        lock (client.vGroups)
                        {
                            client.vGroups.UnionWith(req?.vGroupId ?? new List<string>());
                        }
                        var rsp = new WSRegisterGroupRsp { iResCode = 0 };
                        await SendCommand(client, EWebSocketCommandType.EWSCmdS2C_RegisterGroupRsp, cmd.lRequestId, rsp.RespToBytes());
                    }
                    break;
                case EWebSocketCommandType.EWSCmdC2S_UnRegisterGroupReq:
                    {
                        var req = WupHelper.ByteToResp<WSUnRegisterGroupReq>(data);
                        lock (client.vGroups)
                        {
                            client.vGroups.ExceptWith(req?.vGroupId ?? new List<string>());
                        }
                        await SendCommand(client, EWebSocketCommandType.EWSCmdS2C_UnRegisterGroupRsp, cmd.lRequestId, new byte[0]);
                    }
                    break;
                case EWebSocketCommandType.EWSCmdC2S_HeartBeatReq:
                    break;
                default:
                    Log("ws unknown command " + cmd.iCmdType);
                    break;
            }
        }

        private async Task SendCommand(Client client, EWebSocketCommandType type, long requestId, byte[] data)
        {
            var cmd = new WebSocketCommand
            {
                iCmdType = (int)type,
                lRequestId = requestId,
                vData = data.ToList()
            };
            byte[] bytes = cmd.RespToBytes();
            await client.SendLock.WaitAsync();
            try
            {
                await client.Ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Binary, true, CancellationToken.None);
            }
            catch (Exception e)
            {
                Log("ws send error " + e.Message);
            }
            finally
            {
                client.SendLock.Release();
            }
        }

        /// <summary>
        /// Pushes a notice to every connected client, or only to those verified as one of vToUid, as
        /// NetworkServer.OnPush reads it: a WSPushMessage whose iUri is the EVocoSecPackType and whose
        /// sMsg is the JCE of the notice.
        /// </summary>
        public void Push(EVocoSecPackType type, JceStruct notice, params long[] vToUid)
        {
            var msg = new WSPushMessage
            {
                iUri = (int)type,
                lMsgId = NextId(),
                sMsg = notice.RespToBytes().ToList()
            };
            byte[] data = msg.RespToBytes();
            List<Client> clients;
            lock (m_vClients)
            {
                clients = m_vClients.Where(x => vToUid.Length == 0 || vToUid.Contains(x.lUid)).ToList();
            }
            Log($"push {type} to {clients.Count} client(s)");
            foreach (var c in clients)
            {
                _ = SendCommand(c, EWebSocketCommandType.EWSCmdS2C_Msg, 0, data);
            }
        }
    }
}
