#pragma warning disable 1591

namespace ZENTERIX
{
    /// <summary>
    /// 域名解析信息
    /// </summary>
    public sealed class HttpDnsItem : Wup.Jce.JceStruct
    {
        /// <summary>
        /// IP列表
        /// </summary>
        public System.Collections.Generic.List<System.String> vIp { get; set; }

        /// <summary>
        /// 过期时间戳
        /// </summary>
        private long _iExpireTime = 0L;
        /// <summary>
        /// Expiry timestamp carried under tag 1, between the IPv4 list (tag 0) and the IPv6 list
        /// (tag 2); on a fresh instance it is 0.
        /// </summary>
        public long iExpireTime
        {
            get { return _iExpireTime; }
            set { _iExpireTime = value; }
        }

        /// <summary>
        /// IPv6列表
        /// </summary>
        public System.Collections.Generic.List<System.String> vIpv6 { get; set; }

        #region Serialization and deserialization
        /// <summary>
        /// Writes the fields in tag order 0, 1, 2; these tags must mirror ReadFrom, or a round trip
        /// would put values into the wrong properties.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.vIp, 0);
            _os.Write(this.iExpireTime, 1);
            _os.Write(this.vIpv6, 2);
        }

        /// <summary>
        /// Each Read passes the property's current value with false, marking the tag as optional,
        /// so a missing tag does not throw and the property keeps its prior value; a fresh instance
        /// therefore ends with null lists and a zero timestamp for absent tags.
        /// </summary>
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.vIp = _is.Read(this.vIp, 0, false);
            this.iExpireTime = _is.Read(this.iExpireTime, 1, false);
            this.vIpv6 = _is.Read(this.vIpv6, 2, false);
        }
        #endregion

        /// <summary>
        /// Produces an indented, field-named text dump at the given nesting level through
        /// JceDisplayer; it is for inspection only and has no effect on the wire format.
        /// </summary>
        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.vIp, "vIp");
            _ds.Display(this.iExpireTime, "iExpireTime");
            _ds.Display(this.vIpv6, "vIpv6");
        }
    }

    /// <summary>
    /// 域名解析请求
    /// </summary>
    public sealed class QueryHttpDnsReq : Wup.Jce.JceStruct
    {
        /// <summary>
        /// 用户uid
        /// </summary>
        private long _lUid = 0L;
        /// <summary>
        /// User id under tag 0; zero both on a new instance and when incoming data omits the tag.
        /// </summary>
        public long lUid
        {
            get { return _lUid; }
            set { _lUid = value; }
        }

        /// <summary>
        /// User-Agent
        /// </summary>
        private string _sUA = "";
        /// <summary>
        /// String fields in this request start as empty strings rather than null, while the domain
        /// list under tag 2 has no initializer and stays null until assigned.
        /// </summary>
        public string sUA
        {
            get { return _sUA; }
            set { _sUA = value; }
        }

        /// <summary>
        /// 请求解析的域名
        /// </summary>
        public System.Collections.Generic.List<System.String> vDomain { get; set; }

        /// <summary>
        /// 应用来源
        /// </summary>
        private string _sAppSrc = "";
        public string sAppSrc
        {
            get { return _sAppSrc; }
            set { _sAppSrc = value; }
        }

        /// <summary>
        /// 终端IP, ipv4或ipv6地址
        /// </summary>
        private string _sClientIp = "";
        public string sClientIp
        {
            get { return _sClientIp; }
            set { _sClientIp = value; }
        }

        /// <summary>
        /// IP地址类型
        /// </summary>
        private int _iIpStack = 0;
        /// <summary>
        /// This struct attaches no meaning to the values of this selector; it only carries the int
        /// under tag 5.
        /// </summary>
        public int iIpStack
        {
            get { return _iIpStack; }
            set { _iIpStack = value; }
        }

        /// <summary>
        /// 查询类型
        /// </summary>
        private int _iIpType = 0;
        /// <summary>
        /// Query-type selector, carried as a plain int under tag 6 right after iIpStack under tag
        /// 5.
        /// </summary>
        public int iIpType
        {
            get { return _iIpType; }
            set { _iIpType = value; }
        }

        #region Serialization and deserialization
        /// <summary>
        /// Emits all seven fields as tags 0 through 6; adding a field means choosing an unused tag
        /// and adding it to WriteTo, ReadFrom and Display together.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.lUid, 0);
            _os.Write(this.sUA, 1, false);
            _os.Write(this.vDomain, 2);
            _os.Write(this.sAppSrc, 3, false);
            _os.Write(this.sClientIp, 4, false);
            _os.Write(this.iIpStack, 5);
            _os.Write(this.iIpType, 6);
        }

        /// <summary>
        /// Reads tags 0 through 6, each optional, so a partial message still deserializes with
        /// absent fields left at their prior values.
        /// </summary>
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.lUid = _is.Read(this.lUid, 0, false);
            this.sUA = _is.Read(this.sUA, 1, false);
            this.vDomain = _is.Read(this.vDomain, 2, false);
            this.sAppSrc = _is.Read(this.sAppSrc, 3, false);
            this.sClientIp = _is.Read(this.sClientIp, 4, false);
            this.iIpStack = _is.Read(this.iIpStack, 5, false);
            this.iIpType = _is.Read(this.iIpType, 6, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            // The names given here are labels in the dump only; renaming them does not change
            // serialization.
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.lUid, "lUid");
            _ds.Display(this.sUA, "sUA");
            _ds.Display(this.vDomain, "vDomain");
            _ds.Display(this.sAppSrc, "sAppSrc");
            _ds.Display(this.sClientIp, "sClientIp");
            _ds.Display(this.iIpStack, "iIpStack");
            _ds.Display(this.iIpType, "iIpType");
        }
    }

    /// <summary>
    /// 域名解析响应
    /// </summary>
    public sealed class QueryHttpDnsRsp : Wup.Jce.JceStruct
    {
        /// <summary>
        /// 域名和解析IP对
        /// </summary>
        public System.Collections.Generic.Dictionary<System.String, ZENTERIX.HttpDnsItem> mDomain2Ip { get; set; }

        #region Serialization and deserialization
        /// <summary>
        /// The whole domain-to-answer map goes out as one map field under tag 0, each value being a
        /// nested HttpDnsItem serialized through its own WriteTo.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.mDomain2Ip, 0);
        }

        /// <summary>
        /// When tag 0 is absent the map keeps its current value, which is null on a new response,
        /// so consumers should check it before looking up a domain.
        /// </summary>
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.mDomain2Ip = _is.Read(this.mDomain2Ip, 0, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.mDomain2Ip, "mDomain2Ip");
        }
    }

    /// <summary>
    /// 消息项
    /// </summary>
    public sealed class WSMsgItem : Wup.Jce.JceStruct
    {
        /// <summary>
        /// url uir
        /// </summary>
        private long _iUri = 0L;
        public long iUri
        {
            get { return _iUri; }
            set { _iUri = value; }
        }

        /// <summary>
        /// body
        /// </summary>
        public System.Collections.Generic.List<byte> sMsg { get; set; }

        /// <summary>
        /// 消息key 客户端生成 服务端原样返回
        /// </summary>
        private long _lMsgId = 0L;
        /// <summary>
        /// Message id under tag 2; per its summary the client generates it and the server returns
        /// it unchanged, which lets a reply be matched to the message that caused it.
        /// </summary>
        public long lMsgId
        {
            get { return _lMsgId; }
            set { _lMsgId = value; }
        }

        #region Serialization and deserialization
        /// <summary>
        /// Body bytes are written as a List&lt;byte&gt; under tag 1, between the identifier (tag 0)
        /// and the message id (tag 2), matching the order read back in ReadFrom.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.iUri, 0);
            _os.Write(this.sMsg, 1);
            _os.Write(this.lMsgId, 2);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.iUri = _is.Read(this.iUri, 0, false);
            this.sMsg = _is.Read(this.sMsg, 1, false);
            this.lMsgId = _is.Read(this.lMsgId, 2, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.iUri, "iUri");
            _ds.Display(this.sMsg, "sMsg");
            _ds.Display(this.lMsgId, "lMsgId");
        }
    }

    /// <summary>
    /// 消息列表
    /// </summary>
    public sealed class WSPushMessage_V2 : Wup.Jce.JceStruct
    {
        /// <summary>
        /// 消息组 ID用于标识一组消息 避免排序问题
        /// </summary>
        private string _sGroupId = "";
        /// <summary>
        /// Group id under tag 0 that ties the items of one push together; it starts as an empty
        /// string rather than null.
        /// </summary>
        public string sGroupId
        {
            get { return _sGroupId; }
            set { _sGroupId = value; }
        }

        /// <summary>
        /// 消息
        /// </summary>
        public System.Collections.Generic.List<ZENTERIX.WSMsgItem> vMsgItem { get; set; }

        #region Serialization and deserialization
        /// <summary>
        /// The item list under tag 1 is written as a sequence of nested WSMsgItem structs, each
        /// through its own WriteTo, so the order of vMsgItem is carried on the wire.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.sGroupId, 0, false);
            _os.Write(this.vMsgItem, 1);
        }

        /// <summary>
        /// A message without tag 1 leaves vMsgItem as it was, which is null on a new instance.
        /// </summary>
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.sGroupId = _is.Read(this.sGroupId, 0, false);
            this.vMsgItem = _is.Read(this.vMsgItem, 1, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.sGroupId, "sGroupId");
            _ds.Display(this.vMsgItem, "vMsgItem");
        }
    }
}
namespace OblaRa
{
    ///////////////////////////////////////////////////////////
    /// <summary>
    /// 主进程与Pipe进程通道结构
    /// </summary>
    public sealed class PipeProtocol : Wup.Jce.JceStruct
    {
        private long _lUri = 0L;
        /// <summary>
        /// PipeProtocol, SecBusiness and SecTafPush share this exact layout, a long code under tag
        /// 0 and a byte list under tag 1, so bytes written by one of them decode into any of the
        /// others.
        /// </summary>
        public long lUri
        {
            get { return _lUri; }
            set { _lUri = value; }
        }

        /// <summary>
        /// Raw payload bytes; as an auto-property without an initializer it is null until assigned
        /// or read.
        /// </summary>
        public System.Collections.Generic.List<byte> vData { get; set; }

        #region Serialization and deserialization
        /// <summary>
        /// Writes the code first and then the payload; both tags must match those in ReadFrom.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.lUri, 0);
            _os.Write(this.vData, 1);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.lUri = _is.Read(this.lUri, 0, false);
            this.vData = _is.Read(this.vData, 1, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.lUri, "lUri");
            _ds.Display(this.vData, "vData");
        }
    }

    /// <summary>
    /// 安全模块统用包
    /// </summary>
    public sealed class SecBusiness : Wup.Jce.JceStruct
    {
        /// <summary>
        /// Same two-field layout as PipeProtocol: long code under tag 0, byte list under tag 1.
        /// </summary>
        private long _lUri = 0L;
        public long lUri
        {
            get { return _lUri; }
            set { _lUri = value; }
        }

        public System.Collections.Generic.List<byte> vData { get; set; }

        #region Serialization and deserialization
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.lUri, 0);
            _os.Write(this.vData, 1);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.lUri = _is.Read(this.lUri, 0, false);
            this.vData = _is.Read(this.vData, 1, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.lUri, "lUri");
            _ds.Display(this.vData, "vData");
        }
    }

    /// <summary>
    /// 安全模块心跳结构
    /// </summary>
    public sealed class SecHeartBeat : Wup.Jce.JceStruct
    {
        /// <summary>
        /// A single int under tag 0 is this struct's only content; if the tag is missing, ReadFrom
        /// leaves it at its current value, 0 on a new instance.
        /// </summary>
        private int _iCode = 0;
        public int iCode
        {
            get { return _iCode; }
            set { _iCode = value; }
        }

        #region Serialization and deserialization
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.iCode, 0);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.iCode = _is.Read(this.iCode, 0, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.iCode, "iCode");
        }
    }

    /// <summary>
    /// 安全模块Push结构
    /// </summary>
    public sealed class SecTafPush : Wup.Jce.JceStruct
    {
        /// <summary>
        /// Layout identical to PipeProtocol and SecBusiness: long code under tag 0, byte list under
        /// tag 1.
        /// </summary>
        private long _lUri = 0L;
        public long lUri
        {
            get { return _lUri; }
            set { _lUri = value; }
        }

        public System.Collections.Generic.List<byte> vData { get; set; }

        #region Serialization and deserialization
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.lUri, 0);
            _os.Write(this.vData, 1);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.lUri = _is.Read(this.lUri, 0, false);
            this.vData = _is.Read(this.vData, 1, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.lUri, "lUri");
            _ds.Display(this.vData, "vData");
        }
    }

    /// <summary>
    /// 安全模块请求结构
    /// </summary>
    public sealed class SecTafReq : Wup.Jce.JceStruct
    {
        /// <summary>
        /// Request id under tag 0; unlike the lUri envelopes, tag 0 is an int here rather than a
        /// long.
        /// </summary>
        private int _iReqId = 0;
        public int iReqId
        {
            get { return _iReqId; }
            set { _iReqId = value; }
        }

        private int _iReqMode = 0;
        public int iReqMode
        {
            get { return _iReqMode; }
            set { _iReqMode = value; }
        }

        public System.Collections.Generic.List<byte> vData { get; set; }

        #region Serialization and deserialization
        /// <summary>
        /// Writes id, mode and payload as tags 0, 1 and 2, the same order ReadFrom uses.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.iReqId, 0);
            _os.Write(this.iReqMode, 1);
            _os.Write(this.vData, 2);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.iReqId = _is.Read(this.iReqId, 0, false);
            this.iReqMode = _is.Read(this.iReqMode, 1, false);
            this.vData = _is.Read(this.vData, 2, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.iReqId, "iReqId");
            _ds.Display(this.iReqMode, "iReqMode");
            _ds.Display(this.vData, "vData");
        }
    }

    /// <summary>
    /// 安全模块回包结构
    /// </summary>
    public sealed class SecTafRsp : Wup.Jce.JceStruct
    {
        /// <summary>
        /// Result code under tag 0, followed by the reply payload under tag 1.
        /// </summary>
        private int _iCode = 0;
        public int iCode
        {
            get { return _iCode; }
            set { _iCode = value; }
        }

        public System.Collections.Generic.List<byte> vData { get; set; }

        #region Serialization and deserialization
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.iCode, 0);
            _os.Write(this.vData, 1);
        }

        /// <summary>
        /// Both tags are optional, so a reply carrying only a code leaves vData unchanged, which is
        /// null on a new instance.
        /// </summary>
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.iCode = _is.Read(this.iCode, 0, false);
            this.vData = _is.Read(this.vData, 1, false);
        }
        #endregion

        /// <summary>
        /// Field names here label the debug dump only and do not affect the encoded bytes.
        /// </summary>
        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.iCode, "iCode");
            _ds.Display(this.vData, "vData");
        }
    }
}
#pragma warning restore 1591
