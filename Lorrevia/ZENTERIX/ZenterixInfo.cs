/*
 * Declares JCE message structs: two empty info structs, a mobile update response, and the
 * Dimension and Field pairs that name a metric's dimensions and numeric values. Each struct with
 * fields writes them under fixed numeric tags in declaration order. ReadFrom reads the same tags
 * back, passing each field's current value as the fallback. Display lists the fields by name in
 * the same order. The tag numbers, not the property names, tie a field to its encoded form, so
 * they must stay equal to the peer's definition.
 */
#pragma warning disable 1591

namespace ZENTERIX
{
    /// <summary>
    /// 主播频道信息
    /// </summary>
    public sealed class PresenterChannelInfo : Wup.Jce.JceStruct
    {
        #region Serialization and deserialization
        /// <summary>
        /// No field is written, so this struct encodes with no members, and ReadFrom consumes none;
        /// an instance carries no data either way.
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
            // The displayer is created but is given no field, so nothing is listed for this
            // struct.
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
        }
    }

    /// <summary>
    /// 超级粉丝信息
    /// </summary>
    public sealed class SuperFansInfo : Wup.Jce.JceStruct
    {
        #region Serialization and deserialization
        /// <summary>
        /// Same empty shape as PresenterChannelInfo: no fields to write, read or display.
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
    /// 更新信息
    /// </summary>
    public sealed class GetMobileUpdateInfoRsp : Wup.Jce.JceStruct
    {
        /// <summary>
        /// 是否更新: 1=有新版本,0=无
        /// </summary>
        private int _iIsUpdate = 0;
        public int iIsUpdate
        {
            get { return _iIsUpdate; }
            set { _iIsUpdate = value; }
        }

        /// <summary>
        /// 更新方式
        /// </summary>
        private int _iIsUpdateType = 0;
        public int iIsUpdateType
        {
            get { return _iIsUpdateType; }
            set { _iIsUpdateType = value; }
        }

        /// <summary>
        /// 新版本号
        /// </summary>
        private string _sNewVersion = "";
        public string sNewVersion
        {
            get { return _sNewVersion; }
            set { _sNewVersion = value; }
        }

        /// <summary>
        /// 安装包地址
        /// </summary>
        private string _sAppUrl = "";
        public string sAppUrl
        {
            get { return _sAppUrl; }
            set { _sAppUrl = value; }
        }

        /// <summary>
        /// 安装包MD5
        /// </summary>
        private string _sFileMd5 = "";
        public string sFileMd5
        {
            get { return _sFileMd5; }
            set { _sFileMd5 = value; }
        }

        /// <summary>
        /// 更新说明
        /// </summary>
        private string _sInfo = "";
        public string sInfo
        {
            get { return _sInfo; }
            set { _sInfo = value; }
        }

        /// <summary>
        /// 命中规则ID
        /// </summary>
        private int _iRuleId = 0;
        public int iRuleId
        {
            get { return _iRuleId; }
            set { _iRuleId = value; }
        }

        #region Serialization and deserialization
        /// <summary>
        /// Tags 0 to 6 follow declaration order; renumbering or reordering them would make data
        /// from an unchanged peer land in the wrong fields.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.iIsUpdate, 0);
            _os.Write(this.iIsUpdateType, 1);
            _os.Write(this.sNewVersion, 2, false);
            _os.Write(this.sAppUrl, 3, false);
            _os.Write(this.sFileMd5, 4, false);
            _os.Write(this.sInfo, 5, false);
            _os.Write(this.iRuleId, 6);
        }

        /// <summary>
        /// Each Read gets the field's current value and false as its last argument, marking every
        /// tag optional; on a fresh object a missing field keeps its initializer value, 0 or the
        /// empty string.
        /// </summary>
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.iIsUpdate = _is.Read(this.iIsUpdate, 0, false);
            this.iIsUpdateType = _is.Read(this.iIsUpdateType, 1, false);
            this.sNewVersion = _is.Read(this.sNewVersion, 2, false);
            this.sAppUrl = _is.Read(this.sAppUrl, 3, false);
            this.sFileMd5 = _is.Read(this.sFileMd5, 4, false);
            this.sInfo = _is.Read(this.sInfo, 5, false);
            this.iRuleId = _is.Read(this.iRuleId, 6, false);
        }
        #endregion

        /// <summary>
        /// Names passed here are only labels for the text dump; they play no part in encoding.
        /// </summary>
        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.iIsUpdate, "iIsUpdate");
            _ds.Display(this.iIsUpdateType, "iIsUpdateType");
            _ds.Display(this.sNewVersion, "sNewVersion");
            _ds.Display(this.sAppUrl, "sAppUrl");
            _ds.Display(this.sFileMd5, "sFileMd5");
            _ds.Display(this.sInfo, "sInfo");
            _ds.Display(this.iRuleId, "iRuleId");
        }
    }

    /// <summary>
    /// 指标维度
    /// </summary>
    public sealed class Dimension : Wup.Jce.JceStruct
    {
        /// <summary>
        /// 维度名
        /// </summary>
        private string _sName = "";
        public string sName
        {
            get { return _sName; }
            set { _sName = value; }
        }

        /// <summary>
        /// 维度值
        /// </summary>
        private string _sValue = "";
        public string sValue
        {
            get { return _sValue; }
            set { _sValue = value; }
        }

        #region Serialization and deserialization
        /// <summary>
        /// Name at tag 0 and value at tag 1, both strings, so a dimension is a plain text pair.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.sName, 0, false);
            _os.Write(this.sValue, 1, false);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            // With the optional reads a missing tag leaves the current value, so a reused instance
            // keeps its old name or value when that tag is absent.
            this.sName = _is.Read(this.sName, 0, false);
            this.sValue = _is.Read(this.sValue, 1, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.sName, "sName");
            _ds.Display(this.sValue, "sValue");
        }
    }

    /// <summary>
    /// 指标字段
    /// </summary>
    public sealed class Field : Wup.Jce.JceStruct
    {
        /// <summary>
        /// 字段名
        /// </summary>
        private string _sName = "";
        public string sName
        {
            get { return _sName; }
            set { _sName = value; }
        }

        /// <summary>
        /// 字段值
        /// </summary>
        private double _fValue = 0.0;
        public double fValue
        {
            get { return _fValue; }
            set { _fValue = value; }
        }

        #region Serialization and deserialization
        /// <summary>
        /// Unlike Dimension, the value here is numeric, so a Field pairs a text name with a
        /// measured number.
        /// </summary>
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.sName, 0, false);
            // fValue is a double at tag 1; the peer must declare that tag as a double too, or the
            // two sides would disagree on its encoding.
            _os.Write(this.fValue, 1);
        }

        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.sName = _is.Read(this.sName, 0, false);
            // When tag 1 is absent, fValue keeps its current value, 0.0 on a new object.
            this.fValue = _is.Read(this.fValue, 1, false);
        }
        #endregion

        public override void Display(System.Text.StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.sName, "sName");
            _ds.Display(this.fValue, "fValue");
        }
    }
}
