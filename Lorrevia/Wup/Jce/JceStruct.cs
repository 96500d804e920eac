using System.Text;

namespace Wup.Jce
{
    /// <summary>
    /// jce对应的结构
    /// </summary>
    public abstract class JceStruct
    {
        /// <summary>
        /// Static and writable, so assigning it changes one value shared by every caller; 104857600
        /// is 100 × 1024 × 1024.
        /// </summary>
        public static int JCE_MAX_STRING_LENGTH = 104857600;

        /// <summary>
        /// 写入数据流
        /// </summary>
        /// <param name="_os">数据流</param>
        public abstract void WriteTo(JceOutputStream _os);

        /// <summary>
        /// 读取数据流
        /// </summary>
        /// <param name="_is">数据流</param>
        public abstract void ReadFrom(JceInputStream _is);

        /// <summary>
        /// 格式化输出jce结构体
        /// </summary>
        /// <param name="sb">字符流</param>
        /// <param name="level">缩进空格</param>
        public virtual void Display(StringBuilder sb, int level)
        {
        }
    }
}
