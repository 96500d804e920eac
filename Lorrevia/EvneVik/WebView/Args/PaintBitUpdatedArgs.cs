/*
 * Carries a repaint update as a Jce struct. It holds the pixel buffer, a width and height, four
 * dirty values and a long paint index, at tags 0 to 7.
 */
using System;
using EvneVik.WebView.Rpc;
using Wup.Jce;

namespace EvneVik.WebView.Args
{
	/// <summary>
	/// 重新绘制时传递的数据信息
	/// </summary>
	public class PaintBitUpdatedArgs : EventMessageArgs
	{
		public byte[] Buffer { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public int DirtyX { get; set; }

		public int DirtyY { get; set; }

		public int DirtyW { get; set; }

		public int DirtyH { get; set; }

		/// <summary>
		/// PaintIndex is a long and travels at tag 7, after all the int fields.
		/// </summary>
		public long PaintIndex { get; set; }


		public override void WriteTo(JceOutputStream _os)
		{
			_os.Write(Buffer, 0);
			_os.Write(Width, 1);
			_os.Write(Height, 2);
			_os.Write(DirtyX, 3);
			_os.Write(DirtyY, 4);
			_os.Write(DirtyW, 5);
			_os.Write(DirtyH, 6);
			_os.Write(PaintIndex, 7);
		}

		public override void ReadFrom(JceInputStream _is)
		{
			// Every field, including the buffer, is read with the required flag set, so a payload
			// missing any tag from 0 to 7 does not read cleanly.
			Buffer = _is.Read(Buffer, 0, true);
			Width = _is.Read(Width, 1, true);
			Height = _is.Read(Height, 2, true);
			DirtyX = _is.Read(DirtyX, 3, true);
			DirtyY = _is.Read(DirtyY, 4, true);
			DirtyW = _is.Read(DirtyW, 5, true);
			DirtyH = _is.Read(DirtyH, 6, true);
			PaintIndex = _is.Read(PaintIndex, 7, true);
		}
	}
}
