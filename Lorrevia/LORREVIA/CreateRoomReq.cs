/*
 * Request payload with a nested UserId, a room name, an image string, two int codes and a
 * description, written as JCE tags 0 to 5. WriteTo and ReadFrom walk the tags in the same order
 * and Display prints them by name. The four strings start empty and tId starts null, so only tId
 * has no value until it is assigned or decoded.
 */
using System.Text;
using Wup.Jce;
namespace LORREVIA
{
    public sealed class CreateRoomReq : JceStruct
    {

        public CreateRoomReq()
        {
        }

        /// <summary>
        /// <para>用户id</para>
        /// </summary>
        public UserId tId { get; set; }


        private string _sRoomName = "";
        /// <summary>
        /// <para>房间名称</para>
        /// </summary>
        public string sRoomName
        {
            get
            {
                return this._sRoomName;
            }
            set
            {
                this._sRoomName = value;
            }
        }


        private string _sRoomImage = "";
        /// <summary>
        /// <para>房间头像</para>
        /// </summary>
        public string sRoomImage
        {
            get
            {
                return this._sRoomImage;
            }
            set
            {
                this._sRoomImage = value;
            }
        }

        /// <summary>
        /// An int code at tag 3; it is the first of two adjacent int fields.
        /// </summary>
        private int _iAccessType;
        /// <summary>
        /// <para>访问类型</para>
        /// </summary>
        public int iAccessType
        {
            get
            {
                return this._iAccessType;
            }
            set
            {
                this._iAccessType = value;
            }
        }

        /// <summary>
        /// Tag 4 follows iAccessType at tag 3 with the same int type, so a swap of the two tags
        /// between peers would decode without error and exchange their meanings.
        /// </summary>
        private int _iLabelType;
        /// <summary>
        /// <para>房间标签类型</para>
        /// </summary>
        public int iLabelType
        {
            get
            {
                return this._iLabelType;
            }
            set
            {
                this._iLabelType = value;
            }
        }


        private string _sDesc = "";
        /// <summary>
        /// <para>房间描述</para>
        /// </summary>
        public string sDesc
        {
            get
            {
                return this._sDesc;
            }
            set
            {
                this._sDesc = value;
            }
        }

        /// <summary>
        /// Strings and ints alternate here; each keeps its own tag, so the order of these calls can
        /// change but the tag numbers cannot.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tId, 0);
            _os.Write(this.sRoomName, 1, false);
            _os.Write(this.sRoomImage, 2, false);
            _os.Write(this.iAccessType, 3);
            _os.Write(this.iLabelType, 4);
            _os.Write(this.sDesc, 5, false);
        }

        /// <summary>
        /// Reads the nested UserId through Read&lt;UserId&gt;, then the strings and ints with their
        /// own overloads, each at the tag WriteTo used.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.tId = _is.Read<UserId>(this.tId, 0, false);
            this.sRoomName = _is.Read(this.sRoomName, 1, false);
            this.sRoomImage = _is.Read(this.sRoomImage, 2, false);
            this.iAccessType = _is.Read(this.iAccessType, 3, false);
            this.iLabelType = _is.Read(this.iLabelType, 4, false);
            this.sDesc = _is.Read(this.sDesc, 5, false);
        }

        /// <summary>
        /// Display&lt;UserId&gt; renders the nested user structure under the label tId.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display<UserId>(this.tId, "tId");
            _ds.Display(this.sRoomName, "sRoomName");
            _ds.Display(this.sRoomImage, "sRoomImage");
            _ds.Display(this.iAccessType, "iAccessType");
            _ds.Display(this.iLabelType, "iLabelType");
            _ds.Display(this.sDesc, "sDesc");
        }
    }
}
