/*
 * Describes one channel of a room: its ids, type, name, unread count, forbidden flag, password
 * state and the users listed in it. Most setters go through the base class's Set or SetProperty
 * helpers, but lRoomId is a plain auto-property and does not. The password setter also keeps
 * IsHasPassword in step with the password.
 */
using System.Collections.ObjectModel;
using UICore;

namespace Voco.Models
{
    public class RoomChannelInfo : ViewModelBase
    {
        /// <summary>
        /// Plain auto-property: unlike the others, assigning it does not go through the base
        /// class's setter helpers.
        /// </summary>
        public long lRoomId
        {
            get;
            set;
        }
        private long _lChannelId;
        public long lChannelId
        {
            get => _lChannelId;
            set => Set(nameof(lChannelId), ref _lChannelId, value);
        }
        private int _iChannelType;
        public int iChannelType
        {
            get => _iChannelType;
            set => Set(nameof(iChannelType), ref _iChannelType, value);
        }
        private string _sChannelName = "";
        public string sChannelName
        {
            get => _sChannelName;
            set => Set(nameof(sChannelName), ref _sChannelName, value);
        }
        long _unRead = 0;
        public long Unreade
        {
            get => _unRead;
            set => SetProperty(ref _unRead, value);
        }
        bool _bForbidden = false;
        public bool bForbidden
        {
            get => _bForbidden;
            set => SetProperty(ref _bForbidden, value);
        }

        string _sPassword = "";
        public string sPassword
        {
            get => _sPassword;
            set
            {
                // IsHasPassword is derived here. Null or empty gives false and any other text
                // gives true, so "" gives false and "abc" gives true.
                SetProperty(ref _sPassword, value);
                if (string.IsNullOrEmpty(value))
                {
                    IsHasPassword = false;
                }
                else
                    IsHasPassword = true;
            }
        }
        bool _IsHasPassword = false;
        public bool IsHasPassword
        {
            get => _IsHasPassword;
            set => SetProperty(ref _IsHasPassword, value);
        }
        public ObservableCollection<MediaUser> vMediaUsers
        {
            get => _vMediaUsers;
            set => SetProperty(ref _vMediaUsers, value);
        }
        /// <summary>
        /// Has no initialiser, so vMediaUsers is null until a collection is assigned.
        /// </summary>
        ObservableCollection<MediaUser> _vMediaUsers;
    }
}
