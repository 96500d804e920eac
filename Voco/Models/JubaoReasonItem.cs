/*
 * Pairs a numeric code with its reason text; both setters pass the property name explicitly to the
 * base class's Set helper.
 */
using UICore;

namespace Voco.Models
{
    public class JubaoReasonItem : ViewModelBase
    {
        private int _iCode = 0;
        public int iCode
        {
            get => _iCode;
            set => Set(nameof(iCode), ref _iCode, value);
        }

        private string _sReasone = "";
        public string sReasone
        {
            get => _sReasone;
            set => Set(nameof(sReasone), ref _sReasone, value);
        }
    }
}
