/*
 * Runs media features against live services. It uploads a picture through UploadFile and fetches
 * it back over HTTP, and it checks the file tests made before an upload. It reads a video's length
 * from its MP4 movie header and starts the separate audio engine process that AudioService talks
 * to. The Network collection keeps these tests from running in parallel with others in that
 * collection. BackendFixture, handed in by xUnit, supplies the shared network connection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DalraTra;
using DalraTra.Pipe.Audio;
using Voco.Shared.Audio;
using VocoOss;
using Wup;
using Xunit;

namespace Voco.Tests
{
    [Collection("Network")]
    public class MediaTests
    {
        private readonly BackendFixture fx;

        public MediaTests(BackendFixture fixture)
        {
            fx = fixture;
        }

        /// <summary>
        /// Writes the data to a new, uniquely named file in the temp folder and returns its path.
        /// </summary>
        private static string TempFile(string sExt, byte[] data)
        {
            string sPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + sExt);
            File.WriteAllBytes(sPath, data);
            return sPath;
        }

        [Fact]
        public void UploadedPictureIsServedBackAtItsUrl()
        {
            // EnsureWs must run, and UploadFile.NetworkServer must be set from the fixture, before
            // Upload is called.
            fx.EnsureWs();
            UploadFile.NetworkServer = fx.Net;

            // This is 300 KiB from a fixed seed, so every run uploads the same bytes. The Image
            // check accepts the file even though the bytes are not a real picture.
            var data = new byte[300 * 1024];
            new Random(7).NextBytes(data);
            string sPath = TempFile(".png", data);
            Assert.True(UploadFile.CheckUploadFileIsOk(sPath, "Image"));
            var done = new TaskCompletionSource<OssHelper.FileInfo>();
            int iLastPercent = -1;
            UploadFile.Upload(new List<OssHelper.FileInfo>() { new OssHelper.FileInfo() { FilePath = sPath, Type = "Image" } }, null,
                (result) => done.TrySetResult(result), (index, max, percent, inc, sent, total) => iLastPercent = percent, false);

            // Upload reports through callbacks. The completion source turns the result callback
            // into a task the test can wait on for up to 20 seconds.
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(20)));
            var file = done.Task.Result;
            Assert.True(file.result.bResult);
            Assert.StartsWith(NetHelper.sHttpUrl + "oss/voco/image/", file.result.Url);
            // The last progress report must be 100 percent, and the bytes served at the returned
            // URL must equal the uploaded ones.
            Assert.Equal(100, iLastPercent);
            using (var http = new HttpClient())
            {
                Assert.Equal(data, http.GetByteArrayAsync(file.result.Url).Result);
            }
        }

        [Fact]
        public void MissingFileIsRefused()
        {
            Assert.False(UploadFile.CheckUploadFileIsOk(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png"), "Image"));
        }

        [Fact]
        public void FileOfAnotherTypeIsRefused()
        {
            Assert.False(UploadFile.CheckUploadFileIsOk(TempFile(".txt", new byte[] { 1, 2, 3 }), "Video"));
        }

        [Fact]
        public void VideoLengthIsReadFromMovieHeader()
        {
            // ftyp, then moov holding an mvhd (version 0) with timescale 1000 and duration 12500.
            var mvhd = new List<byte>();
            mvhd.AddRange(new byte[] { 0, 0, 0, 108 }.Concat("mvhd"u8.ToArray()));
            // These 12 zero bytes are version, flags and the two times, so the next eight bytes
            // land on timescale 0x03E8 (1000) and duration 0x30D4 (12500).
            mvhd.AddRange(new byte[12]);
            mvhd.AddRange(new byte[] { 0, 0, 0x03, 0xE8, 0, 0, 0x30, 0xD4 });
            mvhd.AddRange(new byte[108 - mvhd.Count]);
            var mp4 = new List<byte>();
            mp4.AddRange(new byte[] { 0, 0, 0, 16 }.Concat("ftypisom"u8.ToArray()).Concat(new byte[4]));
            // moov is 116 bytes: its 8-byte header plus the 108-byte mvhd. The ftyp before it is
            // 16: header, brand and four zero bytes.
            mp4.AddRange(new byte[] { 0, 0, 0, 116 }.Concat("moov"u8.ToArray()));
            mp4.AddRange(mvhd);

            // 12500 / 1000 is 12.5 seconds, and the expected 12 shows that the length comes back
            // in whole seconds, rounded down.
            Assert.Equal(12, OssHelper.getVideoFileTime(TempFile(".mp4", mp4.ToArray())));
        }

        [Fact]
        public void AudioServiceReachesInitOkWithAudioEngineOverPipe()
        {
            var states = new BlockingCollection<AudioState>();
            AudioService.Instance.ActAudioStateChanged = (s) => states.Add(s);
            // Init gets the same guid that the engine's StartArgs carry below, along with this
            // process id.
            AudioService.Instance.Init("guid-1", true);
            // Recorded while the engine is not connected; replayed when it connects.
            AudioService.Instance.LoginRoom(10001, 20002, 30003);

            // The engine runs as its own dotnet process. Its start arguments are packed by
            // WupHelper.RspToBase64 into a single command-line argument.
            string sArg = WupHelper.RspToBase64(new StartArgs() { lProcessId = Environment.ProcessId, sGuid = "guid-1" });
            string sEngine = Path.Combine(AppContext.BaseDirectory, "VocoAudio.dll");
            using (var engine = Process.Start(new ProcessStartInfo("dotnet", $"\"{sEngine}\" {sArg}") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                try
                {
                    // The first state the engine reports must be kInitOk, within 20 seconds of
                    // starting.
                    Assert.True(states.TryTake(out var state, TimeSpan.FromSeconds(20)));
                    Assert.Equal(StateType.kInitOk, state.state);

                    // Muting the microphone must report a KVolume state with data 100, and
                    // unmuting must report data 0. Each change is awaited separately.
                    AudioService.Instance.MuteMic(true);
                    Assert.True(states.TryTake(out state, TimeSpan.FromSeconds(10)));
                    Assert.Equal(StateType.KVolume, state.state);
                    Assert.Equal(100, state.data);
                    AudioService.Instance.MuteMic(false);
                    Assert.True(states.TryTake(out state, TimeSpan.FromSeconds(10)));
                    Assert.Equal(0, state.data);
                }
                finally
                {
                    // Killing the engine in finally keeps it from outliving a failed assertion.
                    engine.Kill();
                }
            }
        }
    }
}
