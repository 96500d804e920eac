/*
 * Declares message structs for websocket authentication, group registration and channel state, all
 * encoded with Jce tags. Every class derives from JceStruct and has the same three methods.
 * WriteTo writes each field under a numeric tag. ReadFrom reads the same tags back as optional,
 * passing in the field's current value. Display prints the fields by name through JceDisplayer.
 * Encoding and decoding stay symmetric only while each field uses the same tag in both methods.
 * UserId is the identity given to NetHelper.VerifyToken and UnverifyToken, which log its lUid, and
 * both verify request classes nest it under tag 0.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Wup.Jce;

namespace LORREVIA
{
    /// <summary>
    /// webview代理进程返回迁移房间owner接口
    /// </summary>
    public sealed class TransferRoomOwnerRsp: Wup.Jce.JceStruct
    {
        public TransferRoomOwnerRsp() { }
        private int _iRetCode = default(int);
        public int iRetCode
        {
            get
            {
                return _iRetCode;
            }
            set
            {
                _iRetCode = value;
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null, so WriteTo has a string to encode when no
        /// error text was set.
        /// </summary>
        private string _sErrMsg = "";

        public string sErrMsg
        {
            get
            {
                return _sErrMsg;
            }
            set
            {
                _sErrMsg = value;
            }
        }

        /// <summary>
        /// Fields are written in tag order: iRetCode as tag 0, sErrMsg as tag 1. The peer matches
        /// fields by tag, so changing a tag number breaks compatibility with existing packets.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iRetCode, (System.Byte)0);
            _os.Write(this.sErrMsg, (System.Byte)1);
        }

        /// <summary>
        /// Both fields are read as optional, so a packet without a tag leaves the current value in
        /// place: 0 for iRetCode, an empty string for sErrMsg.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.iRetCode = _is.Read(iRetCode, (System.Byte)0, false);
            this.sErrMsg = _is.Read(sErrMsg, (System.Byte)1, false);
        }
        
        /// <summary>
        /// Prints the fields in the same order as WriteTo, labelled with their property names, and
        /// passes _level to JceDisplayer unchanged.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.iRetCode, "iRetCode");
            _ds.Display(this.sErrMsg, "sErrMsg");
        }
    }
    /// <summary>
    /// 当前频道信息
    /// </summary>
    public sealed class UserChannelInfo: Wup.Jce.JceStruct
    {
        public UserChannelInfo() { }

        public ChannelBaseInfo tBaseInfo { get; set; } = default(ChannelBaseInfo);

        public ChannelMsgInfo tMsgInfo { get; set; } = default(ChannelMsgInfo);

        /// <summary>
        /// ReadFrom reassigns this property to whatever the stream's Read returns for tag 2, so
        /// code that holds the previous list reference is not told about the change.
        /// </summary>
        public List<MediaChannelUser> vMediaUser { get; set; } = default(List<MediaChannelUser>);
        /// <summary>
        /// Writes the three nested members as tags 0 to 2. Each one is null until assigned, and a
        /// caller must set it before encoding unless the stream skips nulls.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(tBaseInfo, 0);
            _os.Write(tMsgInfo, 1);
            _os.Write(vMediaUser, 2);
        }

        /// <summary>
        /// The current value is passed as the prototype for the type to decode. Because the
        /// defaults are null, decoding depends on how JceInputStream handles a null prototype.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            // Reads go in ascending tag order, 0 then 1 then 2, the same order WriteTo uses.
            this.tBaseInfo = _is.Read(tBaseInfo, 0, false);
            this.tMsgInfo = _is.Read(tMsgInfo, 1, false);
            this.vMediaUser = _is.Read(vMediaUser, 2, false);
        }
        
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.tBaseInfo, "tBaseInfo");
            _ds.Display(this.tMsgInfo, "tMsgInfo");
            _ds.Display(this.vMediaUser, "vMediaUser");
        }
    }
    /// <summary>
    /// 用户id
    /// </summary>
    public sealed class UserId: Wup.Jce.JceStruct
    {
        public UserId() { }
        /// <summary>
        /// The numeric user id, written as tag 0. NetHelper puts this value in its log lines for
        /// VerifyToken and UnverifyToken.
        /// </summary>
        private long _lUid = default(long);

        public long lUid
        {
            get
            {
                return _lUid;
            }
            set
            {
                _lUid = value;
            }
        }

        /// <summary>
        /// Like every string field in this class, it starts as an empty string, so encoding an
        /// unset UserId writes empty strings rather than nulls.
        /// </summary>
        private string _sGuid = "";

        public string sGuid
        {
            get
            {
                return _sGuid;
            }
            set
            {
                _sGuid = value;
            }
        }

        private string _sToken = "";

        public string sToken
        {
            get
            {
                return _sToken;
            }
            set
            {
                _sToken = value;
            }
        }

        private string _sZenteRixUA = "";

        public string sZenteRixUA
        {
            get
            {
                return _sZenteRixUA;
            }
            set
            {
                _sZenteRixUA = value;
            }
        }

        private string _sCookie = "";

        public string sCookie
        {
            get
            {
                return _sCookie;
            }
            set
            {
                _sCookie = value;
            }
        }

        /// <summary>
        /// An integer written as tag 5. The class sets no range on it, so any int passes through
        /// encode and decode unchanged.
        /// </summary>
        private int _iTokenType = default(int);

        public int iTokenType
        {
            get
            {
                return _iTokenType;
            }
            set
            {
                _iTokenType = value;
            }
        }

        private string _sDeviceInfo = "";

        public string sDeviceInfo
        {
            get
            {
                return _sDeviceInfo;
            }
            set
            {
                _sDeviceInfo = value;
            }
        }

        /// <summary>
        /// Tags 0 to 6 follow declaration order, and both WriteTo and ReadFrom must keep the same
        /// numbering. New fields should take tag 7 or higher.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            // For example, a UserId with lUid 42 and every other field left at its default writes
            // tag 0 = 42, empty strings for tags 1 to 4 and 6, and 0 for tag 5.
            _os.Write(this.lUid, (System.Byte)0);
            _os.Write(this.sGuid, (System.Byte)1);
            _os.Write(this.sToken, (System.Byte)2);
            _os.Write(this.sZenteRixUA, (System.Byte)3);
            _os.Write(this.sCookie, (System.Byte)4);
            _os.Write(this.iTokenType, (System.Byte)5);
            _os.Write(this.sDeviceInfo, (System.Byte)6);
        }

        /// <summary>
        /// Every field is optional on read. An older peer that sends fewer tags leaves the
        /// remaining fields at 0 or an empty string.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            // Each property's current value is the fallback for its tag. Decoding into an instance
            // that already holds data therefore keeps the old value of any field whose tag the
            // packet leaves out, instead of resetting it.
            this.lUid = _is.Read(lUid, (System.Byte)0, false);
            this.sGuid = _is.Read(sGuid, (System.Byte)1, false);
            this.sToken = _is.Read(sToken, (System.Byte)2, false);
            this.sZenteRixUA = _is.Read(sZenteRixUA, (System.Byte)3, false);
            this.sCookie = _is.Read(sCookie, (System.Byte)4, false);
            this.iTokenType = _is.Read(iTokenType, (System.Byte)5, false);
            this.sDeviceInfo = _is.Read(sDeviceInfo, (System.Byte)6, false);
        }
        
        /// <summary>
        /// Shows all seven fields by name, including sToken and sCookie as stored, in the same
        /// order as the tags.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.lUid, "lUid");
            _ds.Display(this.sGuid, "sGuid");
            _ds.Display(this.sToken, "sToken");
            _ds.Display(this.sZenteRixUA, "sZenteRixUA");
            _ds.Display(this.sCookie, "sCookie");
            _ds.Display(this.iTokenType, "iTokenType");
            _ds.Display(this.sDeviceInfo, "sDeviceInfo");
        }
    }
    /// <summary>
    /// WebSocket 注册消息分组
    /// </summary>
    public sealed class WSRegisterGroupReq: Wup.Jce.JceStruct
    {
        public WSRegisterGroupReq() { }
        /// <summary>
        /// Unlike sToken, this list has no backing field with an empty default, so it is null on a
        /// new instance.
        /// </summary>
        public List<string> vGroupId { get; set; } = default(List<string>);

        private string _sToken = "";

        public string sToken
        {
            get
            {
                return _sToken;
            }
            set
            {
                _sToken = value;
            }
        }

        /// <summary>
        /// vGroupId starts as null, so a caller must assign a list before encoding.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            // The group list goes first as tag 0 and the token second as tag 1. ReadFrom reads the
            // same pair.
            _os.Write(this.vGroupId, (System.Byte)0);
            _os.Write(this.sToken, (System.Byte)1);
        }

        /// <summary>
        /// The list prototype is null. The reader needs it to tell the element type, in the same
        /// way as the other list fields.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.vGroupId = _is.Read(vGroupId, 0, false);
            this.sToken = _is.Read(sToken, (System.Byte)1, false);
        }
        
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.vGroupId, "vGroupId");
            _ds.Display(this.sToken, "sToken");
        }
    }

    /// <summary>
    /// WebSocket 注册消息分组
    /// </summary>
    public sealed class WSRegisterGroupRsp: Wup.Jce.JceStruct
    {
        public WSRegisterGroupRsp() { }
        private int _iResCode = default(int);

        public int iResCode
        {
            get
            {
                return _iResCode;
            }
            set
            {
                _iResCode = value;
            }
        }

        /// <summary>
        /// Starts null, and a reply without tag 1 leaves it null. Readers should check it before
        /// iterating.
        /// </summary>
        public List<string> vSupportP2PGroupId { get; set; } = default(List<string>);

        /// <summary>
        /// Writes iResCode as tag 0 and the list as tag 1. ReadFrom uses the same two tags.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iResCode, (System.Byte)0);
            _os.Write(vSupportP2PGroupId, (System.Byte)1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.iResCode = _is.Read(iResCode, (System.Byte)0, false);
            // Passes the null default as the prototype in the same way as the other list fields,
            // and keeps it when tag 1 is absent.
            this.vSupportP2PGroupId = _is.Read(vSupportP2PGroupId, 1, false);
        }
        
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.iResCode, "iResCode");
            _ds.Display(this.vSupportP2PGroupId, "vSupportP2PGroupId");
        }
    }
    /// <summary>
    /// WebSocket 注销消息分组
    /// </summary>
    public sealed class WSUnRegisterGroupReq: Wup.Jce.JceStruct
    {
        public WSUnRegisterGroupReq() { }
        /// <summary>
        /// The only field of this request, written as tag 0. It is null until a caller assigns a
        /// list.
        /// </summary>
        public List<string> vGroupId { get; set; } = default(List<string>);

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.vGroupId, (System.Byte)0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            // Reassigns vGroupId from tag 0. When the tag is missing it keeps its previous value,
            // which is null on a fresh instance.
            this.vGroupId = _is.Read(vGroupId, 0, false);
        }
        
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.vGroupId, "vGroupId");
        }
    }
    /// <summary>
    /// WebSocket 注销消息分组
    /// </summary>
    public sealed class WSUnRegisterGroupRsp: Wup.Jce.JceStruct
    {
        public WSUnRegisterGroupRsp() { }
        private int _iResCode = default(int);

        public int iResCode
        {
            get
            {
                return _iResCode;
            }
            set
            {
                _iResCode = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iResCode, (System.Byte)0);
        }

        /// <summary>
        /// A reply without tag 0 leaves iResCode at 0, which looks the same as a reply that sent 0,
        /// so the two cannot be told apart after decoding.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            this.iResCode = _is.Read(iResCode, (System.Byte)0, false);
        }
        
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.iResCode, "iResCode");
        }
    }
    /// <summary>
    /// UN 认证连接
    /// </summary>
    public sealed class WSUNVerifyReq: Wup.Jce.JceStruct
    {
        public WSUNVerifyReq() { }
        /// <summary>
        /// A whole UserId nested under tag 0. The stream encodes the nested struct with its own
        /// tags 0 to 6 inside this field.
        /// </summary>
        public UserId tId { get; set; } = default(UserId);

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tId, (System.Byte)0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            // When tag 0 is absent, tId keeps its current value, which is null for a new instance.
            this.tId = _is.Read(tId, 0, false);
        }
        
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
        }
    }
    /// <summary>
    /// UN认证回包
    /// </summary>
    public sealed class WSUNVerifyRsp: Wup.Jce.JceStruct
    {
        public WSUNVerifyRsp() { }

        /// <summary>
        /// Empty by default. A reply without tag 0 decodes to an empty message, not null.
        /// </summary>
        private string _sMsg = "";

        public string sMsg
        {
            get
            {
                return _sMsg;
            }
            set
            {
                _sMsg = value;
            }
        }

        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.sMsg, (System.Byte)0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            this.sMsg = _is.Read(sMsg, (System.Byte)0, false);
        }
        
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.sMsg, "sMsg");
        }
    }
    /// <summary>
    /// 认证连接
    /// </summary>
    public sealed class WSVerifyZenterixTokenReq: Wup.Jce.JceStruct
    {
        public WSVerifyZenterixTokenReq() { }
        public UserId tId { get; set; } = default(UserId);

        /// <summary>
        /// Kept as an int and written as an integer under tag 1. The class does not limit it to 0
        /// or 1.
        /// </summary>
        private int _bAutoRegisterUid = default(int);

        public int bAutoRegisterUid
        {
            get
            {
                return _bAutoRegisterUid;
            }
            set
            {
                _bAutoRegisterUid = value;
            }
        }

        /// <summary>
        /// tId is null until assigned and goes out as tag 0. bAutoRegisterUid follows as tag 1 and
        /// is 0 unless a caller sets it.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.tId, (System.Byte)0);
            _os.Write(this.bAutoRegisterUid, (System.Byte)1);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            // The UserId is decoded first, then the int. A packet carrying only tag 1 leaves tId
            // at whatever it held before.
            this.tId = _is.Read(tId, 0, false);
            this.bAutoRegisterUid = _is.Read(bAutoRegisterUid, (System.Byte)1, false);
        }
        
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.tId, "tId");
            _ds.Display(this.bAutoRegisterUid, "bAutoRegisterUid");
        }
    }
    /// <summary>
    /// 认证回包
    /// </summary>
    public sealed class WSVerifyZenterixTokenRsp: Wup.Jce.JceStruct
    {
        public WSVerifyZenterixTokenRsp() { }
        private int _iValidate = default(int);

        public int iValidate
        {
            get
            {
                return _iValidate;
            }
            set
            {
                _iValidate = value;
            }
        }

        /// <summary>
        /// Carries only iValidate as tag 0. How its values should be read is not defined here.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(this.iValidate, (System.Byte)0);
        }

        public override void ReadFrom(JceInputStream _is)
        {
            // A missing tag 0 leaves iValidate at 0, which cannot be told apart from an explicit
            // 0.
            this.iValidate = _is.Read(iValidate, (System.Byte)0, false);
        }
        
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(this.iValidate, "iValidate");
        }
    }
}
