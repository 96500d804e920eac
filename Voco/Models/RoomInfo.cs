/*
 * Holds a room's summary: owner and room ids, the owner's nick and avatar, name, description, two
 * images, access type, default sub-channel, member count and label. Numbers start at 0 and strings
 * start empty, so an unset room reads as id 0 rather than null. Some setters use Set with an
 * explicit property name and others use SetProperty.
 */
using UICore;

namespace Voco.Models
{
    public class RoomInfo : ViewModelBase
    {
        private long _lOwnerUid = 0;
        private long _lRoomId = 0;
        private long _lDefaultSubChannel = 0;
        private long _lTotalMember = 0;
        private int _iRoomLabel = 0;

        public long lOwnerUid
        {
            get => _lOwnerUid;
            set => Set(nameof(lOwnerUid), ref _lOwnerUid, value);
        }
        public long lRoomId
        {
            get => _lRoomId;
            set => Set(nameof(lRoomId), ref _lRoomId, value);
        }
        private string _sNick = "";
        public string sNick
        {
            get => _sNick;
            set => SetProperty(ref _sNick, value);
        }
        private string _sAvatar = "";
        public string sAvatar
        {
            get => _sAvatar;
            set => SetProperty(ref _sAvatar, value);
        }
        private string _sRoomName = "";
        public string sRoomName
        {
            get => _sRoomName;
            set => Set(nameof(sRoomName), ref _sRoomName, value);
        }
        private string _sRoomDesc = "";
        public string sRoomDesc
        {
            get => _sRoomDesc;
            set => SetProperty(ref _sRoomDesc, value);
        }
        private string _sRoomImage = "";
        public string sRoomImage
        {
            get => _sRoomImage;
            set => Set(nameof(sRoomImage), ref _sRoomImage, value);
        }
        private string _sBackRoomImage = "";
        public string sBackRoomImage
        {
            get => _sBackRoomImage;
            set => Set(nameof(sBackRoomImage), ref _sBackRoomImage, value);
        }
        /// <summary>
        /// Defaults to the public value of the ERoomAccessType enum. The field is an int, so any
        /// other number assigned is kept without being checked against the enum.
        /// </summary>
        private int _iAccessType = (int)LORREVIA.ERoomAccessType.ROOM_TYPE_PUBLIC;
        public int iAccessType
        {
            get => _iAccessType;
            set => Set(nameof(iAccessType), ref _iAccessType, value);
        }
        /// <summary>
        /// Starts at 0 like the other ids, and nothing here ties it to an existing channel.
        /// </summary>
        public long lDefaultSubChannel
        {
            get => _lDefaultSubChannel;
            set => Set(nameof(lDefaultSubChannel), ref _lDefaultSubChannel, value);
        }
        /// <summary>
        /// Member count as a long, starting at 0. Nothing here keeps it in step with any member
        /// list.
        /// </summary>
        public long lTotalMember
        {
            get => _lTotalMember;
            set => Set(nameof(lTotalMember), ref _lTotalMember, value);
        }
        public int iRoomLabel
        {
            get => _iRoomLabel;
            set => SetProperty(ref _iRoomLabel, value);
        }
    }

}
