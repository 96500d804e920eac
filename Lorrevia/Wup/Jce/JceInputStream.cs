/*
 * Decodes a tagged binary buffer in which each field is a head byte (type in the low four bits,
 * tag in the high four) followed by a big-endian body. Each public Read overload takes a default,
 * a tag and a required flag. Find walks the shared cursor forward over lower-tagged fields with
 * SkipField, and then the head and body are decoded. Because the cursor only moves forward, a
 * struct's fields must be read in ascending tag order; a tag asked for after a higher one reads as
 * missing. ReadObject dispatches on a type and recurses into nested structs, lists and maps.
 * Malformed or mismatched data throws InvalidDataException, and truncation throws
 * EndOfStreamException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Wup.Jce
{
    /// <summary>
    /// jce输入流
    /// </summary>
    public class JceInputStream
    {
        /// <summary>
        /// Reads what JceOutputStream writes. Tags come in ascending order, so a read skips the
        /// fields before its tag and stops at a larger tag or at STRUCT_END. A missing tag throws
        /// when it is required and gives back the value passed in when it is not.
        /// </summary>
        private readonly byte[] _buf;

        /// <summary>
        /// Offset of the next unread byte. Every read advances it; SkipToTag moves it back only to
        /// the start of the head it has just peeked.
        /// </summary>
        private int _pos;

        public JceInputStream(byte[] bs) : this(bs, 0)
        {
        }

        /// <summary>
        /// The array is kept, not copied, so changes to it during reading are seen. pos lets a
        /// caller start past bytes that are not jce, such as a length prefix.
        /// </summary>
        public JceInputStream(byte[] bs, int pos)
        {
            _buf = bs;
            _pos = pos;
        }

        #region head and skipping
        private void ReadHead(out JceStructType type, out int tag)
        {
            // The nibble value 15 means the real tag is in the next byte, so tags from 15 to 255
            // take two head bytes; for example, 0xF0 plus the type, then 0x14, gives tag 20.
            byte b = _buf[_pos++];
            type = (JceStructType)(b & 0x0F);
            tag = b >> 4;
            if (tag == 15)
            {
                tag = _buf[_pos++];
            }
        }

        private long ReadBigEndian(int size)
        {
            // The bounds check runs before any byte is consumed, so a short buffer leaves _pos
            // unchanged when it throws.
            if (_pos + size > _buf.Length)
            {
                throw new EndOfStreamException("jce: buffer ends inside a value");
            }
            long v = 0;
            for (int i = 0; i < size; i++)
            {
                // Bytes are unsigned and shifted in most significant first: 0x01 0x02 gives 258.
                // Results for sizes below 8 are never negative, so callers cast to narrower types
                // to get the sign back.
                v = (v << 8) | _buf[_pos++];
            }
            return v;
        }

        /// <summary>
        /// True when the next field has the tag (its head is left unread); false at a larger tag,
        /// at STRUCT_END or at the end of the buffer.
        /// </summary>
        private bool SkipToTag(int tag)
        {
            while (_pos < _buf.Length)
            {
                int start = _pos;
                ReadHead(out JceStructType type, out int t);
                // Tags ascend, so a larger tag or a struct's end means the wanted field is absent.
                // Rewinding leaves that head in place for the read that wants it.
                if (type == JceStructType.STRUCT_END || t > tag)
                {
                    _pos = start;
                    return false;
                }
                if (t == tag)
                {
                    _pos = start;
                    return true;
                }
                // A lower tag belongs to a field that was not asked for, so its body is skipped
                // and the loop reads the next head.
                SkipField(type);
            }
            return false;
        }

        /// <summary>
        /// Finds the tag; a missing required tag throws.
        /// </summary>
        private bool Find(int tag, bool isRequire)
        {
            if (SkipToTag(tag))
            {
                return true;
            }
            if (isRequire)
            {
                throw new InvalidDataException("jce: required tag " + tag + " not found");
            }
            return false;
        }

        private void SkipField(JceStructType type)
        {
            switch (type)
            {
                case JceStructType.BYTE: _pos += 1; break;
                case JceStructType.SHORT: _pos += 2; break;
                case JceStructType.INT: _pos += 4; break;
                case JceStructType.LONG: _pos += 8; break;
                case JceStructType.FLOAT: _pos += 4; break;
                case JceStructType.DOUBLE: _pos += 8; break;
                // STRING1 has one unsigned length byte, so a length byte of 3 skips 4 bytes in
                // total.
                case JceStructType.STRING1: _pos += 1 + _buf[_pos]; break;
                case JceStructType.STRING4:
                    {
                        int len = (int)ReadBigEndian(4);
                        _pos += len;
                        break;
                    }
                case JceStructType.MAP:
                case JceStructType.LIST:
                    {
                        // The count is itself an integer at tag 0. A map holds a key and a value
                        // per entry, so 3 entries mean 6 headed elements to skip; nested
                        // containers recurse.
                        int count = Read(0, 0, true) * (type == JceStructType.MAP ? 2 : 1);
                        for (int i = 0; i < count; i++)
                        {
                            ReadHead(out JceStructType t, out int _);
                            SkipField(t);
                        }
                        break;
                    }
                case JceStructType.SIMPLE_LIST:
                    {
                        // SIMPLE_LIST carries one element head before its length, and then raw
                        // bytes with no heads.
                        ReadHead(out JceStructType _, out int _);
                        int len = Read(0, 0, true);
                        _pos += len;
                        break;
                    }
                case JceStructType.STRUCT_BEGIN: SkipToStructEnd(); break;
                case JceStructType.STRUCT_END:
                case JceStructType.ZERO_TAG:
                    break;
                default:
                    throw new InvalidDataException("jce: unknown type " + (int)type);
            }
            // Bodies are skipped by adding their widths, so running past the end is caught here,
            // after _pos has already moved.
            if (_pos > _buf.Length)
            {
                throw new EndOfStreamException("jce: buffer ends inside a field");
            }
        }

        private void SkipToStructEnd()
        {
            JceStructType type;
            do
            {
                // Consumes heads up to and including the first STRUCT_END at this level. A nested
                // STRUCT_BEGIN is skipped whole by SkipField, so its end does not stop this loop.
                ReadHead(out type, out int _);
                SkipField(type);
            } while (type != JceStructType.STRUCT_END);
        }
        #endregion

        #region numbers
        /// <summary>
        /// Any integer type (and ZERO_TAG) is accepted, since the writer shrinks numbers.
        /// </summary>
        private long ReadInteger(int tag)
        {
            ReadHead(out JceStructType type, out int _);
            switch (type)
            {
                case JceStructType.ZERO_TAG: return 0;
                // The casts to sbyte, short or int sign-extend: a BYTE body 0xFF reads as -1, and
                // Read(byte) casts that back to 255.
                case JceStructType.BYTE: return (sbyte)ReadBigEndian(1);
                case JceStructType.SHORT: return (short)ReadBigEndian(2);
                case JceStructType.INT: return (int)ReadBigEndian(4);
                case JceStructType.LONG: return ReadBigEndian(8);
            }
            throw new InvalidDataException("jce: type mismatch at tag " + tag + ", got " + type);
        }

        private double ReadReal(int tag)
        {
            ReadHead(out JceStructType type, out int _);
            switch (type)
            {
                case JceStructType.ZERO_TAG: return 0;
                // The body holds IEEE bits, which are reinterpreted rather than converted.
                case JceStructType.FLOAT: return BitConverter.Int32BitsToSingle((int)ReadBigEndian(4));
                case JceStructType.DOUBLE: return BitConverter.Int64BitsToDouble(ReadBigEndian(8));
            }
            throw new InvalidDataException("jce: type mismatch at tag " + tag + ", got " + type);
        }

        public bool Read(bool b, int tag, bool isRequire)
        {
            // Any nonzero integer reads as true.
            return Find(tag, isRequire) ? ReadInteger(tag) != 0 : b;
        }

        public byte Read(byte c, int tag, bool isRequire)
        {
            return Find(tag, isRequire) ? (byte)ReadInteger(tag) : c;
        }

        public short Read(short n, int tag, bool isRequire)
        {
            return Find(tag, isRequire) ? (short)ReadInteger(tag) : n;
        }

        public int Read(int n, int tag, bool isRequire)
        {
            return Find(tag, isRequire) ? (int)ReadInteger(tag) : n;
        }

        public uint Read(uint n, int tag, bool isRequire)
        {
            // Values above int.MaxValue arrive as LONG; for example, 3000000000 is read as a long
            // and then cast back to uint.
            return Find(tag, isRequire) ? (uint)ReadInteger(tag) : n;
        }

        public long Read(long n, int tag, bool isRequire)
        {
            return Find(tag, isRequire) ? ReadInteger(tag) : n;
        }

        public float Read(float n, int tag, bool isRequire)
        {
            return Find(tag, isRequire) ? (float)ReadReal(tag) : n;
        }

        public double Read(double n, int tag, bool isRequire)
        {
            return Find(tag, isRequire) ? ReadReal(tag) : n;
        }
        #endregion

        #region string, bytes and struct
        public string Read(string s, int tag, bool isRequire)
        {
            if (!Find(tag, isRequire))
            {
                return s;
            }
            ReadHead(out JceStructType type, out int _);
            int len;
            if (type == JceStructType.STRING1)
            {
                len = _buf[_pos++];
            }
            else if (type == JceStructType.STRING4)
            {
                len = (int)ReadBigEndian(4);
                // The 4-byte length is cast to int, so a length with its top bit set turns
                // negative and is rejected here along with over-limit lengths.
                if (len < 0 || len > JceStruct.JCE_MAX_STRING_LENGTH)
                {
                    throw new InvalidDataException("jce: string too long at tag " + tag);
                }
            }
            else
            {
                throw new InvalidDataException("jce: type mismatch at tag " + tag + ", got " + type);
            }
            if (_pos + len > _buf.Length)
            {
                throw new EndOfStreamException("jce: buffer ends inside a string");
            }
            // Decoded as UTF-8 regardless of the head type.
            string v = Encoding.UTF8.GetString(_buf, _pos, len);
            _pos += len;
            return v;
        }

        public byte[] Read(byte[] b, int tag, bool isRequire)
        {
            if (!Find(tag, isRequire))
            {
                return b;
            }
            ReadHead(out JceStructType type, out int _);
            if (type == JceStructType.SIMPLE_LIST)
            {
                // Skips the element head; the length follows as an integer at tag 0.
                ReadHead(out JceStructType _, out int _);
                int len = Read(0, 0, true);
                if (len < 0 || _pos + len > _buf.Length)
                {
                    throw new EndOfStreamException("jce: buffer ends inside a byte list");
                }
                byte[] v = new byte[len];
                Array.Copy(_buf, _pos, v, 0, len);
                _pos += len;
                return v;
            }
            if (type == JceStructType.LIST)
            {
                // A byte list written as LIST has its count, then one headed item per element at
                // tag 0. A zero byte may be a ZERO_TAG head with no body.
                int count = Read(0, 0, true);
                byte[] v = new byte[count];
                for (int i = 0; i < count; i++)
                {
                    v[i] = Read(v[i], 0, true);
                }
                return v;
            }
            throw new InvalidDataException("jce: type mismatch at tag " + tag + ", got " + type);
        }

        /// <summary>
        /// Reads into a new instance of the struct's run-time type, skipping fields it does not
        /// know, up to its STRUCT_END.
        /// </summary>
        public JceStruct Read(JceStruct o, int tag, bool isRequire)
        {
            return (JceStruct)ReadObject(o, o == null ? typeof(JceStruct) : o.GetType(), tag, isRequire);
        }

        /// <summary>
        /// Reads a value of T; a null list, map or struct is built from typeof(T).
        /// </summary>
        public T Read<T>(T o, int tag, bool isRequire)
        {
            return (T)ReadObject(o, typeof(T), tag, isRequire);
        }
        #endregion

        #region by type
        private object ReadObject(object o, Type type, int tag, bool isRequire)
        {
            // A declared type of object, an abstract type or an interface cannot be dispatched, so
            // a non-null default's run-time type is used instead. A null default keeps the
            // declared type.
            if (o != null && (type == typeof(object) || type.IsAbstract || type.IsInterface))
            {
                type = o.GetType();
            }
            // Scalars, string and byte[] go to the typed overloads, which do their own Find. The
            // value-type casts need o to be a boxed value, which DefaultOf supplies for elements.
            if (type == typeof(bool)) return Read((bool)o, tag, isRequire);
            if (type == typeof(byte)) return Read((byte)o, tag, isRequire);
            if (type == typeof(short)) return Read((short)o, tag, isRequire);
            if (type == typeof(int)) return Read((int)o, tag, isRequire);
            if (type == typeof(uint)) return Read((uint)o, tag, isRequire);
            if (type == typeof(long)) return Read((long)o, tag, isRequire);
            if (type == typeof(float)) return Read((float)o, tag, isRequire);
            if (type == typeof(double)) return Read((double)o, tag, isRequire);
            if (type == typeof(string)) return Read((string)o, tag, isRequire);
            if (type == typeof(byte[])) return Read((byte[])o, tag, isRequire);
            // Enums are read as int: the default is converted, read, and turned back into the enum
            // type.
            if (type.IsEnum) return Enum.ToObject(type, Read(Convert.ToInt32(o), tag, isRequire));

            // For structs and containers, a missing optional field gives back o itself.
            if (!Find(tag, isRequire))
            {
                return o;
            }
            if (typeof(JceStruct).IsAssignableFrom(type) && !type.IsAbstract)
            {
                ReadHead(out JceStructType type1, out int _);
                if (type1 != JceStructType.STRUCT_BEGIN)
                {
                    throw new InvalidDataException("jce: type mismatch at tag " + tag + ", got " + type1);
                }
                // Needs a parameterless constructor. ReadFrom's reads stop at STRUCT_END without
                // consuming it; SkipToStructEnd then skips any fields the type left unread and
                // consumes the end.
                JceStruct st = (JceStruct)Activator.CreateInstance(type);
                st.ReadFrom(this);
                SkipToStructEnd();
                return st;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type itemType = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                if (itemType == typeof(byte))
                {
                    // Reuses the byte[] reader, which finds the same tag again and accepts either
                    // SIMPLE_LIST or LIST. Passing true is correct because the field has already
                    // been found.
                    foreach (byte b in Read((byte[])null, tag, true))
                    {
                        list.Add(b);
                    }
                    return list;
                }
                ReadHead(out JceStructType type1, out int _);
                if (type1 != JceStructType.LIST)
                {
                    throw new InvalidDataException("jce: type mismatch at tag " + tag + ", got " + type1);
                }
                int count = Read(0, 0, true);
                for (int i = 0; i < count; i++)
                {
                    // Each item has its own head at tag 0 and starts from the item type's default,
                    // so every item is required.
                    list.Add(ReadObject(DefaultOf(itemType), itemType, 0, true));
                }
                return list;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                Type[] args = type.GetGenericArguments();
                IDictionary map = (IDictionary)Activator.CreateInstance(type);
                ReadHead(out JceStructType type1, out int _);
                if (type1 != JceStructType.MAP)
                {
                    throw new InvalidDataException("jce: type mismatch at tag " + tag + ", got " + type1);
                }
                int count = Read(0, 0, true);
                for (int i = 0; i < count; i++)
                {
                    object key = ReadObject(DefaultOf(args[0]), args[0], 0, true);
                    // Keys are at tag 0 and values at tag 1. A repeated key overwrites the earlier
                    // one, so the last value wins.
                    map[key] = ReadObject(DefaultOf(args[1]), args[1], 1, true);
                }
                return map;
            }
            throw new InvalidDataException("jce: cannot read type " + type + " at tag " + tag);
        }

        private static object DefaultOf(Type type)
        {
            // Value types get a zero instance so the unboxing casts in ReadObject work; reference
            // types get null.
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        #endregion
    }
}
