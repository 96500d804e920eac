using UICore;

namespace Voco.Models
{
    /// <summary>
    /// A picture message. dOpacity starts at 1, while TMsgVideo starts it at 0. iProgress is
    /// a double and starts at 0.
    /// </summary>
    public class TMsgImage : RoomMessageBase
    {
        private string _sPicture = "";
        private string _sThumb = "";
        private double _iProgress;
        private double _dOpacity = 1;

        public string sPicture
        {
            get => _sPicture;
            set => SetProperty(ref _sPicture, value);
        }
        public string sThumb
        {
            get => _sThumb;
            set => SetProperty(ref _sThumb, value);
        }

        public double iProgress
        {
            get
            {
                return _iProgress;
            }
            set => SetProperty(ref _iProgress, value);
        }

        public double dOpacity
        {
            get
            {
                return _dOpacity;
            }
            set => SetProperty(ref _dOpacity, value);
        }
    }
}
