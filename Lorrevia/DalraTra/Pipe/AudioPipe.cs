using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace DalraTra.Pipe.Audio
{
    /// <summary>
    /// One packet on the audio pipe: the pack type (PrimaryPackType), the type name of the struct in
    /// vData, and that struct encoded.
    /// </summary>
    public class PrimaryProtocol : JceStruct
    {
        public int iUrl { get; set; }
        public string sSecPck { get; set; } = "";
        public List<byte> vData { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iUrl, 0);
            _os.Write(this.sSecPck, 1);
            _os.Write(this.vData, 2);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.iUrl = _is.Read(this.iUrl, 0, false);
            this.sSecPck = _is.Read(this.sSecPck, 1, false);
            this.vData = _is.Read(this.vData, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.iUrl, "iUrl");
            _ds.Display(this.sSecPck, "sSecPck");
            _ds.Display(this.vData, "vData");
        }
    }

    /// <summary>
    /// An audio message: ServiceMsgType towards the audio process, ClientMsgType from it; vData is
    /// the message's struct encoded (LoginRoom, CommonStruct), empty when it has none.
    /// </summary>
    public class AudioMsg : JceStruct
    {
        public int iMsgType { get; set; }
        public List<byte> vData { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iMsgType, 0);
            _os.Write(this.vData, 1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.iMsgType = _is.Read(this.iMsgType, 0, false);
            this.vData = _is.Read(this.vData, 1, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.iMsgType, "iMsgType");
            _ds.Display(this.vData, "vData");
        }
    }

    /// <summary>
    /// The voice room to log the audio process into.
    /// </summary>
    public class LoginRoom : JceStruct
    {
        public long lUid { get; set; }
        public long lRoomid { get; set; }
        public long lSessionid { get; set; }
        public int iAppId { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lUid, 0);
            _os.Write(this.lRoomid, 1);
            _os.Write(this.lSessionid, 2);
            _os.Write(this.iAppId, 3);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lUid = _is.Read(this.lUid, 0, false);
            this.lRoomid = _is.Read(this.lRoomid, 1, false);
            this.lSessionid = _is.Read(this.lSessionid, 2, false);
            this.iAppId = _is.Read(this.iAppId, 3, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lUid, "lUid");
            _ds.Display(this.lRoomid, "lRoomid");
            _ds.Display(this.lSessionid, "lSessionid");
            _ds.Display(this.iAppId, "iAppId");
        }
    }

    /// <summary>
    /// A single integer: a volume, a switch (1 on, 0 off), a login state or a link statistic.
    /// </summary>
    public class CommonStruct : JceStruct
    {
        public int iData { get; set; }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iData, 0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.iData = _is.Read(this.iData, 0, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.iData, "iData");
        }
    }

    /// <summary>
    /// The audio process's start argument (Base64 of this struct): the client's process id, which
    /// names the pipe VocoAudioService{lProcessId}, the device guid and the log places.
    /// </summary>
    public class StartArgs : JceStruct
    {
        public long lProcessId { get; set; }
        public string sGuid { get; set; } = "";
        public string sSdkLogPath { get; set; } = "";
        public int iUploadDump { get; set; }
        public string sModuleLogPath { get; set; } = "";

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.lProcessId, 0);
            _os.Write(this.sGuid, 1);
            _os.Write(this.sSdkLogPath, 2);
            _os.Write(this.iUploadDump, 3);
            _os.Write(this.sModuleLogPath, 4);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.lProcessId = _is.Read(this.lProcessId, 0, false);
            this.sGuid = _is.Read(this.sGuid, 1, false);
            this.sSdkLogPath = _is.Read(this.sSdkLogPath, 2, false);
            this.iUploadDump = _is.Read(this.iUploadDump, 3, false);
            this.sModuleLogPath = _is.Read(this.sModuleLogPath, 4, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lProcessId, "lProcessId");
            _ds.Display(this.sGuid, "sGuid");
            _ds.Display(this.sSdkLogPath, "sSdkLogPath");
            _ds.Display(this.iUploadDump, "iUploadDump");
            _ds.Display(this.sModuleLogPath, "sModuleLogPath");
        }
    }
}
