/*
 * Declares the websocket command set and the JCE structs sent over it. A WebSocketCommand frame
 * carries an int command type whose values are listed in EWebSocketCommandType, a request id, and
 * the payload bytes in vData. The other structs are payload shapes: a push message with its own
 * byte body, an account notice string, a launch request that nests WSDeviceInfo, and a config
 * request that nests a LORREVIA.UserId and a string map. Each writes its fields by tag and reads
 * them back as optional, keeping the current value when a tag is missing. WSLaunchRsp and
 * GetConfigRsp have no fields.
 */
#pragma warning disable 1591

namespace ZENTERIX
{
    /// <summary>
    /// websocket命令类型. Values are this client's own numbering; client and server must use the
    /// same.
    /// </summary>
    public enum EWebSocketCommandType
    {
        /// <summary>
        /// iCmdType stores these as a plain int, so a received number outside this list still
        /// decodes; casting it back gives an enum value with no name.
        /// </summary>
        EWSCmdC2S_HeartBeatReq = 1,
        EWSCmdC2S_VerifyCookieReq = 2,
        EWSCmdC2S_VerifyZenterixTokenReq = 3,
        EWSCmdC2S_UNVerifyReq = 4,
        EWSCmdC2S_RegisterGroupReq = 5,
        EWSCmdC2S_UnRegisterGroupReq = 6,
        EWSCmdS2C_RegisterGroupRsp = 7,
        EWSCmdS2C_UnRegisterGroupRsp = 8,
        EWSCmdS2C_Msg = 9,
        EWSCmdS2C_MsgPush_V2 = 10,
        EWSCmd_GetMsgReq = 11,
        EWSCmd_GetMsgRsp = 12
    }

    /// <summary>
    /// websocket命令
    /// </summary>
    public sealed class WebSocketCommand : Wup.Jce.JceStruct
    {
        /// <summary>
        /// 命令类型 EWebSocketCommandType
        /// </summary>
        private int _iCmdType = 0;
        /// <summary>
        /// Held as int rather than as the enum, so frames decode whatever number the peer sends;
        /// compare it with a cast EWebSocketCommandType.
        /// </summary>
        public int iCmdType
        {
            get { return _iCmdType; }
            set { _iCmdType = value; }
        }

        /// <summary>
        /// 请求ID, 响应原样返回
        /// </summary>
        private long _lRequestId = 0L;
        /// <summary>
        /// A long at tag 1; a response with the same id can be matched to its request.
        /// </summary>
        public long lRequestId
        {
            get { return _lRequestId; }
            set { _lRequestId = value; }
        }

        /// <summary>
        /// 命令数据
        /// </summary>
        public System.Collections.Generic.List<byte> vData { get; set; }

        #region Serialization and deserialization
        /// <summary>
        /// One frame on the websocket: the command type, the request id and the encoded payload.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            // Type first, then id, then payload; the tags 0, 1 and 2 identify them, so a reader
            // does not depend on the write order.
            _os.Write(this.iCmdType, 0);
            _os.Write(this.lRequestId, 1);
            _os.Write(this.vData, 2);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // Both scalar reads fall back to the current value, 0 on a new frame, when their tag
            // is missing.
            this.iCmdType = _is.Read(this.iCmdType, 0, false);
            this.lRequestId = _is.Read(this.lRequestId, 1, false);
            // vData has no initializer, so on a new instance the fallback handed to Read is null;
            // code reading vData should allow for a null payload.
            this.vData = _is.Read(this.vData, 2, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.iCmdType, "iCmdType");
            _ds.Display(this.lRequestId, "lRequestId");
            _ds.Display(this.vData, "vData");
        }
    }

    /// <summary>
    /// 推送消息
    /// </summary>
    public sealed class WSPushMessage : Wup.Jce.JceStruct
    {
        /// <summary>
        /// url uir
        /// </summary>
        private long _iUri = 0L;
        /// <summary>
        /// iUri is declared long despite its prefix; the peer's tag 0 must also be a 64-bit
        /// integer.
        /// </summary>
        public long iUri
        {
            get { return _iUri; }
            set { _iUri = value; }
        }

        /// <summary>
        /// 消息ID
        /// </summary>
        private long _lMsgId = 0L;
        public long lMsgId
        {
            get { return _lMsgId; }
            set { _lMsgId = value; }
        }

        /// <summary>
        /// body
        /// </summary>
        public System.Collections.Generic.List<byte> sMsg { get; set; }

        #region Serialization and deserialization
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.iUri, 0);
            _os.Write(this.lMsgId, 1);
            // sMsg here is a byte list, the raw body, unlike ZenteRixUdbNotify.sMsg, which is a
            // string.
            _os.Write(this.sMsg, 2);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.iUri = _is.Read(this.iUri, 0, false);
            this.lMsgId = _is.Read(this.lMsgId, 1, false);
            // Like vData, sMsg has no initializer, so a new instance passes null as its fallback.
            this.sMsg = _is.Read(this.sMsg, 2, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.iUri, "iUri");
            _ds.Display(this.lMsgId, "lMsgId");
            _ds.Display(this.sMsg, "sMsg");
        }
    }

    /// <summary>
    /// 账号通知
    /// </summary>
    public sealed class ZenteRixUdbNotify : Wup.Jce.JceStruct
    {
        /// <summary>
        /// 通知内容
        /// </summary>
        private string _sMsg = "";
        public string sMsg
        {
            get { return _sMsg; }
            set { _sMsg = value; }
        }

        #region Serialization and deserialization
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            // The notice is one string at tag 0 and nothing else.
            _os.Write(this.sMsg, 0, false);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.sMsg = _is.Read(this.sMsg, 0, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.sMsg, "sMsg");
        }
    }

    /// <summary>
    /// 设备信息
    /// </summary>
    public sealed class WSDeviceInfo : Wup.Jce.JceStruct
    {
        /// <summary>
        /// 机器码
        /// </summary>
        private string _sMId = "";
        public string sMId
        {
            get { return _sMId; }
            set { _sMId = value; }
        }

        #region Serialization and deserialization
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            // The machine code is the only field; it is written as a string at tag 0.
            _os.Write(this.sMId, 0, false);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.sMId = _is.Read(this.sMId, 0, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.sMId, "sMId");
        }
    }

    /// <summary>
    /// websocket启动请求
    /// </summary>
    public sealed class WSLaunchReq : Wup.Jce.JceStruct
    {
        /// <summary>
        /// 设备信息
        /// </summary>
        public ZENTERIX.WSDeviceInfo tDeviceInfo { get; set; }

        /// <summary>
        /// UA
        /// </summary>
        private string _sUA = "";
        public string sUA
        {
            get { return _sUA; }
            set { _sUA = value; }
        }

        /// <summary>
        /// guid
        /// </summary>
        private string _sGuid = "";
        public string sGuid
        {
            get { return _sGuid; }
            set { _sGuid = value; }
        }

        #region Serialization and deserialization
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            // The nested device struct goes at tag 0; tDeviceInfo has no initializer, so it is
            // null until assigned.
            _os.Write(this.tDeviceInfo, 0);
            _os.Write(this.sUA, 1, false);
            _os.Write(this.sGuid, 2, false);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // A nested struct is read with the current tDeviceInfo as its fallback, which is null
            // on a new request.
            this.tDeviceInfo = _is.Read(this.tDeviceInfo, 0, false);
            this.sUA = _is.Read(this.sUA, 1, false);
            this.sGuid = _is.Read(this.sGuid, 2, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tDeviceInfo, "tDeviceInfo");
            _ds.Display(this.sUA, "sUA");
            _ds.Display(this.sGuid, "sGuid");
        }
    }

    /// <summary>
    /// websocket启动响应
    /// </summary>
    public sealed class WSLaunchRsp : Wup.Jce.JceStruct
    {
        #region Serialization and deserialization
        /// <summary>
        /// No fields: the launch response carries nothing beyond the frame that holds it.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
        }
    }

    /// <summary>
    /// 获取配置请求
    /// </summary>
    public sealed class GetConfigReq : Wup.Jce.JceStruct
    {
        /// <summary>
        /// UserId
        /// </summary>
        public LORREVIA.UserId tId { get; set; }

        /// <summary>
        /// 配置变量
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> mpVariable { get; set; }

        #region Serialization and deserialization
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            // tId is a nested struct and mpVariable a string-to-string map; neither has an
            // initializer, so both are null until set.
            _os.Write(this.tId, 0);
            _os.Write(this.mpVariable, 1);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.tId = _is.Read(this.tId, 0, false);
            // On a new request both fallbacks passed here are null, so a decoded request may lack
            // the user id or the map.
            this.mpVariable = _is.Read(this.mpVariable, 1, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.mpVariable, "mpVariable");
        }
    }

    /// <summary>
    /// 获取配置响应
    /// </summary>
    public sealed class GetConfigRsp : Wup.Jce.JceStruct
    {
        #region Serialization and deserialization
        /// <summary>
        /// No fields: receiving this struct carries no config values in it.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
        }
    }
}
