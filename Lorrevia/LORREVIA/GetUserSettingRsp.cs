/*
 * Response struct carrying an int-to-int dictionary mpSetting as JCE tag 0, written, read and
 * displayed under that tag.
 */
using System.Text;
using System.Collections.Generic;
namespace LORREVIA
{
    public sealed class GetUserSettingRsp : Wup.Jce.JceStruct
    {
        /// <summary>
        /// No initializer, so the map is null on a new instance until ReadFrom or a caller fills
        /// it; both keys and values are plain ints.
        /// </summary>
        public Dictionary <int, int> mpSetting
        {
            get;
            set;
        }  
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.mpSetting, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.mpSetting = _is.Read(this.mpSetting, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.mpSetting, "mpSetting");

        }
    }

}
