/*
 * Holds one room member as TRoomUser, with uid, role, nick, avatar and online state. Every setter
 * goes through SetProperty, and all the numbers start at 0.
 */
using UICore;

namespace Voco.Models
{
    public class TRoomUser : ViewModelBase
    {
        long _lUid = 0;
        int _iRole = 0;
        private string _sNick = "";
        private string _sAvatar = "";
        int _iOnline = 0;

        public long lUid
        {
            get => _lUid;
            set => SetProperty(ref _lUid, value);
        }
        public int iRole
        {
            get => _iRole;
            set => SetProperty(ref _iRole, value);
        }

        public string sNick
        {
            get => _sNick;
            set => SetProperty(ref _sNick, value);
        }
        public string sAvatar
        {
            get => _sAvatar;
            set => SetProperty(ref _sAvatar, value);
        }
        /// <summary>
        /// Online state is kept as an int rather than a bool and starts at 0.
        /// </summary>
        public int iOnline
        {
            get => _iOnline;
            set => SetProperty(ref _iOnline, value);
        }
    }
}
