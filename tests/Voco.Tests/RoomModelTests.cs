/*
 * Builds a TRoomData on a plain MainVM and gives it a text channel. It then feeds the room message
 * notices and a withdraw notice. It checks where each message ends up in the channel's list and
 * map, the unread count and the mention marks. Every notice goes through a Jce round trip first,
 * so the room sees it as decoded from bytes. SpeakFrequencyChecker takes its limits from MainVM's
 * DataVM, and the TMsgTicket room card is checked through its own encoding and as built from a
 * ticket notice.
 */
using System.Linq;
using System.Text;
using System.Threading;
using LORREVIA;
using Voco.Models;
using Voco.ViewModel;
using Wup;
using Xunit;

namespace Voco.Tests
{
    /// <summary>
    /// Voco's room model without WPF: notices handled by TRoomData as AllDataVM hands them on, the
    /// send limit, and the room card message.
    /// </summary>
    public class RoomModelTests
    {
        /// <summary>
        /// Every notice built here uses this room and channel, matching the channel that MakeRoom
        /// creates.
        /// </summary>
        private const long kRoomId = 7;
        private const long kChannelId = 70;

        /// <summary>
        /// A room with one text channel, made by the server's create-channel notice.
        /// </summary>
        private static TRoomData MakeRoom(MainVM vm)
        {
            var room = new TRoomData();
            // Init ties the room to vm, whose lLoginUid later decides which messages count as the
            // user's own.
            room.Init(vm, kRoomId);
            room.HandleCreateChannelNotice(new CreateChannelNotice
            {
                lRoomId = kRoomId,
                tChannelInfo = new ChannelBaseInfo { lChannelId = kChannelId, iChannelType = (int)EChannelType.CHANNEL_TYPE_TEXT, sChannelName = "chat" }
            });
            return room;
        }

        /// <summary>
        /// The notice as NetworkServer decodes it from a push.
        /// </summary>
        private static RoomMessageNotice Notice(long lMsgId, long lSendUid, int iMsgType, byte[] content)
        {
            var notice = new RoomMessageNotice
            {
                lRoomId = kRoomId,
                lChannelId = kChannelId,
                sNickname = "amy",
                tMsg = new MessageData { lMsgId = lMsgId, iMsgType = iMsgType, lSendUid = lSendUid, lSendTime = 1000, vContent = content.ToList() }
            };
            return WupHelper.ByteToResp<RoomMessageNotice>(notice.RespToBytes());
        }

        [Fact]
        public void MessageNotice_LandsInItsChannel_AndWithdrawNoticeRemovesIt()
        {
            var room = MakeRoom(new MainVM());

            // HandleRoomMessageNotice returns 1 here, where the message is added, and 0 in the
            // next test, where it is not.
            Assert.Equal(1, room.HandleRoomMessageNotice(Notice(1001, 42, (int)TMsgType.Text, Encoding.UTF8.GetBytes("hello"))));

            TChannelText text = room.MapChannel[kChannelId].TCText;
            TRoomMsg msg = Assert.Single(text.vTextMsg);
            Assert.Equal("hello", msg.TextMsg.sContent);
            Assert.Equal("amy", msg.sNick);
            // The list and the map keyed by message id hold the same instance, so a withdraw has
            // to remove it from both.
            Assert.Same(msg, text.MapTextMsg[1001]);
            // A message from another user raises the channel's unread count to 1.
            Assert.Equal(1, room.MapChannel[kChannelId].Unreade);

            room.HandleRoomMessageWithdrawNotice(new RoomMessageWithdrawNotice { lRoomId = kRoomId, lChannelId = kChannelId, lMsgId = 1001 });

            Assert.Empty(text.vTextMsg);
            Assert.Empty(text.MapTextMsg);
        }

        [Fact]
        public void OwnMessageNotice_IsLeftToTheViewThatSentIt()
        {
            var vm = new MainVM() { lLoginUid = 42 };
            var room = MakeRoom(vm);

            // lSendUid 42 equals the login uid, so the notice returns 0 and adds nothing to the
            // channel.
            Assert.Equal(0, room.HandleRoomMessageNotice(Notice(1001, 42, (int)TMsgType.Text, Encoding.UTF8.GetBytes("mine"))));

            Assert.Empty(room.MapChannel[kChannelId].TCText.vTextMsg);
        }

        [Fact]
        public void MessageToEveryone_MarksTheRoomMentioned()
        {
            var room = MakeRoom(new MainVM() { lLoginUid = 5 });
            RoomMessageNotice notice = Notice(1001, 42, (int)TMsgType.Text, Encoding.UTF8.GetBytes("@all"));
            // The mention list holds -1 rather than uid 5, yet the room still counts as mentioned,
            // so -1 mentions everyone.
            notice.vMentionUid = new System.Collections.Generic.List<long> { -1 };

            room.HandleRoomMessageNotice(notice);

            Assert.True(room.bMentionedMe);
            // The channel also records 1001 as the latest message that mentions the user.
            Assert.Equal(1001, room.MapChannel[kChannelId].lLastMentionMeMsgId);
        }

        [Fact]
        public void SpeakFrequencyChecker_RefusesPastTheLimit_AndAllowsAfterTheCooldown()
        {
            var vm = new MainVM();
            // The limit is 2 messages per duration of 1, then a cooldown of 1 once the limit is
            // exceeded.
            vm.DataVM.iSendMsgCount = 2;
            vm.DataVM.iSendMsgDuration = 1;
            vm.DataVM.iSendMsgCooldown = 1;
            var checker = new SpeakFrequencyChecker(vm);

            Assert.True(checker.CheckSpeakFrequncy());
            Assert.True(checker.CheckSpeakFrequncy());
            // The third send in the window is refused, and so is the fourth while the cooldown
            // runs.
            Assert.False(checker.CheckSpeakFrequncy());
            Assert.False(checker.CheckSpeakFrequncy());

            // Just over a second passes, which is past both the duration and the cooldown of 1, so
            // the next send is allowed.
            Thread.Sleep(1100);
            Assert.True(checker.CheckSpeakFrequncy());
        }

        [Fact]
        public void TicketMessage_SurvivesItsJceRoundTrip()
        {
            var ticket = new TMsgTicket
            {
                iStatus = 0, lRoomId = 7, sRoomName = "room", sRoomImage = "img", lTotalMember = 3, sRoomDesc = "desc",
                sOwnerAvastar = "owner", sShareCode = "Ab12Cd34", iChannelType = 2, lChannelID = 70, sChannelName = "voice"
            };

            // The ticket goes through RespToBytes and back. The two tuples compare all eleven
            // fields in one assertion.
            TMsgTicket back = WupHelper.ByteToResp<TMsgTicket>(WupHelper.RespToBytes(ticket));

            Assert.Equal(
                (ticket.iStatus, ticket.lRoomId, ticket.sRoomName, ticket.sRoomImage, ticket.lTotalMember, ticket.sRoomDesc, ticket.sOwnerAvastar, ticket.sShareCode, ticket.iChannelType, ticket.lChannelID, ticket.sChannelName),
                (back.iStatus, back.lRoomId, back.sRoomName, back.sRoomImage, back.lTotalMember, back.sRoomDesc, back.sOwnerAvastar, back.sShareCode, back.iChannelType, back.lChannelID, back.sChannelName));
        }

        [Fact]
        public void TicketMessageNotice_ShowsTheRoomCardItCarries()
        {
            var room = MakeRoom(new MainVM());
            var info = new RoomTicketInfo
            {
                sShareCode = "Ab12Cd34",
                tRoomInfo = new RoomDetailInfo { lTotalMember = 3, tBaseInfo = new RoomBaseInfo { lRoomId = 9, sRoomName = "other" } },
                tChannelInfo = new ChannelBaseInfo { lChannelId = 90, iChannelType = 2, sChannelName = "voice" }
            };

            // The message type is Ticket and the content is the Jce bytes of a RoomTicketInfo, so
            // the room builds a card message instead of text.
            room.HandleRoomMessageNotice(Notice(1002, 42, (int)TMsgType.Ticket, info.RespToBytes()));

            TMsgTicket card = Assert.Single(room.MapChannel[kChannelId].TCText.vTextMsg).TicketMsg;
            // The card flattens the ticket. Room id 9 and its name come from tRoomInfo.tBaseInfo,
            // the member count 3 from tRoomInfo, and channel 90 and its name from tChannelInfo.
            // Room 9 is not room 7, where the message arrived.
            Assert.Equal(("Ab12Cd34", 9L, "other", 90L, "voice", 3L), (card.sShareCode, card.lRoomId, card.sRoomName, card.lChannelID, card.sChannelName, card.lTotalMember));
        }
    }
}
