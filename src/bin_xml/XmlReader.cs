/*
 * Decodes a compact binary XML stream: each node starts with one XmlNodeType byte, followed by
 * that node's strings. Read advances one node and fills NodeType, Name and Value, while
 * MoveToNextAttribute only peeks first, so it consumes nothing unless the next node is an
 * attribute. Strings carry a 16-bit prefix, and repeated strings come from a table that must grow
 * in the same order as the writer's.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;

namespace bin_xml
{
    public class XmlReader
    {
        byte[] _buff;
        int _pos;
        XmlNodeType _type;
        string _name;
        string _value;

        /// <summary>
        /// Index i holds the i-th distinct non-empty string decoded so far, matching the writer's
        /// dictionary values.
        /// </summary>
        List<string> _str_table = new List<string>();

        public XmlReader(byte[] buff, int pos)
        {
            _buff = buff;
            _pos = pos;
            _type = XmlNodeType.None;
        }

        public XmlNodeType NodeType { get { return _type; } }

        public string Name { get { return _name; } }

        public string Value { get { return _value; } }

        /// <summary>
        /// Returns false at the end of the buffer or on any type byte other than element, attribute
        /// or end element.
        /// </summary>
        public bool Read()
        {
            _type = ReadType();

            switch (_type)
            {
                case XmlNodeType.Element:
                    _name = ReadString();
                    _value = null;
                    return true;
                case XmlNodeType.Attribute:
                    _name = ReadString();
                    _value = ReadString();
                    return true;
                case XmlNodeType.EndElement:
                    _name = null;
                    _value = null;
                    return true;
                default:
                    return false;
            }
        }

        public bool MoveToNextAttribute()
        {
            var type = PeekType();
            if (type == XmlNodeType.Attribute)
            {
                return Read();
            }
            return false;
        }

        XmlNodeType ReadType()
        {
            if (_pos < _buff.Length)
            {
                return (XmlNodeType)_buff[_pos++];
            }
            return XmlNodeType.None;
        }

        XmlNodeType PeekType()
        {
            if (_pos < _buff.Length)
            {
                return (XmlNodeType)_buff[_pos];
            }
            return XmlNodeType.None;
        }

        string ReadString()
        {
            // The prefix n works three ways: zero gives null, a positive n means n UTF-8 bytes
            // follow, and a negative n is a back-reference, so -1 reads table index 0 and -3 reads
            // index 2.
            short n = BitConverter.ToInt16(_buff, _pos);
            _pos += 2;
            if (n == 0)
            {
                return null;
            }
            if (n < 0)
            {
                return _str_table[-n - 1];
            }
            string str = Encoding.UTF8.GetString(_buff, _pos, n);
            _pos += n;
            _str_table.Add(str);
            return str;
        }
    }
}
