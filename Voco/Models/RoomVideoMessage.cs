/*
 * Holds the state of one video message: its URL, thumbnail, upload progress and opacity. Each
 * setter goes through SetProperty, so bound views refresh when a value changes.
 */
using UICore;

namespace Voco.Models
{
    /// <summary>
    /// A video message. dOpacity starts at 0 here, not at 1 as in TMsgImage.
    /// </summary>
    public class TMsgVideo : RoomMessageBase
    {
        private string _sVideo = "";
        private string _sThumb = "";
        private double _iProgress;
        private double _dOpacity;

        public string sVideo
        {
            get => _sVideo;
            set => SetProperty(ref _sVideo, value);
        }
        public string sThumb
        {
            get => _sThumb;
            set => SetProperty(ref _sThumb, value);
        }
        /// <summary>
        /// The i prefix notwithstanding, this is a double, and it starts at 0.
        /// </summary>
        public double iProgress
        {
            get => _iProgress;
            set => SetProperty(ref _iProgress, value);
        }
        public double dOpacity
        {
            get => _dOpacity;
            set => SetProperty(ref _dOpacity, value);
        }
    }
}
