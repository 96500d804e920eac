/*
 * Wraps a list of RecommendPresenterInfo entries in one JCE field at tag 0, which WriteTo,
 * ReadFrom and Display all address under the same tag and name.
 */
using System.Text;
using System.Collections.Generic;
namespace LORREVIA
{
    /// <summary>
    /// 主播推荐列表，一定会返回一个列表（如果为空返回空数组）
    /// </summary>
    public sealed class GetRecommendPresenterListRsp : Wup.Jce.JceStruct
    {
        /// <summary>
        /// No initializer, so the list is null on a new instance until ReadFrom or a caller
        /// supplies it.
        /// </summary>
        public List<RecommendPresenterInfo> vRecommendList { get;set; }
        public override void WriteTo(Wup.Jce.JceOutputStream _os)
        {
            _os.Write(this.vRecommendList, 0);

        }
        public override void ReadFrom(Wup.Jce.JceInputStream _is)
        {
            this.vRecommendList = _is.Read(this.vRecommendList, 0, false);

        }
        public override void Display(StringBuilder _os, int _level)
        {
            Wup.Jce.JceDisplayer _ds = new Wup.Jce.JceDisplayer(_os, _level);
            _ds.Display(this.vRecommendList, "vRecommendList");

        }
    }

}
