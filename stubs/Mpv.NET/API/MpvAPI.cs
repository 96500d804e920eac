// A stand-in for the Mpv.NET low-level API (libmpv commands), used by Voco's ThumeDialog through
// MpvPlayer.API. Nothing is drawn, so there are no overlays or other mpv state for a command to change.
using System;

namespace Mpv.NET.API
{
    public class MpvAPI
    {
        /// <summary>
        /// Runs an mpv command given as its name and arguments.
        /// </summary>
        public void Command(params string[] args)
        {
            if (args == null || args.Length == 0)
            {
                throw new ArgumentException("command name missing", nameof(args));
            }
        }
    }
}
