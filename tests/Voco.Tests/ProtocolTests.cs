/*
 * Checks the Jce encoding, and the packet layer built on it, by writing values out and reading
 * them back. The struct tests cover nested lists, maps and byte lists, large numbers, optional,
 * required and unknown tags. The packet tests wrap a request in a UniPacket, encode and decode it,
 * and answer with a reply. The last two cover JceSerializer's string form and the typed writer and
 * reader that carry loosely typed values. Reads often go into objects that already hold other
 * values, so a test can tell a field that was read from one that kept its value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvneVik.WebView.Args;
using EvneVik.WebView.Jce;
using EvneVik.WebView.Js;
using LORREVIA;
using Wup;
using Wup.Jce;
using Xunit;

namespace Voco.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Serializes the struct with WriteTo into a fresh output stream and returns the bytes
        /// written.
        /// </summary>
        private static byte[] ToBytes(JceStruct s)
        {
            var os = new JceOutputStream();
            s.WriteTo(os);
            return os.toByteArray();
        }

        [Fact]
        public void StructWithNestedListMapAndBytesSurvivesWriteThenRead()
        {
            // The values are chosen to cross size limits: an id beyond int range, a byte above 127
            // and a 300-character string.
            var post = new PostData { lPostId = 5000000000L, vContent = new List<byte> { 0, 1, 200 }, vImage = new List<string> { "a.png", new string('x', 300) }, sCover = "c" };
            var rsp = new QueryPostRsp
            {
                iRetCode = -3,
                sErrMsg = "文字",
                vPost = new List<PostData> { post },
                mpNickname = new Dictionary<long, string> { { 7, "n" } },
                mpUserInfo = new Dictionary<long, UserInfo> { { 8, new UserInfo { iRoomLevel = 70000 } } }
            };

            // back starts with iEndFlag 9, so the test can see that the field written by rsp
            // overwrites it.
            var back = new QueryPostRsp { iEndFlag = 9 };
            back.ReadFrom(new JceInputStream(ToBytes(rsp)));

            Assert.Equal(-3, back.iRetCode);
            Assert.Equal("文字", back.sErrMsg);
            Assert.Equal(5000000000L, back.vPost[0].lPostId);
            Assert.Equal(new byte[] { 0, 1, 200 }, back.vPost[0].vContent);
            Assert.Equal(post.vImage, back.vPost[0].vImage);
            Assert.Equal("n", back.mpNickname[7]);
            Assert.Equal(70000, back.mpUserInfo[8].iRoomLevel);
            // iEndFlag 0 is written as a zero; mpAvatar was null, so tag 6 is missing and the
            // reader's default stays.
            Assert.Equal(0, back.iEndFlag);
            Assert.Null(back.mpAvatar);

            // Tags from 15 up take a second head byte.
            var badge = WupHelper.ByteToResp<ZENTERIX.BadgeInfo>(new ZENTERIX.BadgeInfo { sPresenterLogo = "p", iBadgeType = 2 }.RespToBytes());
            Assert.Equal("p", badge.sPresenterLogo);
            Assert.Equal(2, badge.iBadgeType);
        }

        [Fact]
        public void MissingOptionalTagKeepsDefaultAndUnknownFieldsAreSkipped()
        {
            // Tag 0 is lPostId and tag 4 is vImage. The reader has to step over the whole struct
            // at tag 3 to reach tag 4.
            var os = new JceOutputStream();
            os.Write(1, 0);
            os.Write(new UserInfo { iRoomLevel = 3 }, 3);   // a tag PostData does not know
            os.Write(new List<string> { "i" }, 4);
            // lSendUid and sCover are set beforehand and are absent from the stream, so reading
            // must leave them as they were.
            var post = new PostData { lSendUid = 77, sCover = "keep" };

            post.ReadFrom(new JceInputStream(os.toByteArray()));

            Assert.Equal(1, post.lPostId);
            Assert.Equal(77, post.lSendUid);
            Assert.Equal("keep", post.sCover);
            Assert.Equal(new[] { "i" }, post.vImage);
        }

        [Fact]
        public void MissingRequiredTagFails()
        {
            var os = new JceOutputStream();
            // Only tag 2 is written, so a tag that LaunchArgs requires is missing.
            os.Write(640, 2);
            byte[] bytes = os.toByteArray();

            // ReadFrom throws, while FromBytes and ByteToResp catch the failure and return null.
            Assert.ThrowsAny<Exception>(() => new LaunchArgs().ReadFrom(new JceInputStream(bytes)));
            Assert.Null(JceSerializer.FromBytes<LaunchArgs>(bytes));
            Assert.Null(WupHelper.ByteToResp<LaunchArgs>(bytes));
        }

        [Fact]
        public void UniPacketSurvivesEncodeDecodeAndGivesBackTheReply()
        {
            var req = new GetRoomListReq { tId = new UserId { lUid = 11, sGuid = "g" }, iLabelType = 4 };
            // MakeupPacket stores the request under WupHelper.REQ_NAME, which is where Get reads
            // it back after the round trip.
            UniPacket pack = WupHelper.MakeupPacket(req, "voco_ui", "getRoomList");
            pack.RequestId = 123456;

            // The byte-array overload of MakeupPacket decodes an encoded packet back into a
            // UniPacket.
            UniPacket got = WupHelper.MakeupPacket(pack.Encode());

            Assert.Equal(123456, got.RequestId);
            Assert.Equal("getRoomList", got.FuncName);
            Assert.Equal("voco_ui", got.ServantName);
            GetRoomListReq gotReq = got.Get<GetRoomListReq>(WupHelper.REQ_NAME, null);
            Assert.Equal(11, gotReq.tId.lUid);
            Assert.Equal(4, gotReq.iLabelType);

            var reply = new UniPacket { RequestId = got.RequestId, ServantName = got.ServantName, FuncName = got.FuncName };
            // The reply holds 0 under the empty key and the response under RSP_NAME. The -1 given
            // to Get is only the fallback for a missing key.
            reply.Put("", 0);
            reply.Put(WupHelper.RSP_NAME, new GetRoomListRsp { vRoom = new List<RoomDetailInfo> { new RoomDetailInfo { lTotalMember = 9 } } });
            var decoded = new UniPacket();
            decoded.Decode(reply.Encode(), 0);

            Assert.Equal(0, decoded.Get<int>("", -1));
            Assert.Equal(9, WupHelper.PacketToResp<GetRoomListRsp>(decoded).vRoom[0].lTotalMember);
            // PacketToResp gives null for a null packet instead of throwing.
            Assert.Null(WupHelper.PacketToResp<GetRoomListRsp>(null));
        }

        [Fact]
        public void JceSerializerTurnsLaunchArgsIntoAStringAndBack()
        {
            // Covers a pointer, a boolean, numbers and strings through the string form. Comparing
            // ToString output checks the fields it prints all at once.
            var args = new LaunchArgs { Url = "http://localhost/", ParentWindow = new IntPtr(99), Width = 800, Height = 600, EnableOffScreen = true, LaunchGuid = "id", MainProcessId = 4242 };

            string text = JceSerializer.ToString(args);
            LaunchArgs back = JceSerializer.FromString<LaunchArgs>(text);

            Assert.Equal(args.ToString(), back.ToString());
            Assert.True(back.EnableOffScreen);
            Assert.Equal("id", back.LaunchGuid);
            Assert.Equal(4242, back.MainProcessId);
        }

        [Fact]
        public void TypedWriterValuesReadBackThroughTypedReader()
        {
            // Each Next writes one value together with its type, so the reader returns it as an
            // object without being told the type.
            var writer = new JceTypedWriter(new JceOutputStream());
            writer.Next(42);
            writer.Next("s");
            writer.Next(true);
            // null is written as a value of its own and reads back as null.
            writer.Next(null);
            writer.Next(new JsFunction { InternalFunctionId = 17 });
            // WriteAll writes the array as one value, which a single Next reads back as an
            // object[].
            writer.WriteAll(new object[] { 1, "two" });
            writer.Next(new Dictionary<string, int> { { "k", 1 } });

            var reader = new JceTypedReader(new JceInputStream(writer.GetBytes()));

            Assert.Equal(42, reader.Next());
            Assert.Equal("s", reader.Next());
            Assert.Equal(true, reader.Next());
            Assert.Null(reader.Next());
            Assert.Equal(17, ((JsFunction)reader.Next()).InternalFunctionId);
            Assert.Equal(new object[] { 1, "two" }, (object[])reader.Next());
            // The dictionary is checked through the ToString of what is read back, which must hold
            // the pair "k":1 once spaces are removed.
            Assert.Contains("\"k\":1", reader.Next().ToString().Replace(" ", ""));
        }

    }
}
