/*
 * Holds a user's id, nickname and avatar; lUid is a plain auto-property, so only sNick and sAvatar
 * go through SetProperty.
 */
using UICore;

namespace Voco.Models
{
    public class MediaUser : ViewModelBase
    {
        private string _sNick;
        private string _sAvatar;

        public long lUid
        {
            get;
            set;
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
    }
}
