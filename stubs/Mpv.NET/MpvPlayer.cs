// A stand-in for the Mpv.NET player (a wrapper of libmpv, mpv-1.dll), used by PelbeZa (PlayerModule)
// and Voco (Shared/Dialog/ThumeDialog.cs). It decodes and draws nothing: it keeps the loaded file,
// the play/pause/stop state, volume, speed and a position clock that runs while playing, and raises
// the player events on its own thread as the real player does. The length of a file is read from an
// mp4's movie header ('mvhd'), a local file or an http URL, without decoding; the clock stops there and
// raises MediaFinished. Other files (pictures) have no length: Duration stays zero and the clock runs
// until stopped.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Mpv.NET.Player
{
    public class MpvPlayerPositionChangedEventArgs : EventArgs
    {
        public TimeSpan NewPosition { get; }

        public MpvPlayerPositionChangedEventArgs(TimeSpan newPosition)
        {
            NewPosition = newPosition;
        }
    }

    public class MpvPlayer : IDisposable
    {
        private readonly object sync = new object();
        private Timer clock;
        private DateTime lastTick;
        private string loadedPath;

        public API.MpvAPI API { get; } = new API.MpvAPI();

        public bool AutoPlay { get; set; } = true;
        public int Volume { get; set; } = 100;
        public int Hue { get; set; }
        public string Hwdec { get; set; } = "no";
        public double Speed { get; set; } = 1.0;
        public bool IsPlaying { get; private set; }
        public int PlaylistIndex { get; private set; } = -1;
        public TimeSpan Duration { get; private set; } = TimeSpan.Zero;
        public TimeSpan Position { get; private set; } = TimeSpan.Zero;

        public event EventHandler MediaLoaded;
        public event EventHandler MediaFinished;
        public event EventHandler MediaEndedBuffering;
        public event EventHandler<MpvPlayerPositionChangedEventArgs> PositionChanged;

        /// <summary>
        /// hwnd is the window the video would be drawn in, libMpvPath the mpv library; neither is used.
        /// </summary>
        public MpvPlayer(IntPtr hwnd, string libMpvPath)
        {
            clock = new Timer(OnClock, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Loads a file or URL in place of the current one; it starts playing when AutoPlay is on.
        /// </summary>
        public void Load(string path, bool force = false)
        {
            lock (sync)
            {
                loadedPath = path;
                PlaylistIndex = 0;
                Position = TimeSpan.Zero;
                Duration = TimeSpan.Zero;
                SetPlaying(AutoPlay);
            }
            Raise(() =>
            {
                Duration = TimeSpan.FromSeconds(ReadLength(path));
                MediaLoaded?.Invoke(this, EventArgs.Empty);
                MediaEndedBuffering?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Resume()
        {
            lock (sync)
            {
                if (loadedPath != null)
                {
                    SetPlaying(true);
                }
            }
        }

        public void Pause()
        {
            lock (sync)
            {
                SetPlaying(false);
            }
        }

        /// <summary>
        /// Stops and unloads the file.
        /// </summary>
        public void Stop()
        {
            lock (sync)
            {
                SetPlaying(false);
                loadedPath = null;
                PlaylistIndex = -1;
                Position = TimeSpan.Zero;
            }
        }

        public void PlaylistClear()
        {
            lock (sync)
            {
                if (!IsPlaying)
                {
                    loadedPath = null;
                    PlaylistIndex = -1;
                }
            }
        }

        /// <summary>
        /// Seeks to a position in seconds, or by that many seconds when relative.
        /// </summary>
        public Task SeekAsync(double position, bool relative = false)
        {
            TimeSpan newPosition;
            lock (sync)
            {
                if (loadedPath == null)
                {
                    return Task.CompletedTask;
                }
                double seconds = relative ? Position.TotalSeconds + position : position;
                Position = TimeSpan.FromSeconds(Math.Max(0, seconds));
                newPosition = Position;
            }
            return Task.Run(() => PositionChanged?.Invoke(this, new MpvPlayerPositionChangedEventArgs(newPosition)));
        }

        public void Dispose()
        {
            lock (sync)
            {
                SetPlaying(false);
                clock?.Dispose();
                clock = null;
            }
        }

        private void SetPlaying(bool playing)
        {
            IsPlaying = playing;
            lastTick = DateTime.Now;
            clock?.Change(playing ? 250 : Timeout.Infinite, playing ? 250 : Timeout.Infinite);
        }

        private void OnClock(object state)
        {
            TimeSpan newPosition;
            bool finished = false;
            lock (sync)
            {
                if (!IsPlaying)
                {
                    return;
                }
                DateTime now = DateTime.Now;
                Position += TimeSpan.FromTicks((long)((now - lastTick).Ticks * Speed));
                lastTick = now;
                if (Duration > TimeSpan.Zero && Position >= Duration)
                {
                    Position = Duration;
                    SetPlaying(false);
                    finished = true;
                }
                newPosition = Position;
            }
            PositionChanged?.Invoke(this, new MpvPlayerPositionChangedEventArgs(newPosition));
            if (finished)
            {
                MediaFinished?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The length in seconds an mp4 file's 'mvhd' box gives (timescale and duration); 0 for any
        /// other file.
        /// </summary>
        private static double ReadLength(string path)
        {
            try
            {
                using (var http = new HttpClient())
                using (var reader = new BinaryReader(path.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? new MemoryStream(http.GetByteArrayAsync(path).Result) : File.OpenRead(path)))
                {
                    long end = reader.BaseStream.Length;
                    while (reader.BaseStream.Position + 8 <= end)
                    {
                        long start = reader.BaseStream.Position;
                        long size = ReadUInt32(reader);
                        string type = Encoding.ASCII.GetString(reader.ReadBytes(4));
                        if (type == "moov")
                        {
                            end = start + size;
                            continue;
                        }
                        if (type == "mvhd")
                        {
                            int version = reader.ReadByte();
                            reader.ReadBytes(version == 1 ? 19 : 11);
                            double timeScale = ReadUInt32(reader);
                            double duration = version == 1 ? (double)((ulong)ReadUInt32(reader) << 32 | ReadUInt32(reader)) : ReadUInt32(reader);
                            return timeScale == 0 ? 0 : duration / timeScale;
                        }
                        if (size < 8)
                        {
                            break;
                        }
                        reader.BaseStream.Position = start + size;
                    }
                }
            }
            catch
            {
            }
            return 0;
        }

        private static uint ReadUInt32(BinaryReader reader)
        {
            byte[] b = reader.ReadBytes(4);
            return (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
        }

        private static void Raise(Action events)
        {
            Task.Run(events);
        }
    }
}
