/*
 * Keeps one ClientWebSocket to the first reachable address in vIPs. Outgoing requests are sent as
 * Jce-encoded WebSocketCommand frames, and incoming commands are dispatched to callbacks.
 * OpenWsAsync starts overlapping connection attempts 500 ms apart, and DoWSConnect adopts only the
 * first socket that arrives while _ws is null, then replays cached groups and raises
 * OnCallWsConnected. ListenWebsocket runs one endless receive loop that polls every 500 ms while
 * no socket is open. Every send takes _sendLock because a ClientWebSocket allows only one send at
 * a time. HeartSend also acts as the reconnect trigger when the socket is not open.
 */
using ZENTERIX;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using LORREVIA;
using Wup;
using Wup.Jce;

namespace DalraTra
{
    public class WebSocketWrapper
    {     
        /// <summary>
        /// Null until DoWSConnect adopts a socket. OpenWsAsync resets it to null, which is what
        /// lets the next connection be adopted.
        /// </summary>
        private ClientWebSocket _ws;
        /// <summary>
        /// Pre-incremented for each group or verify request, so the first such request carries
        /// 50002. Heartbeats use the fixed id 111111, and SendAsync uses the packet's own RequestId
        /// instead.
        /// </summary>
        public int m_reqId { get; set; } = 50001;      
        /// <summary>
        /// Addresses are tried in list order, and each is parsed as a WebSocket Uri.
        /// </summary>
        public List<string> vIPs { get; set; } = new List<string>();
        /// <summary>
        /// Cached group ids, re-registered by DoWSConnect on every new connection.
        /// </summary>
        public List<string> vGroups { get; set; } = new List<string>();
        /// <summary>
        /// A single shared 2 MB receive buffer. The listener copies result.Count bytes out of it on
        /// each receive and parses a message only once EndOfMessage is reached.
        /// </summary>
        private ArraySegment<byte> m_buffer = new ArraySegment<byte>(new byte[1024 * 1024 * 2]);
        /// <summary>
        /// Called with true when a socket is adopted, and with false when HeartSend finds the
        /// socket not open.
        /// </summary>
        public Action<bool> OnCallWsConnected { get; set; }
        public Action<UniPacket> OnCallRsp { get; set; }
        public Action<WSPushMessage> OnCallPush { get; set; }
        private object _objLock = new object();
        /// <summary>
        /// Has a single permit, so sends from SendAsync and JceSend never overlap on the socket.
        /// </summary>
        private SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Callers pass mode 0 for progress messages and 1 for connection errors.
        /// </summary>
        public Action<string, int> LogFunc { get; set; }

        public WebSocketWrapper()
        {
        }

        public void Init(Action<string, int> logFunc)
        {
            try
            {
                LogFunc = logFunc;
            }
            catch
            {
            }
        }

        public void Log(string log, int mode = 0)
        {
            try
            {
                LogFunc?.Invoke(log, mode);
            }
            catch
            {
            }
        }

        /// <summary>
        /// True only when a socket exists and is in the Open state. Any exception reading the state
        /// also gives false.
        /// </summary>
        public bool GetWSState()
        {
            try
            {
                if (_ws != null && _ws.State == System.Net.WebSockets.WebSocketState.Open)
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        #region opens
        /// <summary>
        /// Tries the addresses one after another on a pool thread, awaiting each connect before the
        /// next, and stops once a socket is open. Unlike OpenWsAsync, it does not clear _ws first.
        /// </summary>
        public async Task OpenAsync()
        {
            await Task.Run(async () =>
            {
                foreach (string ip in vIPs)
                {
                    if (GetWSState())
                    {
                        break;
                    }

                    try
                    {
                        ClientWebSocket wss = new ClientWebSocket();
                        await wss.ConnectAsync(new Uri(ip), CancellationToken.None);
                        DoWSConnect(wss, ip);
                    }
                    catch (Exception)
                    {
                    }
                }
            });
        }

        public async void OpenWsAsync()
        {
            try
            {
                // Dropping the old socket reference lets DoWSConnect accept whichever new
                // connection succeeds first.
                _ws = null;
                foreach (string ip in vIPs)
                {
                    if (GetWSState())
                    {
                        break;
                    }

                    // Each attempt runs on its own pool thread, so attempts overlap. With three
                    // addresses, they start at about 0, 500 and 1000 ms, unless a socket is
                    // already open when the loop reaches the next one.
                    ThreadPool.QueueUserWorkItem(async (oo) =>
                     {
                         try
                         {
                             if (GetWSState())
                             {
                                 return;
                             }

                             Log("WsWrapper is start connenting " + ip + " ", 0);

                             ClientWebSocket wss = new ClientWebSocket();
                             await wss.ConnectAsync(new Uri(ip), CancellationToken.None);

                             Log("WsWrapper is connented " + ip + " ", 0);

                             // Checked again after the connect, because another attempt may have
                             // been adopted while this one was connecting. In that case this
                             // socket is left unused.
                             if (GetWSState())
                             {
                                 return;
                             }
                             DoWSConnect(wss, ip);
                         }
                         catch (Exception ex)
                         {
                             Log("OpenWsAsync " + ip + " " + ex.Message, 1);
                         }
                     });
                    await Task.Delay(500);
                };
            }
            catch
            {
            }
        }

        private void DoWSConnect(ClientWebSocket wss, string ip)
        {
            try
            {
                // First-arrival wins: a socket offered while _ws is already set is ignored.
                if (_ws == null)
                {
                    Log("WsWrapper set connented " + ip + " ", 0);

                    _ws = wss;

                    if (vGroups != null && vGroups.Count > 0)
                    {

                        // Passing false replays the cache without adding its own entries again.
                        EnterGroup(vGroups, false);
                    }

                    OnCallWsConnected?.Invoke(true);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region listen
        /// <summary>
        /// Each call starts another endless loop that reads the same socket and shares m_buffer.
        /// </summary>
        public void ListenWebsocket()
        {
            ThreadPool.QueueUserWorkItem(async (oo) =>
                 {
                     // This loop never exits. An exception from receiving or decoding drops that
                     // message and the loop resumes, falling back to the 500 ms wait once the
                     // socket leaves the Open state.
                     while (true)
                     {
                         try
                         {
                             if (_ws != null && _ws.State == System.Net.WebSockets.WebSocketState.Open)
                             {
                                 // A new stream for each message joins its fragments. Without it,
                                 // a message longer than one receive would be cut off.
                                 var ms = new System.IO.MemoryStream();
                                 WebSocketReceiveResult result;
                                 do
                                 {
                                     result = await _ws.ReceiveAsync(m_buffer, CancellationToken.None);
                                     ms.Write(m_buffer.Array, m_buffer.Offset, result.Count);
                                 } while (!result.EndOfMessage);
                                 // Parses only the bytes of the complete current message.
                                 var rec = new JceInputStream(ms.ToArray());
                                 WebSocketCommand command = new WebSocketCommand();
                                 command.ReadFrom(rec);
                                 var msgType = command.iCmdType;

                                 switch (msgType)
                                 {
                                     // vData holds an encoded UniPacket, which is decoded and
                                     // handed to OnCallRsp.
                                     case (int)EWebSocketCommandType.EWSCmd_GetMsgRsp:
                                         {
                                             {
                                                 UniPacket packFin = new UniPacket();
                                                 packFin.Decode(command.vData.ToArray());
                                                 OnCallRsp?.Invoke(packFin);
                                             }
                                         }
                                         break;
                                     case (int)EWebSocketCommandType.EWSCmdS2C_Msg:
                                         {
                                             {
                                                 // vData holds a single WSPushMessage.
                                                 var jj = new JceInputStream(command.vData.ToArray());
                                                 WSPushMessage m = new WSPushMessage();
                                                 m.ReadFrom(jj);
                                                 OnCallPush?.Invoke(m);
                                             }
                                         }
                                         break;
                                     // A V2 push batches several items. Each item is copied into a
                                     // WSPushMessage (iUri, lMsgId, sMsg), so OnCallPush sees the
                                     // same shape for both push types.
                                     case (int)EWebSocketCommandType.EWSCmdS2C_MsgPush_V2:
                                         {
                                             var jj = new JceInputStream(command.vData.ToArray());
                                             WSPushMessage_V2 m = new WSPushMessage_V2();
                                             m.ReadFrom(jj);

                                             if (m != null && m.vMsgItem != null)
                                             {
                                                 foreach (var n in m.vMsgItem)
                                                 {
                                                     ZENTERIX.WSPushMessage ss = new WSPushMessage();
                                                     ss.iUri = n.iUri;
                                                     ss.lMsgId = n.lMsgId;
                                                     ss.sMsg = n.sMsg;
                                                     OnCallPush?.Invoke(ss);
                                                 }
                                             }
                                         }
                                         break;
                                     // Group register and unregister replies, like unknown command
                                     // types, are read and then discarded.
                                     case (int)EWebSocketCommandType.EWSCmdS2C_RegisterGroupRsp:
                                         {
                                         }
                                         break;
                                     case (int)EWebSocketCommandType.EWSCmdS2C_UnRegisterGroupRsp:
                                         {
                                         }
                                         break;
                                     default:
                                         {
                                         }
                                         break;
                                 }
                             }
                             else
                             {
                                 await Task.Delay(500);
                             }
                         }
                         catch
                         {
                         }
                     };

                 });
        }
        #endregion

        #region groups

        /// <summary>
        /// With bCache true, only ids not already in vGroups are added, so the cache holds no
        /// duplicates. The request is sent either way. If the socket is not open, the send is
        /// silently skipped, but cached ids are still registered on the next connection.
        /// </summary>
        public void EnterGroup(List<string> group, bool bCache = true)
        {
            try
            {
                if (bCache)
                {
                    foreach (string g in group)
                    {
                        if (!vGroups.Contains(g))
                        {
                            vGroups.Add(g);
                        }
                    }
                }
                var groupReq = new WSRegisterGroupReq()
                {
                    vGroupId = group
                };
                JceSend(groupReq, ++m_reqId, EWebSocketCommandType.EWSCmdC2S_RegisterGroupReq);
            }
            catch
            {            
            }
        }

        /// <summary>
        /// The ids leave the cache even when the socket is closed and the unregister request is
        /// skipped, so they are not replayed on reconnect.
        /// </summary>
        public void ExitGroup(List<string> groups)
        {
            try
            {
                var groupReq = new WSUnRegisterGroupReq()
                {
                    vGroupId = groups
                };
                JceSend(groupReq, ++m_reqId, EWebSocketCommandType.EWSCmdC2S_UnRegisterGroupReq);
                foreach (string g in groups)
                {
                    vGroups.Remove(g);
                }
            }
            catch
            {
            }
        }

        public void VerifyToken(LORREVIA.UserId userId)
        {
            try
            {
                var validReq = new WSVerifyZenterixTokenReq()
                {
                    tId = userId,
                    bAutoRegisterUid = 1
                };
                // bAutoRegisterUid is always sent as 1, here and in VerifyCookie.
                JceSend(validReq, ++m_reqId, EWebSocketCommandType.EWSCmdC2S_VerifyZenterixTokenReq);
            }
            catch
            {
            }
        }

        public void UnverifyToken(LORREVIA.UserId userId)
        {
            try
            {
                var validReq = new WSUNVerifyReq()
                {
                    tId = userId
                };
                JceSend(validReq, ++m_reqId, EWebSocketCommandType.EWSCmdC2S_UNVerifyReq);
            }
            catch
            {
            }
        }

        public void VerifyCookie(long uid, string cookie, string ua, string guid)
        {
            try
            {
                var validReq = new WSVerifyCookieReq()
                {
                    lUid = uid,
                    sUA = ua,
                    sCookie = cookie,
                    sGuid = guid,
                    bAutoRegisterUid = 1
                };
                JceSend(validReq, ++m_reqId, EWebSocketCommandType.EWSCmdC2S_VerifyCookieReq);
            }
            catch
            {
            }
        }

        #endregion

        #region wsreqs

        /// <summary>
        /// Wraps the encoded UniPacket as the vData of a GetMsgReq command carrying the packet's
        /// RequestId. Replies arrive in ListenWebsocket as GetMsgRsp and go to OnCallRsp. Being
        /// async void, the call returns before the send completes, and failures are dropped.
        /// </summary>
        public async void SendAsync(UniPacket pack)
        {
            try
            {
                if (!GetWSState())
                {
                    return;
                }
                {
                    ArraySegment<byte> pp = new ArraySegment<byte>(pack.Encode());

                    var cmdReq = new WebSocketCommand()
                    {
                        lRequestId = pack.RequestId,
                        iCmdType = (int)EWebSocketCommandType.EWSCmd_GetMsgReq,
                        vData = new List<byte>(pp)
                    };
                    JceOutputStream stream = new JceOutputStream();
                    cmdReq.WriteTo(stream);
                    ArraySegment<byte> dd = new ArraySegment<byte>(stream.toByteArray());
                    // Encoding is done before taking the lock, so the lock is held only for the
                    // socket send.
                    await _sendLock.WaitAsync();
                    try
                    {
                        await _ws.SendAsync(dd, WebSocketMessageType.Binary, true, CancellationToken.None);
                    }
                    finally
                    {
                        _sendLock.Release();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// When the socket is not open, this reports false and starts a reconnect instead of
        /// sending. Otherwise it sends a heartbeat with an empty payload.
        /// </summary>
        public void HeartSend()
        {
            try
            {
                if (!GetWSState())
                {
                    OnCallWsConnected?.Invoke(false);
                    OpenWsAsync();
                    return;
                }
                JceSend(null, 111111, EWebSocketCommandType.EWSCmdC2S_HeartBeatReq);
            }
            catch
            {
            }
        }

        /// <summary>
        /// A null jce gives an empty vData. Nothing is sent while the socket is not open, and
        /// callers cannot await the send or observe its failure.
        /// </summary>
        public async void JceSend(JceStruct jce, int reqid, EWebSocketCommandType cmdType)
        {
            try
            {
                if (!GetWSState())
                {
                    return;
                }
                {
                    var stream1 = new JceOutputStream();
                    if (jce != null)
                    {
                        jce.WriteTo(stream1);
                    }

                    var cmdReq = new WebSocketCommand()
                    {
                        lRequestId = reqid,
                        iCmdType = (int)cmdType,
                        vData = new List<byte>(stream1.toByteArray())
                    };
                    JceOutputStream stream = new JceOutputStream();
                    cmdReq.WriteTo(stream);
                    ArraySegment<byte> dd = new ArraySegment<byte>(stream.toByteArray());
                    await _sendLock.WaitAsync();
                    try
                    {
                        await _ws.SendAsync(dd, WebSocketMessageType.Binary, true, CancellationToken.None);
                    }
                    finally
                    {
                        _sendLock.Release();
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

    }

}
