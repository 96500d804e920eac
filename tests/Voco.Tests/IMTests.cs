/*
 * Drives IMVM and FavoriteVM against the shared VocoServer over the fixture's NetworkServer,
 * signed in as 10001. xUnit builds this class again for each test, so every test gets a new MainVM
 * whose NetworkServer is set to the fixture's client by reflection. Server state stays from test
 * to test, so checks look for their own uids and texts. Most tests put data on the server through
 * the client, then wait for view model state. Others call the notice handlers directly or dispatch
 * on the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DalraTra;
using LORREVIA;
using Voco.Models;
using Voco.ViewModel;
using Xunit;

namespace Voco.Tests
{
    /// <summary>
    /// Voco's private chat and favourites without WPF: the view models' UI-thread work runs in
    /// place, the network goes to the shared VocoServer stand-in (the client signed in as 10001).
    /// </summary>
    [Collection("Network")]
    public class IMTests
    {
        private readonly BackendFixture fx;
        private readonly MainVM vm;

        public IMTests(BackendFixture fixture)
        {
            fx = fixture;
            fx.EnsureWs();
            // Runs UI-thread work inline so that no WPF dispatcher is needed; the field is static
            // and stays set for all tests.
            IMVM.InvokeOnUI = a => a();
            vm = new MainVM() { lLoginUid = 10001, bLogined = true, sUserNick = "me" };
            // Set through reflection so that the view model uses the fixture's connected client.
            typeof(MainVM).GetProperty(nameof(MainVM.NetworkServer)).SetValue(vm, fx.Net);
            vm.IMVM.Init(vm);
            vm.FavoriteVM.Init(vm);
        }

        /// <summary>
        /// Unlike the BackendTests helper, a null reply is not asserted here; callers check
        /// iRetCode themselves.
        /// </summary>
        private static T Call<T>(Action<Action<T>> send) where T : class
        {
            var done = new TaskCompletionSource<T>();
            send(rsp => done.TrySetResult(rsp));
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(15)));
            return done.Task.Result;
        }

        private void SendText(long lToUid, string sText)
        {
            // An iRetCode of 0 is taken as a successful send.
            Assert.Equal(0, Call<SendMessageRsp>(cb => fx.Net.SendIMMessage(lToUid, (int)EMsgType.TEXT_MSG, sText, cb)).iRetCode);
        }

        private TIMSession Session(long lUid)
        {
            // Gives null when no TIMSession has that uid yet.
            return vm.IMVM.vIMSessions.OfType<TIMSession>().FirstOrDefault(x => x.lUid == lUid);
        }

        [Fact]
        public void IMNoticeLandsInItsSessionAndMovesItUp()
        {
            SendText(30003, "to carl");
            SendText(20002, "to bob");
            vm.IMVM.DoUserInit(10001);
            BackendFixture.WaitUntil(() => Session(20002) != null && Session(30003) != null);
            // Only these two uids are compared, since other tests leave sessions too; carl is
            // expected before bob before the push.
            var order = vm.IMVM.vIMSessions.Select(x => x.lUid).Where(x => x == 20002 || x == 30003).ToList();
            Assert.Equal(new List<long> { 30003, 20002 }, order);

            // No uids are given, so Push sends to every connected client over the real websocket
            // path.
            fx.Server.Push(EVocoSecPackType.kSecPackTypeNewChatMessageNotice, new ChatMessageNotice
            {
                lFromUid = 20002,
                lToUid = 10001,
                sFromNickname = "bob",
                tMsg = new ChatMessageData { lMsgId = fx.Server.NextId(), lSendUid = 20002, iMsgType = (int)EMsgType.TEXT_MSG, lSendTime = 1700000000, vContent = Encoding.Default.GetBytes("hi there").ToList() }
            });

            // The notice should move bob's session to the top, index 0.
            BackendFixture.WaitUntil(() => vm.IMVM.vIMSessions[0].lUid == 20002);
            TIMSession bob = Session(20002);
            Assert.Equal("hi there", bob.SessionMsg.vTextMsg.Last().TextMsg.sContent);
            Assert.Equal("hi there", bob.sMsgDescription);
            Assert.True(bob.bUnread);
        }

        [Fact]
        public void ContactOpensItsChatAtTheTopAndOwnNoticesAreLeftToTheChatView()
        {
            var scrolls = new List<int>();
            vm.IMVM.UIActScrollIMNew = i => scrolls.Add(i);

            // 50005 has no session yet; the one scroll call shows the chat has opened.
            vm.IMVM.JumpToSession(new TIMUser() { lUid = 50005, sNick = "bobby" });
            BackendFixture.WaitUntil(() => scrolls.Count == 1);
            // A notice sent by ourselves is expected to leave the open session's message list
            // untouched.
            vm.IMVM.HandleIMMessageNotice(new ChatMessageNotice
            {
                lFromUid = 10001,
                lToUid = 50005,
                tMsg = new ChatMessageData { lMsgId = fx.Server.NextId(), lSendUid = 10001, iMsgType = (int)EMsgType.TEXT_MSG, vContent = Encoding.Default.GetBytes("sent here").ToList() }
            });

            Assert.Equal(2, vm.iViewMode);
            Assert.Equal(1, vm.IMVM.iShowMode);
            Assert.Equal(50005, vm.IMVM.lIMToUid);
            Assert.Equal(50005, vm.IMVM.vIMSessions[0].lUid);
            Assert.Empty(vm.IMVM.CurSession.SessionMsg.vTextMsg);
        }

        [Fact]
        public void OpeningASessionShowsNewestPageAndPagingBackPutsOlderOnTop()
        {
            // After 25 messages the first page shown starts at m5, so it holds m5 to m24, 20
            // messages; paging back adds m0 to m4 on top for 25 in all.
            for (int i = 0; i < 25; i++)
            {
                SendText(40004, "m" + i);
            }
            var scrolls = new List<int>();
            vm.IMVM.UIActScrollIMNew = i => scrolls.Add(i);
            vm.IMVM.JumpToSession(new TRoomUser() { lUid = 40004, sNick = "dan" });
            TIMSession session = vm.IMVM.CurSession;
            BackendFixture.WaitUntil(() => session.SessionMsg.vTextMsg.Count == (int)eQueryIMStatus.QUERY_IM_HISTORY_MSG);
            Assert.Equal("m5", session.SessionMsg.vTextMsg.First().TextMsg.sContent);
            Assert.False(session.SessionMsg.bMsgIsEnd);

            // Uses the session's cursor and the same page size, and hands the reply straight to
            // IncreaseMsg.
            var rsp = Call<QueryMessageRsp>(cb => fx.Net.QueryIMMessage(40004, session.SessionMsg.lMsgCursor, (long)eQueryIMStatus.QUERY_IM_HISTORY_MSG, cb));
            session.SessionMsg.IncreaseMsg(vm, rsp);

            Assert.Equal(25, session.SessionMsg.vTextMsg.Count);
            Assert.Equal("m0", session.SessionMsg.vTextMsg.First().TextMsg.sContent);
            Assert.Equal("m24", session.SessionMsg.vTextMsg.Last().TextMsg.sContent);
            Assert.True(session.SessionMsg.bMsgIsEnd);
            // Expected scroll calls: -1 when the session opens, then 5 after the page of 5 older
            // messages.
            Assert.Equal(new List<int> { -1, 5 }, scrolls);
        }

        [Fact]
        public void WithdrawNoticeOfTheLastMessageClearsThePreview()
        {
            // An id from NextId cannot collide with ids the server has already given out.
            long lMsgId = fx.Server.NextId();
            vm.IMVM.HandleIMMessageNotice(new ChatMessageNotice
            {
                lFromUid = 60006,
                lToUid = 10001,
                tMsg = new ChatMessageData { lMsgId = lMsgId, lSendUid = 60006, iMsgType = (int)EMsgType.IMAGE_MSG, vContent = Encoding.Default.GetBytes("http://127.0.0.1/a.png").ToList() }
            });
            TIMSession session = Session(60006);
            // An image message is previewed by kImageMsgDesc, not by its URL.
            Assert.Equal(IMVM.kImageMsgDesc, session.sMsgDescription);

            // Withdrawing the session's only message is expected to empty the list and clear the
            // preview to "".
            vm.IMVM.HandleIMMessageWithdrawNotice(new MessageWithdrawNotice { lFromUid = 60006, lToUid = 10001, lMsgId = lMsgId });

            Assert.Empty(session.SessionMsg.vTextMsg);
            Assert.Equal("", session.sMsgDescription);
        }

        [Fact]
        public void AcceptedFriendRequestChangesItsRowAfterTheServerReply()
        {
            var stranger = new TIMUser() { lUid = 70007, sNick = "eve" };
            // eve asks first, as her own client would
            var ask = new SettleUserRelationReq { tId = new UserId { lUid = 70007 }, lToUid = 10001, iSettleType = (int)ESettleUserRelationType.SETTLE_RELATION_ADD_FRIEND };
            // Dispatched straight on the server, with "test" as the transport name, so that the
            // request is recorded before the accept.
            fx.Server.Dispatch(Wup.WupHelper.MakeupPacket(ask, "", "settleUserRelation"), "test");

            vm.IMVM.IMContact.DoAcceptStranger(stranger);

            // The row changes only once the server has replied, so the test waits.
            BackendFixture.WaitUntil(() => stranger.iRequestStatus == 1);
        }

        [Fact]
        public void CollectedMessageIsListedAfterTheServerReplyAndRemovedAgain()
        {
            // Set before DoUserInit.
            vm.FavoriteVM.iOnScreenShowCount = 20;
            vm.FavoriteVM.DoUserInit(10001);

            vm.FavoriteVM.AddFavorite(20002, 1700000000, Encoding.Default.GetBytes("worth keeping").ToList(), null, null, "0");

            // The favourite is expected to appear only after the server reply.
            BackendFixture.WaitUntil(() => vm.FavoriteVM.vFavItems.Any(x => x.sContent == "worth keeping"));
            FavoriteItem item = vm.FavoriteVM.vFavItems.First(x => x.sContent == "worth keeping");
            Assert.Equal(FavType.Text, item.iFavType);
            Assert.Equal(20002, item.lSendUid);

            vm.FavoriteVM.DelFavorite(item.lCollectionId, item);

            BackendFixture.WaitUntil(() => !vm.FavoriteVM.vFavItems.Contains(item));
        }

        [Fact]
        public void FavouritesFillTheScreenThenGrowByAScreenful()
        {
            for (int i = 0; i < 5; i++)
            {
                // Five image favourites, each expected to be stored with iRetCode 0.
                Assert.Equal(0, Call<CollectMessageRsp>(cb => fx.Net.CollectMessage(20002, 1700000000 + i, null, new List<string> { "http://127.0.0.1/p" + i + ".png" }, null, "0", cb)).iRetCode);
            }
            // A screenful of 2: the first load is expected to show 2, and IncreaseFavorite to add
            // one more screenful for 4.
            vm.FavoriteVM.iOnScreenShowCount = 2;

            vm.FavoriteVM.DoUserInit(10001);
            BackendFixture.WaitUntil(() => vm.FavoriteVM.vFavItems.Count == 2);

            vm.FavoriteVM.IncreaseFavorite();

            // Checked right away, without WaitUntil.
            Assert.Equal(4, vm.FavoriteVM.vFavItems.Count);
            Assert.Equal(FavType.Image, vm.FavoriteVM.vFavItems[0].iFavType);
        }
    }
}
