/*
 * A room message that carries text in sContent, which starts empty rather than null.
 */
using UICore;

namespace Voco.Models
{
    public class TMsgText : RoomMessageBase
    {
        private string _sContent = "";
        public string sContent
        {
            get => _sContent;
            set => SetProperty(ref _sContent, value);
        }
    }
}
