/*
 * XML round-trip helpers built on XmlSerializer: an instance turns itself into a string or an
 * XmlDocument, and static methods rebuild an XmlSerializableType from a string, a document or a
 * file. Every path creates a new serializer for XmlSerializableType and passes through an
 * in-memory string. Serialize is given this, so this has to be an XmlSerializableType or
 * serialization fails.
 */
using System.Runtime.CompilerServices;

namespace Jalrono.Net
{
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;

    public class XmlSerializable<XmlSerializableType>
    {
        public XmlSerializable()
        {
        }

        public string ToXmlString()
        {
            string str;
            XmlSerializer serializer = new XmlSerializer(typeof(XmlSerializableType));
            TextWriter writer = new StringWriter();
            serializer.Serialize(writer, this);
            str = writer.ToString();
            writer.Close();
            return str;
        }

        /// <summary>
        /// The document is parsed from the serialized text, so it is a copy with no link back to
        /// this object.
        /// </summary>
        public XmlDocument ToXmlDocument()
        {
            XmlDocument document = new XmlDocument();
            XmlSerializer serializer = new XmlSerializer(typeof(XmlSerializableType));
            TextWriter writer = new StringWriter();
            serializer.Serialize(writer, this);
            string s = writer.ToString();
            writer.Close();
            document.LoadXml(s);
            return document;
        }

        public static XmlSerializableType FromXmlString(string xmlString)
        {
            XmlSerializableType xXmlSerializableType;
            XmlSerializer serializer = new XmlSerializer(typeof(XmlSerializableType));
            TextReader reader = new StringReader(xmlString);
            xXmlSerializableType = (XmlSerializableType)serializer.Deserialize(reader);
            reader.Close();
            return xXmlSerializableType;
        }

        /// <summary>
        /// The document is written to text and that text is deserialized. Flush has to come before
        /// the StringWriter is read, or buffered output would be missing.
        /// </summary>
        public static XmlSerializableType FromXmlDocument(XmlDocument xmlDocument)
        {
            StringWriter sw = new StringWriter();
            XmlWriter writer = XmlWriter.Create(sw);
            xmlDocument.WriteTo(writer);
            writer.Flush();
            string input = sw.GetStringBuilder().ToString();
            XmlSerializer serializer = new XmlSerializer(typeof(XmlSerializableType));
            TextReader reader = new StringReader(input);
            XmlSerializableType xXmlSerializableType = (XmlSerializableType)serializer.Deserialize(reader);
            reader.Close();
            writer.Dispose();
            return xXmlSerializableType;
        }

        public static XmlSerializableType FromXmlDocument(string sFile)
        {
            XmlDocument document = new XmlDocument();
            // A null XmlResolver stops the loader from fetching external DTDs or entities while
            // the file is read.
            document.XmlResolver = null;
            document.Load(sFile);
            return XmlSerializable<XmlSerializableType>.FromXmlDocument(document);
        }
    }
}
