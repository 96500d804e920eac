using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Wup.Jce
{
    /// <summary>
    /// jce输出流
    /// </summary>
    public class JceOutputStream
    {
        /// <summary>
        /// Every value is written as a head (tag and JceStructType) and a big-endian body. Numbers
        /// shrink to the smallest type that holds them, and zero is a head alone (ZERO_TAG).
        /// </summary>
        private readonly MemoryStream _ms;

        public JceOutputStream() : this(128)
        {
        }

        public JceOutputStream(int capacity)
        {
            _ms = new MemoryStream(capacity);
        }

        public byte[] toByteArray()
        {
            return _ms.ToArray();
        }

        /// <summary>
        /// A tag below 15 shares the byte with the type; a larger tag follows in its own byte.
        /// </summary>
        private void WriteHead(JceStructType type, int tag)
        {
            if (tag < 15)
            {
                _ms.WriteByte((byte)((tag << 4) | (int)type));
            }
            else
            {
                _ms.WriteByte((byte)(0xF0 | (int)type));
                _ms.WriteByte((byte)tag);
            }
        }

        private void WriteBigEndian(long v, int size)
        {
            for (int i = size - 1; i >= 0; i--)
            {
                _ms.WriteByte((byte)(v >> (8 * i)));
            }
        }

        public void Write(bool v, int tag)
        {
            Write((byte)(v ? 1 : 0), tag);
        }

        public void Write(byte v, int tag)
        {
            if (v == 0)
            {
                WriteHead(JceStructType.ZERO_TAG, tag);
                return;
            }
            WriteHead(JceStructType.BYTE, tag);
            _ms.WriteByte(v);
        }

        public void Write(short v, int tag)
        {
            if (v >= sbyte.MinValue && v <= sbyte.MaxValue)
            {
                Write((byte)(sbyte)v, tag);
                return;
            }
            WriteHead(JceStructType.SHORT, tag);
            WriteBigEndian(v, 2);
        }

        public void Write(int v, int tag)
        {
            if (v >= short.MinValue && v <= short.MaxValue)
            {
                Write((short)v, tag);
                return;
            }
            WriteHead(JceStructType.INT, tag);
            WriteBigEndian(v, 4);
        }

        public void Write(long v, int tag)
        {
            if (v >= int.MinValue && v <= int.MaxValue)
            {
                Write((int)v, tag);
                return;
            }
            WriteHead(JceStructType.LONG, tag);
            WriteBigEndian(v, 8);
        }

        /// <summary>
        /// An unsigned int does not fit a signed INT, so it goes out as a long.
        /// </summary>
        public void Write(uint v, int tag)
        {
            Write((long)v, tag);
        }

        public void Write(float v, int tag)
        {
            if (v == 0)
            {
                WriteHead(JceStructType.ZERO_TAG, tag);
                return;
            }
            WriteHead(JceStructType.FLOAT, tag);
            WriteBigEndian(BitConverter.SingleToInt32Bits(v), 4);
        }

        public void Write(double v, int tag)
        {
            if (v == 0)
            {
                WriteHead(JceStructType.ZERO_TAG, tag);
                return;
            }
            WriteHead(JceStructType.DOUBLE, tag);
            WriteBigEndian(BitConverter.DoubleToInt64Bits(v), 8);
        }

        /// <summary>
        /// A null string is written as "". Up to 255 bytes take STRING1 (one length byte), longer
        /// ones STRING4 (four length bytes).
        /// </summary>
        public void Write(string v, int tag, bool isLocalString = false)
        {
            byte[] bytes = (isLocalString ? Encoding.Default : Encoding.UTF8).GetBytes(v ?? "");
            if (bytes.Length <= 255)
            {
                WriteHead(JceStructType.STRING1, tag);
                _ms.WriteByte((byte)bytes.Length);
            }
            else
            {
                WriteHead(JceStructType.STRING4, tag);
                WriteBigEndian(bytes.Length, 4);
            }
            _ms.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Bytes go as SIMPLE_LIST: a BYTE head at tag 0, the length at tag 0, then the raw bytes.
        /// A null array writes nothing.
        /// </summary>
        public void Write(byte[] v, int tag)
        {
            if (v == null)
            {
                return;
            }
            WriteHead(JceStructType.SIMPLE_LIST, tag);
            WriteHead(JceStructType.BYTE, 0);
            Write(v.Length, 0);
            _ms.Write(v, 0, v.Length);
        }

        /// <summary>
        /// A struct is framed by STRUCT_BEGIN and a STRUCT_END at tag 0. A null struct writes
        /// nothing.
        /// </summary>
        public void Write(JceStruct v, int tag)
        {
            if (v == null)
            {
                return;
            }
            WriteHead(JceStructType.STRUCT_BEGIN, tag);
            v.WriteTo(this);
            WriteHead(JceStructType.STRUCT_END, 0);
        }

        /// <summary>
        /// Writes by the value's run-time type. A list is its count at tag 0 and each item at
        /// tag 0; a map is its count at tag 0 and each key at tag 0 and value at tag 1; a list of
        /// bytes goes as SIMPLE_LIST. A null writes nothing.
        /// </summary>
        public void Write(object v, int tag)
        {
            switch (v)
            {
                case null:
                    return;
                case bool b: Write(b, tag); return;
                case byte b: Write(b, tag); return;
                case short s: Write(s, tag); return;
                case int i: Write(i, tag); return;
                case uint u: Write(u, tag); return;
                case long l: Write(l, tag); return;
                case float f: Write(f, tag); return;
                case double d: Write(d, tag); return;
                case string s: Write(s, tag, false); return;
                case byte[] bytes: Write(bytes, tag); return;
                case List<byte> byteList: Write(byteList.ToArray(), tag); return;
                case JceStruct st: Write(st, tag); return;
                case Enum e: Write(Convert.ToInt32(e), tag); return;
                case IDictionary map:
                    WriteHead(JceStructType.MAP, tag);
                    Write(map.Count, 0);
                    foreach (DictionaryEntry entry in map)
                    {
                        Write(entry.Key, 0);
                        Write(entry.Value, 1);
                    }
                    return;
                case IList list:
                    WriteHead(JceStructType.LIST, tag);
                    Write(list.Count, 0);
                    foreach (object item in list)
                    {
                        Write(item, 0);
                    }
                    return;
            }
            throw new ArgumentException("jce: cannot write type " + v.GetType() + " at tag " + tag);
        }
    }
}
