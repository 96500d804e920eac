/*
 * Runs the network client against an in-process VocoServer on loopback and checks four things:
 * requests reach their callbacks decoded, the same request goes over HTTP when websocket upgrades
 * are refused, and pushed notices reach their handlers. BackendFixture starts the server on a free
 * port, points NetHelper's URLs at it, builds one NetworkServer and waits for its socket. Every
 * class in the Network collection shares that fixture and runs one test at a time, so rooms and
 * relations stored on the server stay there for later tests. Each test starts with EnsureWs so
 * that a socket taken down earlier is back, and checks transport through the server's captured log
 * lines.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DalraTra;
using LORREVIA;
using Xunit;

namespace Voco.Tests
{
    /// <summary>
    /// Every test class that uses the network joins this collection: NetHelper is process-wide, so
    /// they share one backend and one NetworkServer and run alone, after the parallel tests.
    /// </summary>
    [CollectionDefinition("Network", DisableParallelization = true)]
    public class NetworkCollection : ICollectionFixture<BackendFixture>
    {
    }

    /// <summary>
    /// One stand-in backend on a free loopback port and one NetworkServer pointed at it, signed in
    /// as 10001 on each connect; the backend stops when the tests end.
    /// </summary>
    public class BackendFixture : IDisposable
    {
        public VocoServer.Server Server = new VocoServer.Server();
        public NetworkServer Net;
        public ConcurrentQueue<string> vServed = new ConcurrentQueue<string>();
        public volatile bool bWsUp;

        public BackendFixture()
        {
            // Binding port 0 lets the system pick a free port, and stopping the probe frees it for
            // the HttpListener that Start opens on the same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Every server log line is kept so that tests can tell which transport served a
            // request.
            Server.LogFunc = s => vServed.Enqueue(s);
            Server.Start(port);

            NetHelper.sWsUrl = $"ws://127.0.0.1:{port}/";
            NetHelper.sHttpUrl = $"http://127.0.0.1:{port}/";
            Net = new NetworkServer("pc_voco", "5.7.0.0", "test", "guid-1", false, null);
            // A new websocket starts on the server as a Client with lUid 0, and Push with uids
            // filters on lUid, so each connect signs in again as 10001; bWsUp follows the last
            // reported state for EnsureWs and the tests to wait on.
            Net.OnCallWsConnected = b =>
            {
                if (b)
                {
                    Net.VerifyToken(10001, 1, "token");
                }
                bWsUp = b;
            };
            // This handler was assigned after the NetworkServer was built and may have missed the
            // first connect, so once the server counts a socket the constructor marks the socket
            // up and verifies itself.
            WaitUntil(() => Server.ClientCount > 0);
            Thread.Sleep(300);
            bWsUp = true;
            Net.VerifyToken(10001, 1, "token");
        }

        /// <summary>
        /// Polls up to 100 times at 100 ms, about 10 seconds, then asserts the condition, so a
        /// timeout fails the test instead of passing on silently.
        /// </summary>
        public static void WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Reconnects through the client's own heartbeat when an earlier test took the socket down.
        /// </summary>
        public void EnsureWs()
        {
            // Upgrades must be allowed again before the heartbeat; otherwise the reconnect gets
            // 503, bWsUp stays false and WaitUntil fails.
            Server.AcceptSockets = true;
            if (!bWsUp)
            {
                NetHelper.Instance.WSHeart();
                WaitUntil(() => bWsUp);
            }
        }

        public void Dispose()
        {
            // Stopping the server drops every socket and closes the listener.
            Server.Dispose();
        }
    }

    [Collection("Network")]
    public class BackendTests
    {
        private readonly BackendFixture fx;

        public BackendTests(BackendFixture fixture)
        {
            fx = fixture;
        }

        /// <summary>
        /// Turns a callback request into a blocking call: it waits up to 15 seconds and fails on a
        /// timeout or a null reply; TrySetResult ignores any later callback.
        /// </summary>
        private static T Call<T>(Action<Action<T>> send) where T : class
        {
            var done = new TaskCompletionSource<T>();
            send(rsp => done.TrySetResult(rsp));
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(15)));
            Assert.NotNull(done.Task.Result);
            return done.Task.Result;
        }

        /// <summary>
        /// The " #" after the text keeps "ws getRoomBaseInfo" from matching a line for another
        /// method whose name merely starts the same way.
        /// </summary>
        private bool Served(string line)
        {
            return fx.vServed.Any(x => x.StartsWith(line + " #"));
        }

        [Fact]
        public void RequestOverWebsocketReachesCallbackDecoded()
        {
            fx.EnsureWs();
            var room = Call<CreateRoomRsp>(cb => fx.Net.CreateRoom(0, 1, "Lobby", "", cb));
            var info = Call<GetRoomBaseInfoRsp>(cb => fx.Net.GetRoomBaseInfo(room.lRoomId, cb));

            Assert.NotEqual(0, room.lRoomId);
            Assert.Equal("Lobby", info.tInfo.sRoomName);
            Assert.Equal(10001, info.tInfo.lOwnerUid);
            Assert.True(Served("ws getRoomBaseInfo"));
        }

        [Fact]
        public void SameRequestGoesOverHttpWhileWebsocketIsDown()
        {
            fx.EnsureWs();
            var room = Call<CreateRoomRsp>(cb => fx.Net.CreateRoom(0, 1, "Attic", "", cb));
            // Refusing upgrades before dropping the sockets keeps the client from simply
            // reconnecting by websocket.
            fx.Server.AcceptSockets = false;
            fx.Server.DropSockets();
            // The heartbeat is called on each poll until the connect callback reports the socket
            // down.
            BackendFixture.WaitUntil(() =>
            {
                NetHelper.Instance.WSHeart();
                return !fx.bWsUp;
            });

            // With the socket down, this request is expected to be served over HTTP, which the
            // "http" log line confirms.
            var info = Call<GetRoomBaseInfoRsp>(cb => fx.Net.GetRoomBaseInfo(room.lRoomId, cb));

            Assert.Equal("Attic", info.tInfo.sRoomName);
            Assert.True(Served("http getRoomBaseInfo"));
            // Restores the socket so that later tests in the collection start connected.
            fx.EnsureWs();
        }

        [Fact]
        public void SentRoomMessageComesBackAsNotice()
        {
            fx.EnsureWs();
            var room = Call<CreateRoomRsp>(cb => fx.Net.CreateRoom(0, 1, "Hall", "", cb));
            var notice = new TaskCompletionSource<RoomMessageNotice>();
            // The room id filter stops a notice from another room completing this test.
            fx.Net.OnCallRoomMessageNotice = n =>
            {
                if (n.lRoomId == room.lRoomId)
                {
                    notice.TrySetResult(n);
                }
            };

            var sent = Call<SendRoomMessageRsp>(cb => fx.Net.SendRoomMessage(room.lRoomId, room.lDefaultChannelId, "hello", 1, 0, cb));

            // The notice arrives by push, apart from the reply that Call waited for, so it needs
            // its own wait.
            Assert.True(notice.Task.Wait(TimeSpan.FromSeconds(15)));
            var msg = notice.Task.Result.tMsg;
            Assert.Equal(room.lDefaultChannelId, notice.Task.Result.lChannelId);
            Assert.Equal(sent.lMsgId, msg.lMsgId);
            Assert.Equal(10001, msg.lSendUid);
            Assert.Equal("hello", Encoding.Default.GetString(msg.vContent.ToArray()));
        }

        [Fact]
        public void SentPostIsListedWithItsSender()
        {
            fx.EnsureWs();
            var room = Call<CreateRoomRsp>(cb => fx.Net.CreateRoom(0, 1, "Forum", "", cb));
            var channel = Call<CreateChannelRsp>(cb => fx.Net.CreateChannel(room.lRoomId, (int)EChannelType.CHANNEL_TYPE_COMMUNITY, "posts", "", cb));

            var sent = Call<SendPostRsp>(cb => fx.Net.SendPost(room.lRoomId, channel.lChannelId, "first post", null, null, cb));
            var list = Call<QueryPostRsp>(cb => fx.Net.QueryPost(room.lRoomId, channel.lChannelId, 0, 20, cb));

            // The channel was just created, so exactly one post is expected.
            var post = Assert.Single(list.vPost);
            Assert.Equal(sent.lPostId, post.lPostId);
            Assert.Equal("first post", Encoding.Default.GetString(post.vContent.ToArray()));
            Assert.Equal("user10001", list.mpNickname[post.lSendUid]);
        }

        [Fact]
        public void FriendRequestReachesOnlyTheUserAsked()
        {
            fx.EnsureWs();
            var notices = new ConcurrentQueue<FriendRequestNotice>();
            fx.Net.OnCallFriendRequestNotice = n => notices.Enqueue(n);

            // The first request targets 20002, and no socket is verified as that uid; only the
            // second one, to 10001, should come back as a notice.
            Call<SettleUserRelationRsp>(cb => fx.Net.ReqIMAction(20002, "to bob", ESettleUserRelationType.SETTLE_RELATION_ADD_FRIEND, cb));
            Call<SettleUserRelationRsp>(cb => fx.Net.ReqIMAction(10001, "to me", ESettleUserRelationType.SETTLE_RELATION_ADD_FRIEND, cb));

            BackendFixture.WaitUntil(() => notices.Count > 0);
            // Assert.Single also fails if the notice for 20002 arrived.
            Assert.Equal("to me", Assert.Single(notices).sMessage);
        }
    }
}
