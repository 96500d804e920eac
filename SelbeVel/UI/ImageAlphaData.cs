/*
 * Holds a width, a height and a byte array, all freely settable; a new instance starts at zero
 * size with an empty, non-null array rather than null.
 */
namespace SelbeVel.UI
{
    class ImageAlphaData
    {       
        public ImageAlphaData()
        {
            Width = 0;
            Height = 0;
            PointAlphaData = new byte[] { };
        }

        /// <summary>
        /// 宽度
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 高度
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// 字节数据
        /// </summary>
        public byte[] PointAlphaData { get; set; }
    }
}
