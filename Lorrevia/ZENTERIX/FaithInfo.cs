/*
 * Serializes a faith-item name at tag 0 and the list of FaithPresenter entries that hold it at tag
 * 1. Both tags are read as optional, so an absent tag keeps the current value. The name starts as
 * an empty string, while vPresenter starts as null until it is set or read.
 */
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace ZENTERIX
{
    public sealed class FaithInfo : JceStruct
    {

        /**
     * 信物类型
     */
        private string _sFaithName = "";

        public string sFaithName
        {
            get
            {
                return this._sFaithName;
            }
            set
            {
                this._sFaithName = value;
            }
        }

        /**
     * 已拥有该信物的主播
     */
        public List<FaithPresenter> vPresenter { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.sFaithName, 0, false);
            _os.Write(this.vPresenter, 1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.sFaithName = _is.Read(this.sFaithName, 0, false);
            // The list is read with its element type given explicitly, so each entry is decoded
            // through FaithPresenter.ReadFrom.
            this.vPresenter = _is.Read<List<FaithPresenter>>(this.vPresenter, 1, false);
        }

        /// <summary>
        /// Prints both fields by name at the given indent level.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.sFaithName, "sFaithName");
            _ds.Display(this.vPresenter, "vPresenter");
        }
    }

}
