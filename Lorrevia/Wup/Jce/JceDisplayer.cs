/*
 * Turns a JCE struct into indented text for reading. A struct's Display(StringBuilder, level)
 * makes a JceDisplayer at that level and calls Display once per field. Nested structs, lists and
 * maps write into the same StringBuilder through a displayer one level deeper, so depth shows as
 * leading tabs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Wup.Jce
{
    /// <summary>
    /// jce结构体格式化输出
    /// </summary>
    public class JceDisplayer
    {
        /// <summary>
        /// One "name: value" line per field, indented by a tab per level; structs, lists and maps
        /// open a nested level.
        /// </summary>
        private readonly StringBuilder _sb;

        /// <summary>
        /// Number of tabs put before every line this instance writes.
        /// </summary>
        private readonly int _level;

        public JceDisplayer(StringBuilder sb, int level)
        {
            _sb = sb;
            _level = level;
        }

        private void Prefix(string fieldName, int level)
        {
            _sb.Append('\t', level);
            // List and map items and closing brackets pass a null name and get only the
            // indentation.
            if (fieldName != null)
            {
                _sb.Append(fieldName).Append(": ");
            }
        }

        private JceDisplayer Line(object v, string fieldName)
        {
            Prefix(fieldName, _level);
            // At level 2, field iData with value 5 gives two tabs, then "iData: 5" and a newline.
            _sb.Append(v).Append('\n');
            return this;
        }

        /// <summary>
        /// Booleans print as one letter, T or F.
        /// </summary>
        public JceDisplayer Display(bool v, string fieldName) { return Line(v ? 'T' : 'F', fieldName); }

        public JceDisplayer Display(byte v, string fieldName) { return Line(v, fieldName); }

        public JceDisplayer Display(short v, string fieldName) { return Line(v, fieldName); }

        public JceDisplayer Display(int v, string fieldName) { return Line(v, fieldName); }

        public JceDisplayer Display(long v, string fieldName) { return Line(v, fieldName); }

        public JceDisplayer Display(float v, string fieldName) { return Line(v, fieldName); }

        public JceDisplayer Display(double v, string fieldName) { return Line(v, fieldName); }

        public JceDisplayer Display(string v, string fieldName) { return Line(v ?? "null", fieldName); }

        public JceDisplayer Display(byte[] v, string fieldName)
        {
            // Prints the length, then uppercase hex: the bytes 1 and 171 give "2, 01AB".
            return Line(v == null ? "null" : v.Length + ", " + Convert.ToHexString(v), fieldName);
        }

        public JceDisplayer Display(JceStruct v, string fieldName)
        {
            if (v == null)
            {
                return Line("null", fieldName);
            }
            Prefix(fieldName, _level);
            _sb.Append("{\n");
            // The struct writes its own fields one level deeper into this builder; the closing
            // brace returns to this level.
            v.Display(_sb, _level + 1);
            Prefix(null, _level);
            _sb.Append("}\n");
            return this;
        }

        public JceDisplayer Display<T>(List<T> v, string fieldName)
        {
            return DisplayObject(v, fieldName);
        }

        public JceDisplayer Display<K, V>(Dictionary<K, V> v, string fieldName)
        {
            return DisplayObject(v, fieldName);
        }

        /// <summary>
        /// A derived struct type binds here, not to the JceStruct overload, because T matches it
        /// exactly. DisplayObject then routes it back by its run-time type.
        /// </summary>
        public JceDisplayer Display<T>(T v, string fieldName)
        {
            return DisplayObject(v, fieldName);
        }

        /// <summary>
        /// Shows a value by its run-time type.
        /// </summary>
        private JceDisplayer DisplayObject(object v, string fieldName)
        {
            switch (v)
            {
                case null: return Line("null", fieldName);
                case bool b: return Display(b, fieldName);
                case string s: return Display(s, fieldName);
                // An array is also an IList, so this case must stay above the list case, or the
                // bytes would print one per line.
                case byte[] bytes: return Display(bytes, fieldName);
                case JceStruct st: return Display(st, fieldName);
                case IDictionary map:
                    {
                        Prefix(fieldName, _level);
                        // A map prints its count, then key and value alternately on lines of their
                        // own, one level deeper and without names.
                        _sb.Append(map.Count).Append(", {\n");
                        JceDisplayer inner = new JceDisplayer(_sb, _level + 1);
                        foreach (DictionaryEntry entry in map)
                        {
                            inner.DisplayObject(entry.Key, null);
                            inner.DisplayObject(entry.Value, null);
                        }
                        Prefix(null, _level);
                        _sb.Append("}\n");
                        return this;
                    }
                case IList list:
                    {
                        Prefix(fieldName, _level);
                        // A List<byte> lands here and prints one line per byte, unlike byte[].
                        _sb.Append(list.Count).Append(", [\n");
                        JceDisplayer inner = new JceDisplayer(_sb, _level + 1);
                        foreach (object item in list)
                        {
                            inner.DisplayObject(item, null);
                        }
                        Prefix(null, _level);
                        _sb.Append("]\n");
                        return this;
                    }
            }
            // Numbers, chars, enums and any other type print their ToString text.
            return Line(v, fieldName);
        }
    }
}
