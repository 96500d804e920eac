/*
 * Holds a thumbnail URL and a video flag; bIsVideo starts true, so an item counts as a video until
 * it is set otherwise.
 */
using UICore;

namespace Voco.Models
{
    public class MediaThumbItem : ViewModelBase
    {
        private string _sThumbUrl = "";
        public string sThumbUrl
        {
            get => _sThumbUrl;
            set => SetProperty(ref _sThumbUrl, value);
        }
        private bool _bIsVideo = true;
        public bool bIsVideo
        {
            get => _bIsVideo;
            set => SetProperty(ref _bIsVideo, value);
        }
    }
}
