/*
 * Pairs a numeric command id with a command string as a Jce struct, using tag 0 for the id and tag
 * 1 for the string in both WriteTo and ReadFrom.
 */
using Wup.Jce;
using System.Text;


namespace PelbeZa
{
    public sealed class PlayerCommand : JceStruct
    {

        public int commandId { get; set; }

        private string _sCommand = "";

        public string sCommand
        {
            get
            {
                return _sCommand;
            }
            set
            {
                _sCommand = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(commandId, 0);
            _os.Write(sCommand, 1, false);
        }

        /// <summary>
        /// A missing tag leaves the prior value, so a new instance decodes to 0 and an empty
        /// string.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            commandId = _is.Read(commandId, 0, false);
            sCommand = _is.Read(sCommand, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(commandId, "commandId");
            _ds.Display(sCommand, "sCommand");
        }

    }

}
