/*
 * Routes request packets to a server over a websocket or HTTP and matches replies to per-request
 * callbacks by request id. InitAsync must run first: it builds the address lists, hands them to
 * the websocket and HTTP wrappers, wires the wrapper callbacks and starts a two-second timer.
 * ReqAsync registers each request in mapRsp. A reply from either transport, or the timer after
 * about eight seconds, removes that entry and fires its callback, so each callback runs at most
 * once through these paths. Requests made before the websocket first connects are queued in
 * vReqCahche and replayed on connect, while also being sent by HTTP.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;
using LORREVIA;
using Wup;

namespace DalraTra
{
    /// <summary>
    /// Pending request record; lStartTime holds DateTime ticks taken when the object is created,
    /// and OnReqTimer compares against it.
    /// </summary>
    public class TafReq
    {
        public long lStartTime { get; set; } = DateTime.Now.Ticks;
        public UniPacket Pack { get; set; }
        public Action<UniPacket> OnCallRsp { get; set; }
    }
    public class NetHelper
    {
        /// <summary>
        /// Shared instance; the constructor is also public, so separate instances with their own
        /// state can exist.
        /// </summary>
        public static NetHelper Instance { get; } = new NetHelper();

        /// <summary>
        /// Called for every websocket reply, after any per-request callback, including replies that
        /// no longer have a pending entry.
        /// </summary>
        public Action<UniPacket> OnCallRsp { get; set; }

        public Action<ZENTERIX.WSPushMessage> OnCallPush { get; set; }

        public Action<bool> OnCallWsConnected { get; set; }

        public List<string> m_vWSIPs { get; set; } = new List<string>();

        public List<string> m_vWupIps { get; set; } = new List<string>();

        /// <summary>
        /// Last connection state reported by the websocket wrapper; ReqAsync reads it to decide
        /// whether to queue a request for replay.
        /// </summary>
        private bool bWsConnectInit;

        private int m_iReqId;
        /// <summary>
        /// Pending requests keyed by request id, holding TafReq values; the dictionary is also the
        /// lock object for every access to it.
        /// </summary>
        private Dictionary<int, object> mapRsp = new Dictionary<int, object>();

        private WebSocketWrapper WsWrapper = new WebSocketWrapper();

        /// <summary>
        /// Fires every 2000 ms to expire pending requests; it is subscribed in the constructor and
        /// started by InitAsync.
        /// </summary>
        private Timer m_reqTimer = new Timer(2000);

        /// <summary>
        /// Requests sent before the websocket connected; the list is also its own lock object and
        /// is emptied only when a connection is reported.
        /// </summary>
        private List<TafReq> vReqCahche = new List<TafReq>();

        private object objLock = new object();

        public NetHelper()
        {
            m_reqTimer.Elapsed += OnReqTimer;
        }

        /// <summary>
        /// Websocket and HTTP addresses given from outside, scheme included (ws://127.0.0.1:port,
        /// http://127.0.0.1:port). Set them, or the VOCO_WS_URL and VOCO_HTTP_URL environment
        /// variables, before NetworkServer is created; then only they are used.
        /// </summary>
        public static string sWsUrl { get; set; } = Environment.GetEnvironmentVariable("VOCO_WS_URL");
        public static string sHttpUrl { get; set; } = Environment.GetEnvironmentVariable("VOCO_HTTP_URL");

        private void InitIP(bool bDevEnv, List<string> vIps)
        {
            try
            {
                if (!string.IsNullOrEmpty(sWsUrl))
                {
                    m_vWSIPs.Add(sWsUrl);
                    m_vWupIps.Add(sHttpUrl);
                }
                else if (bDevEnv)
                {
                    m_vWSIPs.Add("wss://test.ws.example");
                    m_vWupIps.Add("https://test.ws.example");
                }
                else
                {
                    if (vIps != null)
                    {
                        foreach (var s in vIps)
                        {
                            m_vWSIPs.Add("wss://" + s);
                            m_vWupIps.Add("https://" + s);
                        }
                    }

                    m_vWupIps.Add("https://cdn-a.ws.example");
                    m_vWSIPs.Add("wss://api.ws.example");
                    
                    m_vWSIPs.Add("wss://cdn-a.ws.example");
                    m_vWSIPs.Add("wss://cdn-b.ws.example");
                }
            }
            catch
            {

            }
        }

        public Action<string, int> LogFunc { get; set; }
        /// <summary>
        /// Exceptions thrown by the caller's log callback are swallowed, so logging cannot break a
        /// send or receive path.
        /// </summary>
        private void Log(string log, int mode = 0)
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
        /// The address lists are filled before they are handed to the wrappers and before the
        /// websocket is opened. The callbacks are attached before OpenWsAsync, so they are in place
        /// for the first connect event. Any exception silently aborts the remaining steps, which
        /// can leave the timer unstarted.
        /// </summary>
        public void InitAsync(bool bDevEnv, List<string> vIps, Action<string, int> logFunc = null)
        {
            try
            {
                LogFunc = logFunc;
                WsWrapper.Init(logFunc);
                InitIP(bDevEnv, vIps);
                Log($"NetHelper InitAsync Env={bDevEnv} ");
                // Shares the list instance rather than a copy, so HttpWrapper posts to this
                // object's first HTTP address.
                HttpWrapper.vIPs = m_vWupIps;
                WsWrapper.vIPs = m_vWSIPs;

                WsWrapper.OnCallRsp = this.OnRsp;
                WsWrapper.OnCallPush = this.OnPush;
                WsWrapper.OnCallWsConnected = OnWsStateChanage;
                WsWrapper.OpenWsAsync();
                WsWrapper.ListenWebsocket();
                if (!m_reqTimer.Enabled)
                {
                    m_reqTimer.Start();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The outside callback runs before the state flag is updated. On connect, every queued
        /// request is resent over the websocket and the queue is cleared under its lock. Such a
        /// request may already have been answered by HTTP; its websocket reply then finds no
        /// pending entry and only the global OnCallRsp sees it.
        /// </summary>
        void OnWsStateChanage(bool bConnected)
        {
            try
            {
                Log($"OnWsStateChanage state={bConnected} ");
                OnCallWsConnected?.Invoke(bConnected);
                bWsConnectInit = bConnected;
                if (bWsConnectInit)
                {
                    lock (vReqCahche)
                    {
                        if (vReqCahche.Count > 0)
                        {
                            foreach (var req in vReqCahche)
                            {
                                WsWrapper.SendAsync(req.Pack);

                                Log($"OnWsStateChanage Ws Cache id={ req.Pack.RequestId} func={ req.Pack.FuncName} ");

                            }

                            vReqCahche.Clear();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A request counts as expired after 80,000,000 ticks, which is 8 seconds at 100 ns per
        /// tick. Only one expired entry is removed per tick, the last one met during enumeration,
        /// so with three expired requests the last one leaves about 4 seconds later. The callback
        /// receives null and runs outside the lock.
        /// </summary>
        private void OnReqTimer(object sender, ElapsedEventArgs e)
        {
            try
            {
                TafReq reqOut = null;
                lock (mapRsp)
                {
                    foreach (var item in mapRsp)
                    {
                        var req = item.Value as TafReq;
                        if (req != null)
                        {
                            if (DateTime.Now.Ticks - req.lStartTime > 80000000)
                            {
                                reqOut = req;
                            }
                        }
                    }
                    if (reqOut != null)
                    {
                        mapRsp.Remove(reqOut.Pack.RequestId);
                    }
                }
                if (reqOut != null)
                {
                    reqOut.OnCallRsp?.Invoke(null);

                    Log($"OnReqTimer TafReq Timeout id={ reqOut.Pack.RequestId } func={ reqOut.Pack.FuncName } ");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The entry is claimed and removed under the lock, so a later HTTP reply or timeout for
        /// the same id finds nothing and does not call back again.
        /// </summary>
        private void OnRsp(UniPacket pack)
        {
            try
            {
                TafReq req = null;
                lock (mapRsp)
                {
                    if (mapRsp.ContainsKey(pack.RequestId))
                    {
                        req = mapRsp[pack.RequestId] as TafReq;
                        mapRsp.Remove(pack.RequestId);
                    }
                }
                Log($"NetHelper OnRsp id={pack.RequestId}, Func={pack.FuncName} ");
                if (req != null)
                {
                    req?.OnCallRsp(pack);
                }
                else
                {
                    Log($"NetHelper OnRsp id={pack.RequestId}, Func={pack.FuncName}, but taf is null ", 1);
                }
                OnCallRsp?.Invoke(pack);
            }
            catch
            {
            }
        }

        private void OnPush(ZENTERIX.WSPushMessage msg)
        {
            OnCallPush?.Invoke(msg);
        }

        /// <summary>
        /// Ids wrap modulo 50000 while the counter itself keeps growing: counter 49999 gives id
        /// 49999, 50000 gives 0 and 50001 gives 1. If an id is still pending when it comes round
        /// again, mapRsp.Add throws, and ReqAsync's catch logs it.
        /// </summary>
        private int GenRequestId()
        {
            int iReqID;
            lock (objLock)
            {
                iReqID = ++m_iReqId;
                iReqID %= 50000;
            }
            return iReqID;
        }

        /// <summary>
        /// Returns at once; the work runs on a task, and actionRsp is later called with the reply
        /// packet, or with null on timeout. With bHttp false and the websocket up, only the
        /// websocket is used. Otherwise HTTP is tried, and before the first connect the request is
        /// also queued for websocket replay.
        /// </summary>
        public void ReqAsync(UniPacket pack, Action<UniPacket> actionRsp, bool bHttp = false)
        {
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    pack.RequestId = this.GenRequestId();
                    // 创建 
                    TafReq req = new DalraTra.TafReq();
                    req.Pack = pack;
                    req.OnCallRsp = actionRsp;
                    // 缓存要发送的proto包
                    lock (mapRsp)
                    {
                        mapRsp.Add(pack.RequestId, req);
                    }
                    // 判断ws是否建立
                    if (!bHttp && WsWrapper.GetWSState())
                    {
                        Log($"NetHelper WS send id={pack.RequestId}, Func={pack.FuncName} ");
                        WsWrapper.SendAsync(pack);
                        return;
                    }
                    // 缓存等待
                    if (!bWsConnectInit)
                    {
                        Log($"NetHelper Add to ws Cache id={pack.RequestId}, Func={pack.FuncName} ");
                        lock (vReqCahche)
                        {
                            vReqCahche.Add(req);
                        }
                    }
                    // 同时发送http包
                    var retPack = await HttpWrapper.ReqAsync(pack);
                    // A null result leaves the entry pending, to be answered by a websocket reply
                    // or expired by the timer.
                    if (retPack != null)
                    {
                        TafReq retReq = null;
                        lock (mapRsp)
                        {
                            if (mapRsp.ContainsKey(pack.RequestId))
                            {
                                retReq = mapRsp[pack.RequestId] as TafReq;
                                mapRsp.Remove(pack.RequestId);
                            }
                        }
                        if (retReq != null)
                        {
                            Log($"NetHelper id={pack.RequestId}, Func={pack.FuncName} HTTP Pack OK, taf on call ");
                            retReq.OnCallRsp(retPack);
                        }
                        else
                        {
                            Log($"NetHelper id={pack.RequestId}, Func={pack.FuncName} HTTP Pack OK, but taf is null ");
                        }
                    }
                    else
                    {
                        Log($"NetHelper ReqAsync id={pack.RequestId}, Func={pack.FuncName} HTTP is null");
                    }
                }
                catch (Exception e)
                {
                    Log($"NetHelper ReqAsync Error id={pack.RequestId}, Func={pack.FuncName} Exception={e.Message}", 1);
                }
            });
        }
        /// <summary>
        /// Delegates to the websocket wrapper and swallows its errors, as do the methods below
        /// except UnverifyToken, whose exceptions reach the caller.
        /// </summary>
        public void VerifyToken(UserId userId)
        {
            try
            {
                WsWrapper?.VerifyToken(userId);
                Log($"NetHelper VerifyToken uid={userId.lUid}");
            }
            catch
            {
            }
        }
        public void UnverifyToken(UserId userId)
        {
            WsWrapper?.UnverifyToken(userId);
            Log($"NetHelper UnverifyToken uid={userId.lUid}");
        }
        public void VerifyCookie(long uid, string cookie, string ua, string guid)
        {
            try
            {
                WsWrapper?.VerifyCookie(uid, cookie, ua, guid);
            }
            catch
            {
            }
        }

        public void WSHeart()
        {
            try
            {
                WsWrapper?.HeartSend();
                Log("NetHelper WSHeart ...");
            }
            catch
            {
            }
        }

        public void RegisterGroup(List<string> vGroups)
        {
            try
            {
                WsWrapper?.EnterGroup(vGroups, true);
                // Only the first group is logged; an empty list makes the index throw after
                // EnterGroup has already run, and the catch absorbs it.
                Log("NetHelper RegisterGroup " + vGroups[0]);
            }
            catch
            {

            }
        }

        public void UnregisterGroup(List<string> vGroups)
        {
            try
            {
                WsWrapper?.ExitGroup(vGroups);
                Log("NetHelper UnregisterGroup " + vGroups[0]);
            }
            catch
            {

            }
        }
    }
}
