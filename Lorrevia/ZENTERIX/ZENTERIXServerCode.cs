/*
 * Defines the Jce message types for reporting metrics and mobile update results and for passing
 * update arguments. Each type keeps a fixed tag per field, writes fields with WriteTo, restores
 * them with ReadFrom and prints them through JceDisplayer in Display, always in ascending tag
 * order. Metric carries one measured value with dimensions and an optional StatsSet, MetricDetail
 * carries a list of Field values instead, and MetricDetailSet groups MetricDetail entries under
 * one UserId. Changing a tag number or the type behind it breaks exchange with any peer using the
 * old layout.
 */
namespace ZENTERIX
{
    using System.Text;
    using System.Collections.Generic;
    using Wup.Jce;
    using UserId = LORREVIA.UserId;

    /// <summary>
    /// 指标数据
    /// </summary>
    public sealed class Metric : JceStruct
    {
        /// <summary>
        /// Backing fields start at empty strings or zero, and these values become the fallback when
        /// ReadFrom finds a tag missing; properties without backing fields, such as vDimension,
        /// tStatsSet and vExLog, start as null.
        /// </summary>
        private string _sMetricName = "";
        private long _iTS = 0L;
        private int _iSuccess = 0;
        private int _iRetCode = 0;
        /// <summary>
        /// The long literal 0L converts implicitly to the double 0.0.
        /// </summary>
        private double _fValue = 0L;
        private string _sExtDesc = "";

        /// <summary>
        /// 指标名
        /// </summary>
        public string sMetricName
        {
            get { return _sMetricName; }
            set { _sMetricName = value; }
        }

        /// <summary>
        /// 维度
        /// </summary>
        public List<Dimension> vDimension { get; set; }

        /// <summary>
        /// 时间戳,可以不填，默认使用上报的时间
        /// </summary>
        public long iTS
        {
            get { return _iTS; }
            set { _iTS = value; }
        }

        /// <summary>
        /// 是否上报成功
        /// </summary>
        public int iSuccess
        {
            get { return _iSuccess; }
            set { _iSuccess = value; }
        }

        /// <summary>
        /// 返回码(用户自定义错误码)
        /// </summary>
        public int iRetCode
        {
            get { return _iRetCode; }
            set { _iRetCode = value; }
        }

        /// <summary>
        /// 计量值
        /// </summary>
        public double fValue
        {
            get { return _fValue; }
            set { _fValue = value; }
        }

        /// <summary>
        /// 计量值单位
        /// </summary>
        public int eUnit { get; set; }

        /// <summary>
        /// 统计集合
        /// </summary>
        public StatsSet tStatsSet { get; set; }

        /// <summary>
        /// 额外的描述信息
        /// </summary> 
        public string sExtDesc
        {
            get { return _sExtDesc; }
            set { _sExtDesc = value; }
        }

        /// <summary>
        /// 扩展的维度，若维度个数超限制，则上报到这里
        /// </summary>
        public List<Dimension> vExLog { get; set; }

        /// <summary>
        /// Writes tags 0 to 9 in order; sMetricName sits at tag 0, the one tag ReadFrom marks as
        /// required.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(sMetricName, 0, false);
            _os.Write(vDimension, 1);
            _os.Write(iTS, 2);
            _os.Write(iSuccess, 3);
            _os.Write(iRetCode, 4);
            _os.Write(fValue, 5);
            _os.Write(eUnit, 6);
            _os.Write(tStatsSet, 7);
            _os.Write(sExtDesc, 8, false);
            _os.Write(vExLog, 9);
        }

        /// <summary>
        /// Only tag 0 is marked required, so the metric name must be present, while every other tag
        /// falls back to the current property value when absent.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            sMetricName = _is.Read(sMetricName, 0, true);
            vDimension = _is.Read(vDimension, 1, false);
            iTS = _is.Read(iTS, 2, false);
            iSuccess = _is.Read(iSuccess, 3, false);
            iRetCode = _is.Read(iRetCode, 4, false);
            fValue = _is.Read(fValue, 5, false);
            eUnit = _is.Read(eUnit, 6, false);
            tStatsSet = _is.Read(tStatsSet, 7, false);
            sExtDesc = _is.Read(sExtDesc, 8, false);
            vExLog = _is.Read(vExLog, 9, false);
        }

        /// <summary>
        /// Emits each field next to its name in tag order, passing _level through to JceDisplayer.
        /// </summary>
        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(sMetricName, "sMetricName");
            _ds.Display(vDimension, "vDimension");
            _ds.Display(iTS, "iTS");
            _ds.Display(iSuccess, "iSuccess");
            _ds.Display(iRetCode, "iRetCode");
            _ds.Display(fValue, "fValue");
            _ds.Display(eUnit, "eUnit");
            _ds.Display(tStatsSet, "tStatsSet");
            _ds.Display(sExtDesc, "sExtDesc");
            _ds.Display(vExLog, "vExLog");
        }

    }


    /// <summary>
    /// 指标数据
    /// </summary>
    public sealed class MetricDetail : JceStruct
    {
        /// <summary>
        /// Start at an empty name and a zero timestamp, which ReadFrom passes as fallbacks.
        /// </summary>
        private string _sMetricName = "";
        private long _iTS = 0L;

        /// <summary>
        /// 指标名
        /// </summary>
        public string sMetricName
        {
            get { return _sMetricName; }
            set { _sMetricName = value; }
        }

        /// <summary>
        /// 时间戳,可以不填，默认使用上报的时间
        /// </summary>
        public long iTS
        {
            get { return _iTS; }
            set { _iTS = value; }
        }

        /// <summary>
        /// 维度
        /// </summary>
        public List<Dimension> vDimension { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public List<Field> vFiled { get; set; }

        /// <summary>
        /// 扩展的维度，若维度个数超限制，则上报到这里
        /// </summary>
        public List<Dimension> vExLog { get; set; }

        /// <summary>
        /// Same scheme as Metric but shorter: iTS moves to tag 1 and the values travel as the
        /// vFiled list at tag 3, with no single fValue, unit or StatsSet.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(sMetricName, 0, false);
            _os.Write(iTS, 1);
            _os.Write(vDimension, 2);
            _os.Write(vFiled, 3);
            _os.Write(vExLog, 4);
        }

        /// <summary>
        /// Tag 0 is required here too; the three lists stay null when their tags are absent and no
        /// earlier value was set.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            sMetricName = _is.Read(sMetricName, 0, true);
            iTS = _is.Read(iTS, 1, false);
            vDimension = _is.Read(vDimension, 2, false);
            vFiled = _is.Read(vFiled, 3, false);
            vExLog = _is.Read(vExLog, 4, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(sMetricName, "sMetricName");
            _ds.Display(iTS, "iTS");
            _ds.Display(vDimension, "vDimension");
            _ds.Display(vFiled, "vFiled");
            _ds.Display(vExLog, "vExLog");
        }

    }


    /// <summary>
    /// 指标数据
    /// </summary>
    public sealed class MetricDetailSet : JceStruct
    {

        /// <summary>
        /// UserId
        /// </summary>
        public UserId tId { get; set; }

        /// <summary>
        /// 指标集合
        /// </summary>
        public List<MetricDetail> vMetricDetail { get; set; }

        /// <summary>
        /// Writes the user id at tag 0 and the detail list at tag 1.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(tId, 0);
            _os.Write(vMetricDetail, 1);
        }

        /// <summary>
        /// Both tags are marked required, so the reader expects a user id and a detail list in
        /// every stream.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            tId = _is.Read(tId, 0, true);
            vMetricDetail = _is.Read(vMetricDetail, 1, true);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(tId, "tId");
            _ds.Display(vMetricDetail, "vMetricDetail");
        }

    }


    /// <summary>
    /// ReportMobileUpdateResult请求
    /// </summary>
    public sealed class ReportMobileUpdateResultReq : JceStruct
    {
        private int _iRuleId = 0;
        private int _iType = 0;
        private string _sSystemMobileInfo = "";

        /// <summary>
        /// userId
        /// </summary>
        public UserId tId { get; set; }

        /// <summary>
        /// 客户端规则ID
        /// </summary>
        public int iRuleId
        {
            get { return _iRuleId; }
            set { _iRuleId = value; }
        }

        /// <summary>
        /// 上报类型:1=开始更新;2=更新成功;3=更新失败
        /// </summary>
        public int iType
        {
            get { return _iType; }
            set { _iType = value; }
        }

        /// <summary>
        /// 手机运行内存
        /// </summary>
        public string sSystemMobileInfo
        {
            get { return _sSystemMobileInfo; }
            set { _sSystemMobileInfo = value; }
        }

        /// <summary>
        /// tId goes first as tag 0, followed by rule id, report type and the device info string at
        /// tags 1 to 3.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(tId, 0);
            _os.Write(iRuleId, 1);
            _os.Write(iType, 2);
            _os.Write(sSystemMobileInfo, 3, false);
        }

        /// <summary>
        /// Unlike MetricDetailSet, even tId is optional here, so it keeps its prior value, null by
        /// default, when tag 0 is absent.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            tId = _is.Read(tId, 0, false);
            iRuleId = _is.Read(iRuleId, 1, false);
            iType = _is.Read(iType, 2, false);
            sSystemMobileInfo = _is.Read(sSystemMobileInfo, 3, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(tId, "tId");
            _ds.Display(iRuleId, "iRuleId");
            _ds.Display(iType, "iType");
            _ds.Display(sSystemMobileInfo, "sSystemMobileInfo");
        }

    }


    /// <summary>
    /// 统计集合
    /// </summary>
    public sealed class StatsSet : JceStruct
    {
        /// <summary>
        /// All four statistics start at zero; the doubles take 0L through implicit conversion to
        /// 0.0.
        /// </summary>
        private double _fSum = 0L;
        private double _fMaxValue = 0L;
        private double _fMinValue = 0L;
        private long _lSampleCnt = 0L;

        /// <summary>
        /// 默认是fvalue的加和值
        /// </summary>
        public double fSum
        {
            get { return _fSum; }
            set { _fSum = value; }
        }

        /// <summary>
        /// 最大值,默认由fvalue参与运行
        /// </summary>
        public double fMaxValue
        {
            get { return _fMaxValue; }
            set { _fMaxValue = value; }
        }

        /// <summary>
        /// 最小值,默认由fvalue参与运行
        /// </summary>
        public double fMinValue
        {
            get { return _fMinValue; }
            set { _fMinValue = value; }
        }

        /// <summary>
        /// 采样数量,默认由fvalue参与运行
        /// </summary>
        public long lSampleCnt
        {
            get { return _lSampleCnt; }
            set { _lSampleCnt = value; }
        }

        /// <summary>
        /// Writes sum, max, min and sample count at tags 0 to 3, matching the tags ReadFrom
        /// expects.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(fSum, 0);
            _os.Write(fMaxValue, 1);
            _os.Write(fMinValue, 2);
            _os.Write(lSampleCnt, 3);
        }

        /// <summary>
        /// Every tag is optional, so a missing statistic keeps its current value, zero by default.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            fSum = _is.Read(fSum, 0, false);
            fMaxValue = _is.Read(fMaxValue, 1, false);
            fMinValue = _is.Read(fMinValue, 2, false);
            lSampleCnt = _is.Read(lSampleCnt, 3, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(fSum, "fSum");
            _ds.Display(fMaxValue, "fMaxValue");
            _ds.Display(fMinValue, "fMinValue");
            _ds.Display(lSampleCnt, "lSampleCnt");
        }

    }


    /// <summary>
    /// Bundles a user id, the matched update rule result and a test mode switch into one Jce
    /// message.
    /// </summary>
    public sealed class UpdateArgs : JceStruct
    {
        /// <summary>
        /// Starts at 0, which the property comment lists as test mode off.
        /// </summary>
        private int _iTestMode = 0;

        /// <summary>
        /// UserId
        /// </summary>
        public UserId tId { get; set; }

        /// <summary>
        /// 命中规则结果
        /// </summary>
        public GetMobileUpdateInfoRsp tUpdateInfoRsp { get; set; }

        /// <summary>
        /// 测试模式: 1=开启,0=关闭,默认0
        /// </summary>
        public int iTestMode
        {
            get { return _iTestMode; }
            set { _iTestMode = value; }
        }

        /// <summary>
        /// Tags 0 to 2 follow the order user id, rule result, test mode, the same order ReadFrom
        /// uses.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(tId, 0);
            _os.Write(tUpdateInfoRsp, 1);
            _os.Write(iTestMode, 2);
        }

        /// <summary>
        /// All three tags are optional; tId and tUpdateInfoRsp stay null when absent and never set.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            tId = _is.Read(tId, 0, false);
            tUpdateInfoRsp = _is.Read(tUpdateInfoRsp, 1, false);
            iTestMode = _is.Read(iTestMode, 2, false);
        }

        public override void Display(StringBuilder _os, int _level)
        {
            JceDisplayer _ds = new JceDisplayer(_os, _level);
            _ds.Display(tId, "tId");
            _ds.Display(tUpdateInfoRsp, "tUpdateInfoRsp");
            _ds.Display(iTestMode, "iTestMode");
        }

    }

}
