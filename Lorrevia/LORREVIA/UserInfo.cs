/*
 * Carries a single int at JCE tag 0, which WriteTo writes, ReadFrom restores and Display prints.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class UserInfo : JceStruct
    {

        public UserInfo()
        {
        }

        private int _iRoomLevel;
        /// <summary>
        /// <para>用户在该频道中的角色</para>
        /// </summary>
        public int iRoomLevel
        {
            get
            {
                return this._iRoomLevel;
            }
            set
            {
                this._iRoomLevel = value;
            }
        }

        /// <summary>
        /// The int goes out at tag 0; a value of 0 is written the same way as any other.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iRoomLevel, 0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.iRoomLevel = _is.Read(this.iRoomLevel, 0, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.iRoomLevel, "iRoomLevel");
        }
    }
}
