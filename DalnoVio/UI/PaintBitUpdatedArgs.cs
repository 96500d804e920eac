/*
 * Bundles a byte buffer with the full width and height and a dirty rectangle given as X, Y, width
 * and height. The constructor checks none of these values, so nothing ties the rectangle to the
 * bounds or the buffer length to the size.
 */
using System.Windows;
using System.Windows.Controls;
using DalnoVio.Core;

namespace DalnoVio.UI
{
    public class PaintBitUpdatedArgs
    {
        private byte[] m_buf;
        private int m_width;
        private int m_height;
        private int m_dirtyX;
        private int m_dirtyY;
        private int m_dirtyW;
        private int m_dirtyH;

        public PaintBitUpdatedArgs(byte[] buf, int width, int height, int dirtyX, int dirtyY, int dirtyW, int dirtyH)
        {
            m_buf = buf;
            m_width = width;
            m_height = height;
            m_dirtyX = dirtyX;
            m_dirtyY = dirtyY;
            m_dirtyW = dirtyW;
            m_dirtyH = dirtyH;
        }

        /// <summary>
        /// Buf is the only property with a setter, so a receiver can swap the array while every
        /// dimension stays read-only.
        /// </summary>
        public byte[] Buf
        {
            get { return m_buf; }
            set { m_buf = value; }
        }

        public int Width
        {
            get { return m_width; }
        }

        public int Height
        {
            get { return m_height;  }
        }

        public int DirtyX
        {
            get { return m_dirtyX; }
        }

        public int DirtyY
        {
            get { return m_dirtyY; }
        }

        public int DirtyW
        {
            get { return m_dirtyW;  }
        }

        public int DirtyH
        {
            get { return m_dirtyH;  }
        }
    }
}
