/*
 * Holds one room label: an int type, its description text and an int creation type. iCreateType
 * has no initialiser, so it starts at 0 like iType.
 */
using UICore;

namespace Voco.Models
{
    public class RoomLabelInfo : ViewModelBase
    {
        private int _iType = 0;
        private string _sDesc = "";
        private int _iCreateType;

        public int iType
        {
            get => _iType;
            set => SetProperty(ref _iType, value);
        }
        public string sDesc
        {
            get => _sDesc;
            set => SetProperty(ref _sDesc, value);
        }
        public int iCreateType
        {
            get => _iCreateType;
            set => SetProperty(ref _iCreateType, value);
        }
    }
}
