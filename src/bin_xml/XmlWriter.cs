/*
 * Encodes element, attribute and end-element nodes into the binary form XmlReader parses: one type
 * byte per node, then the node's strings. Strings are deduplicated, so the first occurrence is
 * written in full and numbered, and later ones are written as a negative index.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;

namespace bin_xml
{
    public class XmlWriter
    {
        BinaryWriter _bw;
        /// <summary>
        /// Maps each written string to its order of first appearance; the reader rebuilds the same
        /// list while decoding.
        /// </summary>
        Dictionary<string, int> _str_table = new Dictionary<string, int>();

        public XmlWriter(BinaryWriter bw)
        {
            _bw = bw;
        }

        public void WriteStartElement(string name)
        {
            WriteType(XmlNodeType.Element);
            WriteString(name);
        }

        public void WriteEndElement()
        {
            WriteType(XmlNodeType.EndElement);
        }

        public void WriteAttributeString(string name, string value)
        {
            WriteType(XmlNodeType.Attribute);
            WriteString(name);
            WriteString(value);
        }

        void WriteType(XmlNodeType type)
        {
            _bw.Write((byte)type);
        }

        void WriteString(string str)
        {
            // null and "" are written as 0 (read back as null) and are not added to the table.
            if (string.IsNullOrEmpty(str))
            {
                _bw.Write((short)0);
                return;
            }

            int n;
            if (_str_table.TryGetValue(str, out n))
            {
                // Index 0 becomes -1 and index 4 becomes -5, so back-references never clash with 0
                // or with a positive length.
                _bw.Write((short)(-(n + 1)));
            }
            else
            {
                _str_table.Add(str, _str_table.Count);
                byte[] bytes = Encoding.UTF8.GetBytes(str);
                // The prefix counts UTF-8 bytes rather than characters, and the count must fit in
                // a short.
                _bw.Write((short)bytes.Length);
                _bw.Write(bytes);
            }
        }
    }
}
