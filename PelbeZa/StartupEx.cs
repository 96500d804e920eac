/*
 * Holds what the player receives at launch: the pipe name to connect, the initial playlist, the
 * log directory and window information, encoded under tags 0 to 3. App decodes it from the first
 * command-line argument, and MainWindow consumes it.
 */
using Wup.Jce;
using System.Collections.Generic;
using System.Text;


namespace PelbeZa
{
    public sealed class StartupEx : JceStruct
    {

        /// <summary>
        /// Empty by default; MainWindow passes it directly to PipeModule.Instance.Connect.
        /// </summary>
        private string _sPipeName = "";

        public string sPipeName
        {
            get
            {
                return _sPipeName;
            }
            set
            {
                _sPipeName = value;
            }
        }

        public List<MediaInfo> vPlayFile { get; set; }

        private string _sLogFileDir = "";

        public string sLogFileDir
        {
            get
            {
                return _sLogFileDir;
            }
            set
            {
                _sLogFileDir = value;
            }
        }

        /// <summary>
        /// MainWindow reads wndInfo.sTittle without a null check, so a decoded StartupEx must have
        /// wndInfo set.
        /// </summary>
        public WndInfo wndInfo { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(sPipeName, 0, false);
            _os.Write(vPlayFile, 1);
            _os.Write(sLogFileDir, 2, false);
            _os.Write(wndInfo, 3);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            sPipeName = _is.Read(sPipeName, 0, false);
            vPlayFile = _is.Read(vPlayFile, 1, false);
            sLogFileDir = _is.Read(sLogFileDir, 2, false);
            wndInfo = _is.Read(wndInfo, 3, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(sPipeName, "sPipeName");
            _ds.Display(vPlayFile, "vPlayFile");
            _ds.Display(sLogFileDir, "sLogFileDir");
            _ds.Display(wndInfo, "wndInfo");
        }

    }

}
