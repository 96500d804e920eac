/*
 * Exercises the viewer's start argument, its PlayerModule play list and its pipe protocol without
 * opening a window. Tests that use the play list first reset it with SetPlayList(…, false), so no
 * test depends on what an earlier test left behind. On the pipe, each message is a 4-byte length
 * followed by a Wup-encoded PlayerCommand whose sCommand field holds a Base64 Wup ChangePlayStatu;
 * Send and ReadStatu build and parse that frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using PelbeZa;
using PelbeZa.module;
using PelbeZa.module.Pipe;
using Wup;
using Xunit;

namespace Voco.Tests
{
    /// <summary>
    /// PelbeZa without a window: the start argument, the play list rules and the pipe.
    /// All tests share the PlayerModule singleton, so they stay in this one class (run one at a time).
    /// </summary>
    // Both classes set the shared log folder: never in parallel.
    [Collection("SharedLog")]
    public class ViewerTests
    {
        /// <summary>
        /// Items take their position as iIndex and type 1 for names ending in ".mp4", otherwise 0;
        /// for example List("a.png", "b.mp4") gives types 0 and 1.
        /// </summary>
        private static List<MediaInfo> List(params string[] urls)
        {
            var list = new List<MediaInfo>();
            for (int i = 0; i < urls.Length; i++)
            {
                list.Add(new MediaInfo() { iIndex = i, iType = urls[i].EndsWith(".mp4") ? 1 : 0, sUrl = urls[i] });
            }
            return list;
        }

        [Fact]
        public void StartupArgumentDecodesToSameListAndWindow()
        {
            var sent = new StartupEx()
            {
                sPipeName = "viewer_pipe",
                vPlayFile = List("/tmp/a.png", "/tmp/b.mp4"),
                sLogFileDir = "/tmp/log",
                wndInfo = new WndInfo() { hWnd = 1234, sTittle = "查看" }
            };
            // This Base64 string is what the viewer gets as its first command-line argument.
            string arg = WupHelper.RspToBase64(sent);

            // As app.xaml.cs reads its first argument.
            StartupEx got = WupHelper.ByteToResp<StartupEx>(Convert.FromBase64String(arg));

            Assert.Equal("viewer_pipe", got.sPipeName);
            Assert.Equal("/tmp/log", got.sLogFileDir);
            // Order and URLs survive the round trip, and so does the non-ASCII window title
            // checked below.
            Assert.Equal(new[] { "/tmp/a.png", "/tmp/b.mp4" }, got.vPlayFile.ConvertAll(m => m.sUrl));
            Assert.Equal(new[] { 0, 1 }, got.vPlayFile.ConvertAll(m => m.iType));
            Assert.Equal(1, got.vPlayFile[1].iIndex);
            Assert.Equal(1234, got.wndInfo.hWnd);
            Assert.Equal("查看", got.wndInfo.sTittle);
        }

        [Fact]
        public void SwitchStopsAtBothEndsWithNotice()
        {
            var list = List("a.png", "b.png", "c.mp4");
            // iDefaultSelectIndex on the first item chooses the starting item: 2 selects c.mp4,
            // and its type 1 shows as PLAY_TYPE.VIDEO.
            list[0].iDefaultSelectIndex = 2;
            var player = PlayerModule.Instance;
            player.SetPlayList(list, false);
            Assert.Equal("c.mp4", player.CurrentItem.Media.sUrl);
            Assert.Equal(PlayerHelper.PLAY_TYPE.VIDEO, player.CurrentItem.iType);

            // Switching does not wrap around: Next at the last item returns LAST_ITEM_NOTICE and
            // leaves the index at 2, and two Forword steps reach index 0 with an empty result
            // before a third returns FIRST_ITEM_NOTICE.
            Assert.Equal(PlayerModule.LAST_ITEM_NOTICE, player.SwitchItem(PlayerModule.SWITCH_TYPE.Next));
            Assert.Equal(2, player.iCurrentIndex);
            Assert.Equal("", player.SwitchItem(PlayerModule.SWITCH_TYPE.Forword));
            Assert.Equal("", player.SwitchItem(PlayerModule.SWITCH_TYPE.Forword));
            Assert.Equal("a.png", player.CurrentItem.Media.sUrl);
            Assert.Equal(PlayerModule.FIRST_ITEM_NOTICE, player.SwitchItem(PlayerModule.SWITCH_TYPE.Forword));
            Assert.Equal(0, player.iCurrentIndex);
        }

        [Fact]
        public void AddedFilesKeepTheShownItem()
        {
            var player = PlayerModule.Instance;
            player.SetPlayList(List("a.png"), false);
            // With true the new items are appended, so the list has 3 items and a.png stays shown
            // until Next moves to b.png.
            player.SetPlayList(List("b.png", "c.png"), true);

            Assert.Equal(3, player.vPlayList.Count);
            Assert.Equal("a.png", player.CurrentItem.Media.sUrl);
            Assert.Equal("", player.SwitchItem(PlayerModule.SWITCH_TYPE.Next));
            Assert.Equal("b.png", player.CurrentItem.Media.sUrl);
        }

        [Fact]
        public void PipeCommandPausesVideoAndStateIsReportedBack()
        {
            // The log folder is set before the pipe is used; it is shared with another class,
            // hence the collection.
            Lorrevia.Shared.Log.Utils.init(Path.Combine(Path.GetTempPath(), "PelbeZaTestLog"));
            PlayerModule.Instance.SetPlayList(List("a.png", "b.mp4"), false);
            // A GUID in the name keeps this pipe from clashing with any other pipe on the machine.
            string name = "PelbeZaTest" + Guid.NewGuid().ToString("N");
            // The test plays the host side as the pipe server, and PipeModule connects to it as
            // the client.
            using var server = new NamedPipeServerStream(name, PipeDirection.InOut);
            try
            {
                PipeModule.Instance.Connect(name);
                Assert.True(server.WaitForConnectionAsync().Wait(5000));

                // On connecting the viewer reports what it shows.
                var first = ReadStatu(server);
                Assert.Equal("a.png", first.sUrl);
                Assert.Equal((int)PlayStatu.Play, first.statu);

                // Asked to play the video, then to pause it.
                Send(server, "b.mp4", PlayStatu.Play);
                Assert.Equal((int)PlayStatu.Play, ReadStatu(server).statu);
                Send(server, "b.mp4", PlayStatu.Pause);
                var paused = ReadStatu(server);
                Assert.Equal("b.mp4", paused.sUrl);
                Assert.Equal((int)PlayStatu.Pause, paused.statu);
                Assert.Equal(PlayerModule.PlayerStatu.Pause, PlayerModule.Instance.Statu);
            }
            finally
            {
                // The singleton pipe is closed even on failure, so it is never left connected for
                // other tests.
                PipeModule.Instance.Close();
            }
        }

        private static void Send(Stream pipe, string sUrl, PlayStatu statu)
        {
            var command = new PlayerCommand()
            {
                commandId = (int)ModuleCommand.Command_ChangePlayStatu,
                sCommand = WupHelper.RspToBase64(new ChangePlayStatu() { sUrl = sUrl, statu = (int)statu })
            };
            byte[] body = WupHelper.RespToBytes(command);
            // The length uses the machine's byte order, and ReadStatu reads it back with
            // BitConverter as well, so both ends agree.
            pipe.Write(BitConverter.GetBytes(body.Length));
            pipe.Write(body);
            pipe.Flush();
        }

        private static ChangePlayStatu ReadStatu(Stream pipe)
        {
            byte[] head = new byte[4];
            // The header is read with a 5-second limit, so a silent viewer fails the test instead
            // of hanging it; the body is then read in full because its length is already known.
            var read = pipe.ReadExactlyAsync(head).AsTask();
            Assert.True(read.Wait(5000));
            byte[] body = new byte[BitConverter.ToInt32(head)];
            pipe.ReadExactly(body);
            var command = WupHelper.ByteToResp<PlayerCommand>(body);
            Assert.Equal((int)ModuleCommand.Command_ChangePlayStatu, command.commandId);
            // The payload is decoded twice: Base64 to bytes, then Wup to ChangePlayStatu.
            return WupHelper.ByteToResp<ChangePlayStatu>(Convert.FromBase64String(command.sCommand));
        }
    }
}
